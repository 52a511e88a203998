/*
 * Parses a weapon upgrade reply into the new level, the reason and the seat. It also reads
 * optional gain, consume and next-level objects. Each optional object stays null when its key is
 * absent, so code that reads one must check it first.
 */
using Newtonsoft.Json.Linq;

namespace Fish
{
    public class MsgWeaponUpgrade : MsgBase
    {
        public int gameId;
        public int gLv;
        public int userId;
        public int reason;
        public int seatId;
        public Gain gain;
        public Consume consume;
        public Next next;

        public class Gain
        {
            public int chip;
        }
        public class Consume
        {
            public int dmd;
        }
        public class Next
        {
            public int gLv;
            public Csm csm;
            public Prst prst;
            public class Csm
            {
                public int dmd;
            }
            public class Prst
            {
                public int chip;
            }
        }
        public MsgWeaponUpgrade(JObject obj)
        {
            JObject result = (JObject)obj.GetValue("result");
            gameId = Int(result, "gameId", 0);
            gLv = Int(result, "gLv", 0);
            reason = Int(result, "reason", 0);
            // A reply without seatId is applied to the local seat, Game.seatId.
            if (result["seatId"] != null)
            {
                seatId = Int(result, "seatId", 0);
            }
            else
            {
                seatId = Game.seatId;
            }
            // gain and consume each carry a single amount, which defaults to 0 when the inner key
            // is missing.
            if (result["gain"] != null)
            {
                JObject gain = (JObject)result.GetValue("gain");
                this.gain = new Gain()
                {
                    chip = Int(gain, "chip", 0)
                };
            }
            if (result["consume"] != null)
            {
                JObject consume = (JObject)result.GetValue("consume");
                this.consume = new Consume()
                {
                    dmd = Int(consume, "dmd", 0)
                };

            }
            // The next-level cost and reward come from flat dmd and chip keys on next itself, not
            // from nested objects. They are then wrapped into Csm and Prst.
            if (result["next"] != null)
            {
                JObject next = (JObject)result.GetValue("next");
                this.next = new Next()
                {
                    gLv = Int(next, "gLv", 0),
                    csm = new Next.Csm()
                    {
                        dmd = Int(next, "dmd", 0),
                    },
                    prst = new Next.Prst()
                    {
                        chip = Int(next, "chip", 0),
                    }
                };
            }
        }
    }
}
