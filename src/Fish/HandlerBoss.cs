/*
 * Turns three boss-stage server messages into fish deaths on the client. Each handler casts the
 * payload to its message type and asks GameView to play deaths only when a view exists. The
 * round-gain handler also raises "boss_catch_round" so the boss panel can roll the round total.
 * The phoenix handler raises no event of its own.
 */
namespace Fish
{
    // Boss 关: 清场, 每轮的捕获收益, 凤凰冲击波
    public class HandlerBoss
    {
        public static void Register()
        {
            NetCenter.Listen("boss_clear", OnBossClear);
            NetCenter.Listen("round_catch_gain", OnRoundCatchGain);
            NetCenter.Listen("fire_phoenix_dead", OnPhoenixExplode);
        }

        // Boss 来前清空场景中的鱼
        static void OnBossClear(object obj)
        {
            // The fish model is cleared first. Then every fish the view still shows is killed with
            // the ReachPathEnd reason, the same reason OnKilledFishes uses, rather than as a
            // catch.
            if (Game.fishManager != null)
                Game.fishManager.Clear();
            if (GameView.inst != null)
                foreach (var fish in GameView.inst.GetFishesInScreen())
                    GameView.inst.FishDie(fish.fishId, (int)FishDieReason.ReachPathEnd);
        }

        // 每轮冲击波打死的鱼, 本轮累计收益在 boss 的面板上滚动
        static void OnRoundCatchGain(object obj)
        {
            var msg = (MsgRoundCatchGain)obj;
            if (GameView.inst != null)
                foreach (var pair in msg.catchFishes)
                    GameView.inst.FishDie(pair.Key, CatchWay.fire, msg.seatId, pair.Value);
            // This fires even when there is no view, so listeners always get the fish id, round
            // number and chip total.
            EventCenter.Trigger("boss_catch_round", msg.fId, msg.round, msg.chip);
        }

        // 凤凰死亡冲击波打死的鱼 (收益已在 catch_boss 的 gain 里)
        static void OnPhoenixExplode(object obj)
        {
            var msg = (MsgPhoenixExplode)obj;
            // Same death loop as a round gain but with no event.
            if (GameView.inst != null)
                foreach (var pair in msg.catchFishes)
                    GameView.inst.FishDie(pair.Key, CatchWay.fire, msg.seatId, pair.Value);
        }
    }
}
