/*
 * One entry in the wing list. SetItemData loads the wing's icon and shows a lock for wings out of
 * effect, or an equipped mark for the dressed wing. Clicking triggers "click_wing_item" with the
 * item's id; every enabled item listens for that event, lights its selection only when the id
 * matches, and then refreshes its equipped mark from Wing.inst.dressedWingId.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 翅膀界面左侧的item
    /// </summary>
    public class WingItem : MonoBehaviour
    {
        public Image _icon;
        public Image _selectLight;
        public Image _lock;
        public Image _equipment;

        /// <summary>
        /// Wing id this entry represents; it is compared with click event ids and the dressed wing
        /// id.
        /// </summary>
        private int _itemId;

        public void SetItemData(int id)
        {
            _itemId = id;
            Config.ConfigWing config = Config.GetConfigWing(id);
            _icon.sprite = Asset.LoadSprite("atlas_wing", config.wingPicture);

            if (Wing.inst.InEffect(id))
            {
                // 在有效期内
                _lock.gameObject.SetActive(false);
                if (_itemId == Wing.inst.dressedWingId)
                {
                    _equipment.gameObject.SetActive(true);
                }
                else
                {
                    _equipment.gameObject.SetActive(false);
                }
            }
            else
            {
                // 在有效期外
                _lock.gameObject.SetActive(true);
                // An expired wing also loses its selection highlight; a wing still in effect keeps
                // whatever highlight it had.
                _selectLight.gameObject.SetActive(false);
                _equipment.gameObject.SetActive(false);
            }
        }

        private void OnEnable()
        {
            //监听点击翅膀item
            EventCenter.Listen("click_wing_item", OnEvtClickWingItem);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("click_wing_item", OnEvtClickWingItem);
        }
        private void OnEvtClickWingItem(params object[] arr)
        {
            int wingId = (int)arr[0];
            if (_itemId == wingId)
            {
                _selectLight.gameObject.SetActive(true);
            }
            else
            {
                _selectLight.gameObject.SetActive(false);
            }

            // Rechecked on each click so the equipped mark follows the current dressedWingId.
            if (_itemId == Wing.inst.dressedWingId)
            {
                _equipment.gameObject.SetActive(true);
            }
            else
            {
                _equipment.gameObject.SetActive(false);
            }
        }

        public void OnBtnItem()
        {
            // Every listening item, including this one, updates its highlight from this id.
            EventCenter.Trigger("click_wing_item", _itemId);
        }
    }
}
