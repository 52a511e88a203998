/*
 * Holds the state of a card mini-game in one instance created on first access. SetMiniGameInfo
 * loads the level, card count, multiplier, card dictionary and room, then raises
 * get_mini_game_data. MiniGameStart records the drawn card and its rewards when the start
 * succeeded.
 */
using System.Collections.Generic;

namespace Fish
{
    public class MiniGame
    {
        private static MiniGame _inst;
        public static MiniGame Inst
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new MiniGame();
                }
                return _inst;
            }
        }
        private MiniGame() { }
        public int level;
        public int cardNum;
        public int multi;
        public int cardId;
        public int roomId;

        public Dictionary<int, int> cardDic = new Dictionary<int, int>();

        public const int mId1 = 8101;
        public const int mId2 = 8201;

        public List<int> reward1;//拿到的牌收益（倍率或金币）
        public int reward2;

        public void SetMiniGameInfo(MsgMiniGameInfo result)
        {
            this.level = result.level;
            this.cardNum = result.cardNum;
            this.multi = result.multi;
            // The dictionary from the message replaces the existing one; the two are not merged.
            cardDic = result.cardDic;
            this.roomId = result.roomId;

            EventCenter.Trigger("get_mini_game_data", false);
        }

        public void MiniGameStart(MsgMiniGameStart result)
        {
            // A non-zero reason leaves all state unchanged.
            if (result.reason == 0)
            {
                // Card mId1 takes its rewards from result.reward and card mId2 from reward1 and
                // reward2. Any other card id is ignored.
                if (result.cardId == mId1)
                {
                    this.multi = result.multi;
                    reward1 = result.reward;
                    cardId = result.cardId;
                }
                else if (result.cardId == mId2)
                {
                    this.multi = result.multi;
                    reward1 = result.reward1;
                    reward2 = result.reward2;
                    cardId = result.cardId;
                }
            }
        }
    }
}
