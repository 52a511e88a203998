/*
 * Shows a skill on/off toggle for the selected wing. On each "click_wing_item" it reads the wing's
 * state: the toggle hides for wings out of effect or with state 0 or below, and otherwise is
 * switched on when the state is 2. A change sends SetWingSkill with the 10000-offset id only when
 * the new value differs from the current state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 展示翅膀技能
    /// </summary>
    public class WingViewSkill : MonoBehaviour
    {
        private Toggle toggle;
        private int wingId;

        private void OnEnable()
        {
            toggle = GameObject.Find("toggleSkill").GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(OnToggleSkill);

            EventCenter.Listen("click_wing_item", OnEvtClickWingItem);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("click_wing_item", OnEvtClickWingItem);
        }

        private void OnEvtClickWingItem(object[] arr)
        {
            wingId = (int)arr[0];
            int state = Wing.inst.GetWingState(wingId);

            if (!Wing.inst.InEffect(wingId) || state <= 0)
            {
                toggle.gameObject.SetActive(false);
            }
            else
            {
                toggle.gameObject.SetActive(true);
                // Setting isOn can fire OnToggleSkill, but that sends nothing because the value
                // already matches the state.
                toggle.isOn = state == 2;
            }
        }

        private void OnToggleSkill(bool isOn)
        {
            int state = Wing.inst.GetWingState(wingId);

            // 技能状态切换
            if(state > 0 && (state == 2) != isOn)
            {
                NetSender.SetWingSkill(10000 + wingId, isOn ? 1 : 0);
            }
        }
    }
}
