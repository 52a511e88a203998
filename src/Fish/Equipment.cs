/*
 * A window with three tabs, forge, guns and wings, each a prefab loaded under anchor the first
 * time it is opened and then toggled with SetActive. Each tab handler shows its own panel, hides
 * the other two if they exist, and repaints all six tab labels and three tab buttons so the chosen
 * tab uses the yellow font and sprite and the others blue. The static fields let a caller choose
 * the starting tab before ShowView runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class Equipment: WindowBase
	{
		/// <summary>
		/// Static, so both values outlive this window. ShowView reads showForge but does not reset
		/// it, while it clears showTap after use.
		/// </summary>
		public static bool showForge = false;
		public static string showTap = "";
		
		public Button btnForge;
		public Button btnChangeGun;
		public Button btnWing;

		public GameObject forge;
		public GameObject changeGun;
		public GameObject wing;
				
		public Text labBtnForge1;
		public Text labBtnGun1;
		public Text labBtnWing1;
		
		public Text labBtnForge2;
		public Text labBtnGun2;
		public Text labBtnWing2;

		public void ShowView()
		{
			// The forge tab opens only at weaponId 2136 or above, the same threshold OnBtnForge
			// enforces. Otherwise the gun tab is shown.
			if(showForge && Me.weaponId >= 2136) //炮台倍率足够时，打开锻造界面
				OnBtnForge();
			else OnBtnChangeGun(); //否则，默认打开炮台界面和装备
			// This runs after the first tab was chosen, so the wing panel ends up shown and the
			// other panel hidden. Clearing showTap stops the next opening from jumping to wings
			// again.
			if(showTap == "翅膀")
			{
				showTap = "";
				OnBtnWing();
			}
		}
		
		public void OnBtnClose()
		{
			GameObject.Destroy(gameObject);
		}
		
		//锻造界面
		public void OnBtnForge()
		{
			// Below the threshold a tip is shown and the current tab stays as it is.
			if (Me.weaponId < 2136)
			{
				MessageTip.Inst.Show(Config.Str("string_shengjidao1000beipaokaiqiduanzao"), 2f);
				return;
			}
			// The panel is created lazily and reused afterwards. Later visits only re-enable it,
			// which runs its OnEnable again (ForgeView reloads its data there).
			if(forge == null)
			{
				forge = Asset.LoadPrefab(anchor.transform, "ui_lobby", "forge");
			}
			else
				forge.gameObject.SetActive(true);
			if(wing != null)
				wing.gameObject.SetActive(false);
			if(changeGun != null)
				changeGun.gameObject.SetActive(false);

			// The tab style is repainted in full on every switch rather than toggled, so any
			// earlier tab state is overwritten.
			labBtnForge1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnForge2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnGun1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnGun2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnWing1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnWing2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
			btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
			btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
		}
		
		//武器界面
		public void OnBtnChangeGun()
		{
			// Same lazy-load and hide-others pattern as the forge tab, but with no level check.
			if(changeGun == null)
			{
				changeGun = Asset.LoadPrefab(anchor.transform, "ui_lobby", "changeGun");
			}
			else
				changeGun.gameObject.SetActive(true);
			if(forge != null)
				forge.gameObject.SetActive(false);
			if(wing != null)
				wing.gameObject.SetActive(false);
			

			labBtnGun1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnGun2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnForge1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnForge2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnWing1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnWing2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");

			btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
			btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
			btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
		}
		
		//翅膀界面
		public void OnBtnWing()
		{
			// Same pattern for the wing panel.
			if(wing == null)
			{
				wing = Asset.LoadPrefab(anchor.transform, "ui_lobby", "wing");
			}
			else
				wing.gameObject.SetActive(true);
			if(forge != null)
				forge.gameObject.SetActive(false);
			if(changeGun != null)
				changeGun.gameObject.SetActive(false);

			labBtnWing1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnWing2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
			labBtnGun1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnGun2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnForge1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			labBtnForge2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
			btnWing.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
			btnChangeGun.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
			btnForge.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
		}
		
	}
}
