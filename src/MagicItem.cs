/*
 * Fills one reward slot of a magic box panel from a rewardItem. InitMagicItem looks the reward up
 * and writes the tooltip pointer's title and description. For positions other than 15 and 16 it
 * chooses an icon, its size and a count label. For positions 15 and 16 it instead grays the slot's
 * images once the round has ended or the slot is used. The mask follows the same round-end or used
 * state for every position, and ShowEffectFunc and ShowSplashFunc differ only in whether
 * effectLizhi is turned on, both restarting objEffect.
 */
using UnityEngine;
using static Fish.Config;
using UnityEngine.UI;
using Fish;
using DG.Tweening;

public class MagicItem : MonoBehaviour {

	public ActivityMagicTipsPointer _pointer;
	public UnityEngine.UI.Image img_item;
	public UnityEngine.UI.Image img_light;
	public UnityEngine.UI.Image mask;
	public UnityEngine.UI.Text countText;
	public GameObject objEffect;
	public GameObject effectLizhi;

	private Vector2 wingSize = new Vector2(90f, 50f);
	private Vector2 normalSize = new Vector2(70f, 70f);
    private Vector2 chipSize = new Vector2(80f, 80f);
    private Vector2 itemSize = new Vector2(60f, 60f);

    public void InitMagicItem(rewardItem itemInfo, bool hasUsed = false)
    {
        Item item = Utils.GetItem (itemInfo.reward.name);
		if (item != null) 
        {
			_pointer.title = Config.Str(item.itemName);
            _pointer.desc = Config.Str(item.itemDesc).Replace("|","\n");

			// Positions 15 and 16 get no icon or count here, only the graying below.
			if(itemInfo.pos!=16 && itemInfo.pos!=15)
			{
                Sprite spr = null;
                if (itemInfo.reward.name.StartsWith("item:1"))
                {
                    // The six-character prefix is cut off, so "item:13905" yields 3905; a
                    // non-numeric suffix makes int.Parse throw.
                    int tempID = int.Parse(itemInfo.reward.name.Substring(6, itemInfo.reward.name.Length - 6));

                    // Both bounds are exclusive, so only 3901 through 3910 take the wing atlas and
                    // wing size.
                    if (tempID > 3900 && tempID < 3911)
                    {
                        img_item.rectTransform.sizeDelta = wingSize;
                        spr = Asset.LoadSprite("atlas_wing", "wing_" + tempID);
                    }
                    else
                    {
                        if (tempID == 3104)
                        {
                            item.icon = "icon_fury_none";
                            _pointer.title = Config.Str("string_kuangbao");
                        }

                        // For example 3104 is below 3111 and gets the 60x60 size, while 3111 and
                        // above get 70x70.
                        if (tempID < 3111) img_item.rectTransform.sizeDelta = itemSize;
                        else img_item.rectTransform.sizeDelta = normalSize;
                        spr = Asset.LoadSprite("atlas_icon", item.icon);
                    }
                }
                else
                {
                    img_item.rectTransform.sizeDelta = chipSize;
                    // Every reward name that is not "user:diamond" gets the gold icon here, not
                    // only chips.
                    spr = Asset.LoadSprite("atlas_icon", itemInfo.reward.name == "user:diamond" ? "icon_diamond2" : "icon_gold2");
                }
                if (spr != null)
                {
                    img_item.sprite = spr;
                    img_item.gameObject.SetActive(true);
                }
                else
                    img_item.gameObject.SetActive(false);

                // The count format is chosen from item.itemId, not from the parsed tempID.
                countText.text = GetCount(itemInfo.reward.name, item.itemId, itemInfo.reward.count);
				countText.gameObject.SetActive (true);
			}
            else
            {
                if (AllMagicData.inst.msgMagicBoxInfo.isRoundEnd || hasUsed)
                {
                    Image[] allImg = this.transform.GetComponentsInChildren<Image>();
                    for (int i = 0; i < allImg.Length; i++)
                    {
                        // The object named mask is skipped so it keeps its own colour over the
                        // grayed slot.
                        if (allImg[i].name != "mask")
                            Utils.SetGray(allImg[i]);
                    }
                    Transform light = this.transform.parent.Find("img_light_pos" + itemInfo.pos);
                    if (light)
                        light.gameObject.SetActive(false);
                }
            }
		}


        // Any position shows the mask when the round has ended; otherwise it shows only when
        // hasUsed is true.
        if (AllMagicData.inst.msgMagicBoxInfo.isRoundEnd)
        {
           mask.gameObject.SetActive(true);
        }
        else
        {
            mask.gameObject.SetActive(hasUsed);
        }
    }

	// Use this for initialization
	void Start () {
    
    }

	// Update is called once per frame
	void Update () {
		
	}

	private string  GetCount(string type, int itemId, int count)
	{
		if (type == "user:diamond" || type == "user:chip") {
			return Utils.AbbrWan (count);
		}
		else if (itemId >= 3901 && itemId <= 3999)
		{
			// Integer division drops the remainder, so a count of 72 shows 3 with the day suffix
			// and 30 shows 1.
			return (count / 24) + "天";
		}
		else if (count == 1) {
			return "";
		} else {
			return ""+count;
		}
	}

    public void ShowEffectFunc() {
        effectLizhi.SetActive(true);

        // Turning an already active effect off and on again restarts it; an inactive one only
        // needs enabling.
        if (objEffect.activeInHierarchy) {
            objEffect.SetActive(false);
            objEffect.SetActive(true);
        }
        else {
            objEffect.SetActive(true);
        }
    }

    public void ShowSplashFunc() {
        effectLizhi.SetActive(false);

        if (objEffect.activeInHierarchy) {
            objEffect.SetActive(false);
            objEffect.SetActive(true);
        }
        else
        {
            objEffect.SetActive(true);
        }
    }
}
