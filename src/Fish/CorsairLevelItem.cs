/*
 * Shows one level entry on the corsair map: its number, its gain taken from data.levelGains, and
 * one of three state icons chosen by comparing level with data.mission.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class CorsairLevelItem : MonoBehaviour
    {
        private GameCorsairData data = GameCorsairData.inst;
        public Text gainText;
        public Text levelText;
        public Text levelRewardText;
        public GameObject[] stateIcon;
        /// <summary>
        /// One-based; Init reads levelGains[level - 1], so level must stay between 1 and the length
        /// of that list.
        /// </summary>
        public int level = 1;
        const int levelNumber = 6;
        void Start()
        {
            Init();
        }

        public void Init()
        {
            levelText.text = level.ToString();
            gainText.text = Utils.GetGainNumberString(data.levelGains[level - 1]);
            levelRewardText.text = level.ToString();
            if (level < data.mission)
            {
                //已通关
                SetIcon(State.finished);
                // Cleared levels are moved to the end of their parent's children, which changes
                // their order within the parent.
                transform.SetAsLastSibling();
            }
            else if (level == data.mission)
            {
                //可闯关
                SetIcon(State.enterable);
            }
            else
            {
                //未解锁
                SetIcon(State.locking);
            }

        }

        /// <summary>
        /// The enum order matches the stateIcon indices: locking 0, enterable 1, finished 2.
        /// </summary>
        public enum State
        {
            locking, enterable, finished
        }
        //设置显示的图标 
        private void SetIcon(State index)
        {
            // Exactly one icon whose index equals the state is shown; any entries past index 2 are
            // always hidden.
            for (int i = 0; i < stateIcon.Length; i++)
            {
                //设置为激活状态
                if (index == (State)i)
                {
                    stateIcon[i].SetActive(true);
                }
                else
                {
                    stateIcon[i].SetActive(false);
                }
            }
        }
    }
}
