/*
 * Lists the guns the player can view in a scroll list, shows details of the one picked and drives
 * an equip button. On enable it subscribes to "click_gun_item" and "weapon_changed_view", rebuilds
 * the list with one GunItem per id in Weapon.ShowGunList, then fires "click_gun_item" with the
 * equipped id so the details panel and the list items highlight it. The click handler swaps the
 * description, the cannon preview under battery and the button label. OnBtnEquip reads that label
 * back to choose between showing how to obtain the gun, sending a change request, or saying it is
 * already equipped.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Fish
{
	public class ChangeGun : MonoBehaviour
	{
		public Image gunName;
		public GameObject battery;
		public TMPro.TextMeshProUGUI gunDes;
		public Image gunDesBg;
		public ScrollRect scrollGunChange;
		public Button btn;
		public Text btnText;

		/// <summary>
		/// Id of the gun now shown in the details panel. A click on the same id is ignored, and
		/// OnBtnEquip sends this id with ChangeWeapon.
		/// </summary>
		public int gunId;

		/// <summary>
		/// Preview instance under battery. The old one is destroyed before the next is loaded, so
		/// only one preview is shown at a time.
		/// </summary>
		private WeaponBase weapon;

		private void InitScrollView()
		{
			//初始化scrollview，删除之前的
			var gunContent = scrollGunChange.content;
			// Children are removed from last to first so that the indices still to be visited stay
			// valid while items are destroyed.
			for (var i = gunContent.childCount - 1; i >= 0; i--)
			{
				Destroy(gunContent.GetChild(i).gameObject);
			}
    
			//加载一遍炮管页面
			for (var i = 0; i < Weapon.ShowGunList.Count; i++)
			{
				// One GunItem per id, in the same order as ShowGunList, so list position matches
				// the index used by AdjustScrollView.
				var item = Asset.LoadPrefab<GunItem>(scrollGunChange.content.transform, "ui_lobby", "gun_item");
				item.SetItemData(Weapon.ShowGunList[i]);
			}

			// Selects the equipped gun straight away, which fills the details panel and lights up
			// the matching item. It is skipped when the list is empty.
			if (Weapon.ShowGunList.Count > 0) EventCenter.Trigger("click_gun_item", Weapon.inst.gunCrgId);
			AdjustScrollView();
		}


		/// <summary>
		/// The index is copied into ii so that each lambda keeps its own value. Without the copy,
		/// every toggle would report the loop's final value (childCount).
		/// </summary>
		void Start()
		{
			for (var i = 0; i < levels.transform.childCount; i++)
			{
				var ii = i;
				levels.transform.GetChild(i).GetComponent<Toggle>()
					.onValueChanged.AddListener(value => { OnSelectLevel(ii, value); });
			}
		}

		/// <summary>
		/// Only a toggle turning on counts, so the deselect event from the other toggle in a group
		/// is ignored, as is reselecting the current level. The index is stored and printed.
		/// </summary>
		void OnSelectLevel(int index, bool isOn)
		{
			if (!isOn) return;
			if (index == currLevel) return;
			currLevel = index;
			print("select level " + currLevel);
		}

		public Transform levels;

		int currLevel = 0;

		/// <summary>
		/// An index past the last toggle is ignored. Setting isOn raises onValueChanged, so this
		/// reaches OnSelectLevel through the listeners added in Start.
		/// </summary>
		void SelectLevel(int index)
		{
			if (index >= levels.transform.childCount) return;
			levels.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
		}
		private void OnEnable()
		{
			// Listeners are registered before InitScrollView so that the click event it fires
			// reaches this panel.
			EventCenter.Listen("click_gun_item", OnEvtClickChangeGunItem);
			EventCenter.Listen("weapon_changed_view", OnEvtWeaponChanged);
			InitScrollView();
		}

		public void AdjustScrollView()
		{
			// When the equipped gun is at index 9 or later, the list tweens to the bottom (a
			// normalized position of 0) over 0.5 s. An id that is not in the list gives -1 and no
			// scroll.
			if (Weapon.ShowGunList.IndexOf(Weapon.inst.gunCrgId)>8)
			{
				DOTween.To(() => scrollGunChange.verticalNormalizedPosition,
					y => scrollGunChange.verticalNormalizedPosition = y,
					0, 0.5f);
			}
		}
		
		private void OnDisable()
		{
			EventCenter.Ignore("click_gun_item", OnEvtClickChangeGunItem);
			EventCenter.Ignore("weapon_changed_view", OnEvtWeaponChanged);
		}

		/// <summary>
		/// arr[0] must be a boxed int gun id. Returning early on the same id avoids reloading the
		/// preview on repeated clicks.
		/// </summary>
		public void  OnEvtClickChangeGunItem(object[] arr)
		{
			if (gunId == (int) arr[0]) return;
			gunId = (int)arr[0];
			Config.Cannon cannon = Config.GetCannon(gunId);
			gunName.sprite = Asset.LoadSprite("atlas_gun", cannon.name);
			// A weapon_key that is the literal text "null" means the gun has no description, so
			// the background is hidden and the text cleared.
			if (cannon.weapon_key == "null")
			{
				gunDesBg.gameObject.SetActive(false);
				gunDes.text = "";
			}
			else
			{
				gunDesBg.gameObject.SetActive(true);
				// Config strings hold a literal backslash-n, which is turned into a real line
				// break here.
				gunDes.text = Config.Str(cannon.weapon_key).Replace("\\n","\n");

				if(gunId==109)
				{
					// Gun 109 uses weapon2_key when its rareGunDict count is above zero.
					// WeaponBase checks the same condition to pick its animation.
					if(Weapon.rareGunDict.ContainsKey("109") && Weapon.rareGunDict["109"] >0)
					{
						gunDes.text = Config.Str(cannon.weapon2_key).Replace("\\n", "\n");
					}
				}
			}
			if (weapon != null)
			{
				Destroy(weapon.gameObject);
				weapon = null;
			}
			// The prefab name is built from the id, for example gun 105 loads "cannon_105".
			weapon = Asset.LoadPrefab<WeaponBase>(battery.transform, "ui_weapon", "cannon_" + gunId);
			// The equipped gun gets a disabled, greyed button. Other guns get an enabled button
			// whose label depends on the unlock list, and OnBtnEquip later compares against these
			// exact labels.
			if (Weapon.inst.gunCrgId == gunId)
			{
				btnText.text = Config.Str("string_yizhuangbei");

				btn.enabled = false;
				Utils.SetGray(btn.GetComponent<Image>());
				Utils.SetGray(btnText);
			}
			else
			{
				btn.enabled = true;
				Utils.SetNormal(btn.GetComponent<Image>());
				Utils.SetNormal(btnText);

				if (Weapon.inst._unLockList.Contains(gunId))
				{
					btnText.text = Config.Str("string_zhuangbei");
				}
				else
				{
					btnText.text = Config.Str("string_huoqu");
				}
			}
		}

		/// <summary>
		/// Marks the current details as equipped and shows a success tip, then fires the click
		/// event with the new gunCrgId. If that id equals gunId, this panel's handler returns
		/// early, but every GunItem still refreshes its equipped mark.
		/// </summary>
		private void OnEvtWeaponChanged(params object[] arr)
		{
			_ = (int)arr[0];
			btnText.text = Config.Str("string_yizhuangbei");
			btn.enabled = false;
			Utils.SetGray(btn.GetComponent<Image>());
			Utils.SetGray(btnText);
			MessageTip.Inst.Show(Config.Str("string_zhuangbeichenggong"), 2);

			EventCenter.Trigger("click_gun_item", Weapon.inst.gunCrgId);

		}
		
		/// <summary>
		/// While in a room (roomId above zero), changing guns is blocked during the laser or drill
		/// skill. After that, the action is chosen by comparing the button label with the localized
		/// strings, so those strings must differ.
		/// </summary>
		public void OnBtnEquip()
		{
			//房间内激光炮和钻头炮期间不能更换炮台
			if(Game.roomId>0)
			{
				if(Game.play.isSkillLaser)
				{
					MessageTip.Inst.Show(Config.Str("string_jigunagpaojieshuhoushiyong"), 2);					
					return;
				}
				else if(Game.play.isSkillDrill)
				{
					MessageTip.Inst.Show(Config.Str("string_zuantoupaojieshuhoushiyong"), 2);					
					return;
				}
			}
			if (btnText.text == Config.Str("string_huoqu"))
			{
				//获取方式
				Config.Cannon cannon = Config.GetCannon(gunId);
				MessageTip.Inst.Show(Config.Str(cannon.obtain), 2);
				return;
			}
			else if (btnText.text == Config.Str("string_zhuangbei"))
			{
				// Only the request is sent here. The equipped look is applied when
				// "weapon_changed_view" is handled.
				NetSender.ChangeWeapon(gunId);
				return;
			}else if (btnText.text == Config.Str("string_yizhuangbei"))
			{
				MessageTip.Inst.Show(Config.Str("string_yizhuangbei"), 2);
			}


		}
	}
}
