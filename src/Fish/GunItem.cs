/*
 * One cell in the gun list. SetItemData stores the id and sets the icon and equipped mark. While
 * enabled, the cell listens to "click_gun_item", lights its highlight when the id matches, and
 * refreshes its equipped mark and lock (shown when the id is not in _unLockList). OnBtnItem
 * broadcasts its own id, which ChangeGun and every GunItem receive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
	public class GunItem : MonoBehaviour
	{
		public Image _icon;
		public Image _selectLight;
		public Image _lock;
		public Image _equipment;

		int gunId;
		public void SetItemData(int gun_Id)
		{
			gunId = gun_Id;
			Config.Cannon cannon = Config.GetCannon(gunId);
			_icon.sprite = Asset.LoadSprite("atlas_weapon", cannon.weapon_icon);
			// The highlight and lock keep their prefab state until the first click event arrives.
			_equipment.gameObject.SetActive(gunId == Weapon.inst.gunCrgId);
		}

		private void OnEnable()
		{
			EventCenter.Listen("click_gun_item", OnEvtClickChangeGunItem);
		}

		private void OnDisable()
		{
			EventCenter.Ignore("click_gun_item", OnEvtClickChangeGunItem);
		}

		private void OnEvtClickChangeGunItem(params object[] arr)
		{
			int id = (int)arr[0];
			_selectLight.gameObject.SetActive(id == gunId);
			_equipment.gameObject.SetActive(gunId == Weapon.inst.gunCrgId);
			
			if (Weapon.inst._unLockList.Contains(gunId))
			{
				_lock.gameObject.SetActive(false);
			}else
			{
				_lock.gameObject.SetActive(true);
			}
			
		}

		public void OnBtnItem()
		{
			EventCenter.Trigger("click_gun_item", gunId);
		}
	}
}
