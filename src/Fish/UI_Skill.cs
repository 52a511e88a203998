/*
 * Base skill button that tracks the owned item count, switches to a diamond price when none are
 * left, and draws a radial cooldown. Subclasses call Init on enable, call StartCD or StopCD from
 * their skill events, and route clicks through OnClick. OnClick sends NetSender.UseSkill with 0
 * for an item use or 1 for a diamond purchase.
 */
using UnityEngine;
using UnityEngine.UI;


namespace Fish
{
public class UI_Skill : MonoBehaviour {
	public Text numText;
	public Image maskImage;

	public Image textMask;
	const float textMaskNumberWidth = 9;// 必须是椭圆图,高度固定, 宽度 = 9 * 数字个数

	Font font;

	public GameObject diamondIcon; //技能道具=0时，显示此图，用钻技能

	protected bool bCD;
	protected float cdTotal;
	/// <summary>
	/// cdTimer counts down from cdTotal, and their ratio drives maskImage.fillAmount.
	/// </summary>
	protected float cdTimer;

	int costDiamonds = 0;
	protected int count = 0;

	public int skillId;
	public int itemID;

	protected bool isUseDiamond = false;

	public GameObject effectGo;


	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public void OnEventAutoLock (params object [] arr)
	{
		OnClick ();	
	}

	public void OnEventAutoFury (params object [] arr)
	{
		OnClick ();	
	}

	public void OnEventCountChange(params object[] arr)
	{
		CheckItemCount();

		FitTextMask();
	}

	protected void Init()
	{
		costDiamonds = Config.GetItem(itemID).price;
		count = HandlerPlayerProperty.inst.GetItemCount(itemID);
		CheckItemCount();


		cdTotal = 0;
		cdTimer = 0;

		FitTextMask();
	}


	protected void CheckItemCount()
	{
		count = HandlerPlayerProperty.inst.GetItemCount(itemID);

		// Without a price or a diamond icon, the button shows only the count and isUseDiamond is
		// left as it was.
		numText.text = count + "";

		if(costDiamonds == 0 || diamondIcon == null)
		{
			return;
		}
		if(count == 0)
		{
			diamondIcon.SetActive(true);
			numText.text = costDiamonds + "";
			isUseDiamond = true;
		}
		else
		{
			diamondIcon.SetActive(false);
			isUseDiamond = false;
		}
	}

	protected void StartCD(float duration)
	{
		bCD = true;
		cdTotal = duration;
		cdTimer = duration;

		CheckItemCount();
	}

	protected void StopCD()
	{
		maskImage.fillAmount = 0;
		bCD = false;

		CheckItemCount();
	}

	public virtual void OnClick()
	{
		// A zero skillId only logs a warning; the click still goes on to the checks below.
		if(skillId == 0)
		{
			Debug.LogWarning(gameObject.name + "   Error : UI_Skill.skillId == 0");
		}

		if(bCD)
		{
			MessageTip2.Inst.Show(Config.Str("string_jinengzhengzailengquezhong"), MessageTip2.MessageTypes.skill);
			return;
		}

		if(count > 0)
		{
			NetSender.UseSkill(skillId, 0);// false
			isUseDiamond = false;
		}
		else
		{
			if(costDiamonds == 0)// 只有螺旋炮需要 可以不用能源使用
			{
				return;
			}

			// When the confirmation is enabled, the box's third callback, SetUseDiamondWarning,
			// can turn it off for later clicks.
			if(Me.isShowSkillUseDiamond)
			{
				MessageBox.Inst.Show(UseSkillDiamond, null, SetUseDiamondWarning, Config.Str("string_zuanshigoumai"));
			}
			else
			{
				UseSkillDiamond();
			}
		}
	}

	private void UseSkillDiamond()
	{
		// 钻石不足
		if(HandlerPlayerProperty.inst.diamond < costDiamonds) 
		{
			// 打开商城
			Shop.ShowWindow("diamond", true);
			BI.Inst.ReportBi(120078);
		}
		else // 用钻石买
		{
			NetSender.UseSkill(skillId, 1);// true
			isUseDiamond = true;
		}
	}

	protected void Update() {
		if(bCD)
		{
			if(cdTimer > 0)
			{
				// Lerp from 0 to 1 is the ratio itself; e.g. 9 seconds left of 18 gives a
				// half-filled mask.
				maskImage.fillAmount = Mathf.Lerp(0, 1, cdTimer / cdTotal);
			}
			else
			{
				// Runs on the first frame after cdTimer reaches zero or below, clearing the mask
				// and refreshing the count.
				StopCD();
			}

			cdTimer -= Time.deltaTime;// 这里不能用 Time.fixedDeltaTime或者 1f / 60; 游戏卡顿的时候会有问题  https://docs.unity3d.com/ScriptReference/Time-fixedDeltaTime.html
			// 这里不能乘以火炮炮频的系数
		}
	}


	#region 调整字体遮罩

	/// <summary>
	/// Fits the text mask.
	/// </summary>
	protected void FitTextMask()
	{
		if(textMask == null)
		{
			return;
		}

		float coinsWidth = 0;

		if(isUseDiamond)
		{
			coinsWidth = GetTextCodeWidth(costDiamonds);

			// Diamond mode reserves 25 units for the icon plus the digit advances; e.g. price 200
			// with each digit advance at 9 gives 52 by 19.
			float total = 25f + coinsWidth;
			textMask.rectTransform.sizeDelta = new Vector2(total, 19f);
		}
		else
		{
			float number0Width = GetTextCodeWidth(count);

			float w0 = 10 + number0Width;
			textMask.rectTransform.sizeDelta = new Vector2(w0, 19f);
		}
	}


	float GetTextCodeWidth(int num)
	{
		float w = 0;

		char[] arr = num.ToString().ToCharArray();
		// Sums each digit's advance from numText's font, so the width follows the font rather than
		// a fixed per-digit value.
		foreach(char code in arr)
		{
			font = numText.font;
			CharacterInfo info = new CharacterInfo();
			font.GetCharacterInfo(code, out info);
			w += info.advance;
		}
		return w;
	}
	#endregion


	void SetUseDiamondWarning(bool flag)
	{
		if(flag)
		{
			Me.isShowSkillUseDiamond = false;
		}
	}
}

}
