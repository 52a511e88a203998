/*
 * One slot in the bag grid. SetItemData fills the icon and count from a BagItemInfo. Selection
 * goes through the shared "click_bag_item" event, which every enabled slot hears, so only the slot
 * whose id matches lights its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class BagItem : MonoBehaviour
	{

		public Image _icon;
		public Image _selectLight;
		public Image _buy_tip;
		public Text _num;
		
		private int _itemId;

		public void SetItemData(BagItemInfo info)
		{
			_itemId = info.itemId;
			_icon.sprite = Asset.LoadSprite("atlas_icon", info.icon);
			_selectLight.gameObject.SetActive(false);
			// Item 3104 swaps its icon by VIP level and Wing.inst.furyUp: below VIP 5 it picks
			// icon_fury1 or icon_fury2, otherwise icon_fury2 or icon_fury3.
			if (_itemId == 3104)//龙吼设置图标
			{
				if (Me.vipLevel < 5)
				{
					_icon.sprite = Asset.LoadSprite("atlas_icon",Wing.inst.furyUp ? "icon_fury2" : "icon_fury1");
				}
				else
				{
					_icon.sprite = Asset.LoadSprite("atlas_icon",Wing.inst.furyUp?"icon_fury3":"icon_fury2");
				}
			}
			// A count of zero or less hides the number and shows the buy tip instead.
			if (info.count <= 0)
			{
				_buy_tip.gameObject.SetActive(true);
				_num.gameObject.SetActive(false);
			}
			else
			{
				_buy_tip.gameObject.SetActive(false);
				_num.gameObject.SetActive(true);

				_num.text = info.count.ToString();
			}
		}

		void OnEnable()
		{
			EventCenter.Listen("click_bag_item", ClickBagItem);
		}

		void OnDisable()
		{
			EventCenter.Ignore("click_bag_item", ClickBagItem);
		}

		void ClickBagItem(params object[] arr)
		{
			int itemId = (int)arr[0];
			// Each slot compares the broadcast id with its own, so clicking one slot clears the
			// highlight on all the others.
			_selectLight.gameObject.SetActive(itemId == this._itemId);
		}
		
		public void OnBtnItem()
		{
			EventCenter.Trigger("click_bag_item", _itemId);
		}

	}

}
