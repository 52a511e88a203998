/*
 * Runs the bomb skill for one seat. For the local seat, Init registers a touch listener; releasing
 * sends the target to the server as screen percentages and unregisters the listener, so only one
 * shot is taken. On "nbomb_fire" for this seat, every client plays a flight and an explosion
 * effect, with a screen shake after 2.7 s. Only the local player, or this client's own robot, also
 * collects fish near the target after the same delay and reports them. On "nbomb_explode", a zero
 * gain shows a message to the local player, and any other gain leads to a big win after 3 s; in
 * both cases the object then removes itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class GameEffectNbomb : MonoBehaviour
    {
        /// <summary>
        /// Absolute seat of the owner; events for any other seat are ignored.
        /// </summary>
        int seatId;

        public int skillId;

        TouchListener listener;

        int evtId;

        private void OnEnable()
        {
            EventCenter.Listen("nbomb_fire", OnEventBombFire);
            EventCenter.Listen("nbomb_explode", OnEventBombExplode);
        }
        private void OnDisable()
        {
            EventCenter.Ignore("nbomb_fire", OnEventBombFire);
            EventCenter.Ignore("nbomb_explode", OnEventBombExplode);

            TouchEngine.Remove(listener);
        }

        public void Init(int seatId, int skillId)
        {
            this.seatId = seatId;
            this.skillId = skillId;
            if (seatId == Game.seatId)
            {
                InitTouchListener();
            }

        }

        public void InitTouchListener()
        {
            listener = new TouchListener();
            listener.swallow = true;

            listener.onTouchBegin += OnTouchBegin;

            listener.onTouchEnd += OnTouchEnd;

            TouchEngine.Add(listener);
        }

        public bool OnTouchBegin(Vector2 ptUI)
        {
            return true;
        }

        public void OnTouchEnd(Vector2 ptUI)
        {
            Vector2 pos = Position.Value2PercentUI(ptUI);
   
            NetSender.NbombFire(skillId, pos);
            TouchEngine.Remove(listener);
        }

        #region Fire Bomb

        /// <summary>
        /// arr[0] is the seat and arr[1] the target as percentages. The effect plays before the
        /// player checks, so every client sees it.
        /// </summary>
        void OnEventBombFire(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != this.seatId)
            {
                return;
            }
            Vector2 ptUI = (Vector2)arr[1];
            Vector2 ptUI2 = Position.Percent2ValueUI(ptUI.x, ptUI.y);
            _FireNbombEffect(ptUI2);

            // 客户端判定
            if (Game.players.Get(seatId) == null)
            {
                return;
            }

            // Other clients stop here and only show the effect.
            if (seatId != Game.seatId && !RobotModel.isMyRobot(seatId))
            {
                return;
            }
            Vector2 ptWrold = Position.UI2View(ptUI2);

            GameObjectExtension.RunAction(gameObject,
                GAction.Sequence(
                    GAction.DelayTime(2.7f),
                    GAction.CallFunc(() =>
                    {
                        // Fish are gathered at explosion time, 2.7 s after the event, not at the
                        // moment of the tap.
                        List<int> fishes = GameView.inst.GetFishesInRangeEvenly(ptWrold, 3.5f, 0.3f);
                        NetSender.NbombExplode(skillId, fishes, seatId);
                    })
                )
            );
        }

        /// <summary>
        /// The flight prefab starts at the battery and is turned 180 degrees for relative seats
        /// above 2. If either prefab fails to load, the method returns early, with no shake and no
        /// sound.
        /// </summary>
        void _FireNbombEffect(Vector2 dstPt)
        {
            GameObject prefab = Asset.LoadPrefab(transform, "effect", "e_hedan_super_fly");
            if (prefab == null)
                return;

            int seat = Position.GetRelativeSeat(seatId);
            Vector2 ptBattery = Position.GetBatteryPositionUI(seat);
            prefab.transform.localPosition = ptBattery;
            if (seat > 2)
            {
                prefab.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
            }

            GameObject prefab2 = Asset.LoadPrefab(transform, "effect", "e_hedan_super_explode");
            if (prefab2 == null)
                return;

            prefab2.transform.localPosition = dstPt;

            GameObjectExtension.RunAction(gameObject,
              GAction.Sequence(
                  GAction.DelayTime(2.7f),
                  GAction.CallFunc(() =>
                  {
                    
                    GameEffect.inst.ScreenShakeCustomize(1.5f, 0.1f);

                })
              )
            );
            Audio.PlayEffect("effect_nbomb");
        }

        /// <summary>
        /// arr[0] is the seat and arr[1] the gain.
        /// </summary>
        void OnEventBombExplode(params object[] arr)
        {
            int seatId = (int)arr[0];
            if (seatId != this.seatId)
            {
                return;
            }
            int gain = (int)arr[1];
            if (gain == 0)
            {

                GameObjectExtension.RunAction(gameObject,
                    GAction.Sequence(
                        GAction.DelayTime(2f),
                        GAction.CallFunc(() =>
                        {
                            if (seatId == Game.seatId)
                            {
                                string str = Config.Str("string_meidazhao");
                                MessageBox.Inst.Show(str);
                            }
                        }),
                        GAction.RemoveSelf()
                    )
                );
                return;
            }

            // The event is registered before the delay, so BigWin receives its evtId.
            evtId = HandlerPlayerProperty.inst.RegisterPropertyEvent(10f, gain, 101);
            GameObjectExtension.RunAction(gameObject,
                   GAction.Sequence(
                       GAction.DelayTime(3f),
                       GAction.CallFunc(() =>
                       {
                           if (seatId == Game.seatId)
                           {
                               GameEffect.inst.BigWin(gain, evtId, 0);
                       }

                   }),
                       GAction.RemoveSelf()
                   )
               );

        }
        #endregion
    }
}
