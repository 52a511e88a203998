/*
 * Shows a banner with a fish's name and a gain amount near pt, shifted vertically by the seat's
 * relative position. It removes itself after four seconds, or sooner when the player in its seat
 * leaves. The "player_leave" listener is registered while enabled and dropped while disabled.
 */
namespace Fish
{
    using UnityEngine;
    using UnityEngine.UI;
    //游戏内公告（暂时没用）
    public class GameEffectGoldScroll : MonoBehaviour
    {
        public Vector2 pt;
        public int fishType;
        public int seatId;
        public int gold;
        public int fishId;
        public int fishResId;
        public Text numberText;
        public Text nameText;

        private void OnEnable()
        {
            EventCenter.Listen("player_leave", OnEventPlayerLeave);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("player_leave", OnEventPlayerLeave);
        }

        private void OnEventPlayerLeave(params object[] arr)
        {
            // The leaving seat is read from the second event argument, so the payload must carry
            // an int there.
            int _seatId = (int)arr[1];
            if(_seatId != this.seatId)
            {
                return;
            }

            Destroy(gameObject);
        }

        void Start()
        {
            Init();
        }

        void Init()
        {
            nameText.text = Config.Str(Config.GetFish(fishResId).fishName);
            // Relative seats above 2 move the banner 150 down, the others 150 up; e.g. pt.y 0 with
            // relative seat 3 gives -150.
            var relativeSeat = Position.GetRelativeSeat(seatId) > 2 ? -1 : 1;
            this.pt.y += relativeSeat * 150;
            this.transform.localPosition = pt;
            numberText.text = Utils.GetGainNumberString(this.gold);
            Destroy(gameObject, 4f);

            InitNameText();
        }

        /// <summary>
        /// 显示鱼名称
        /// </summary>
        void InitNameText()
        {
            // Looks up the fish by fishResId and passes its fishName through Config.Str.
            string nameStr = Config.Str(Config.GetFish(fishResId).fishName);
            nameText.text = nameStr;
        }
    }
}
