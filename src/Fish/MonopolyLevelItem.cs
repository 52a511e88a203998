/*
 * One entry in the level list. Init compares its 1-based level with MonopolyData.missionId to pick
 * a state icon, then loads its background and title sprites from that level's monopoly config. It
 * also lays out the level's mission_rewards entry. The level field must be set before Init, since
 * every lookup uses level or level-1.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MonopolyLevelItem : MonoBehaviour
    {
        public GameObject oneGo;
        public GameObject twoGo;

        public Text levelRewardText_one;
        public Text levelRewardText_two;
        public Image levelRewardImage_two;
        public Text levelRewardImageText_two;

        public int level = 1;

        public GameObject[] stateIcon;

        public Image bgImage;
        public Image titleImage;

        /// <summary>
        /// The values double as indexes into stateIcon, so the array must be ordered locked,
        /// enterable, finished.
        /// </summary>
        public enum State
        {
            locking,
            enterable,
            finished
        }

        private const int levelNumber = 6;

        void Start()
        {
        }

        public void Init()
        {
            if (level < MonopolyData.missionId)
            {
                SetIcon(State.finished);
                // Finished levels are moved to the end of their parent as they are initialised.
                transform.SetAsLastSibling();
            }
            else if (level == MonopolyData.missionId)
            {
                SetIcon(State.enterable);
            }
            else
            {
                SetIcon(State.locking);
            }

            SetImage();
            SetReward();
        }

        void SetReward()
        {
            // Uses the same one-or-two layout as the final reward: one reward shows an amount, and
            // otherwise the second reward also gets an icon.
            if (MonopolyData.mission_rewards[level - 1].Count == 1)
            {
                oneGo.SetActive(true);
                twoGo.SetActive(false);
                levelRewardText_one.text = Utils.GetGainNumberString(MonopolyData.mission_rewards[level - 1][0].itemCount);
            }
            else
            {
                oneGo.SetActive(false);
                twoGo.SetActive(true);
                levelRewardText_two.text = Utils.GetGainNumberString(MonopolyData.mission_rewards[level - 1][0].itemCount);
                MonopolyReward.GetRewardIcon(MonopolyData.mission_rewards[level - 1][1], levelRewardImage_two, levelRewardImageText_two);
            }
        }

        private void SetIcon(State index)
        {
            // Activates exactly the icon whose index equals the state; e.g. enterable (1) turns on
            // stateIcon[1] and turns off the others.
            for (int i = 0; i < stateIcon.Length; i++)
            {
                if ((int)index == i)
                {
                    stateIcon[i].SetActive(true);
                }
                else
                {
                    stateIcon[i].SetActive(false);
                }
            }
        }

        void SetImage()
        {
            string spriteName = Config.GetConfigMonopoly(level).level_image;
            bgImage.sprite = Asset.LoadSprite("atlas_monopoly", spriteName);

            string titleName = Config.GetConfigMonopoly(level).level_item_title_image;
            titleImage.sprite = Asset.LoadSprite("atlas_monopoly", titleName);
        }

        public void OnBtnEnter()
        {
            // Destroys this item's parent object along with this entry.
            Destroy(transform.parent.gameObject);
        }

        public void Remove()
        {

        }
    }

}
