/*
 * Shows tutorial prompts for the local player: an arrow at their cannon, and in rooms with id
 * below 280020000 a "fire" prompt. Touching the screen removes any prompts. Outside those rooms
 * the first touch also removes the listener, the prompt root and this component. In those rooms,
 * 30 seconds without the local player firing brings the fire prompt back.
 */
using UnityEngine;

namespace Fish
{
    public class PlayerGuide : MonoBehaviour
    {
        private TouchListener listener;
        private GameObject root;
        private GameObject titleGo;
        private GameObject clickGo;
        private GameObject positionGo;

        /// <summary>
        /// Seconds since the local player last fired, or since the prompt last reappeared.
        /// </summary>
        private float timer = 0;
        private float repeatTime = 30;

        private bool lowLevel = false;

        private bool isFirstFire = true;

        private void OnEnable() {
            EventCenter.Listen("player_fire", OnEventPlayerFire);
        }

        private void OnDisable() {
            EventCenter.Ignore("player_fire", OnEventPlayerFire);
        }

        private void OnEventPlayerFire(params object[] arr)
        {
            long userId = (long)arr[0];
            if (userId != Me.userId)
            {
                return;
            }
            // Any shot by the local player restarts the 30-second count before the fire prompt
            // reappears.
            timer = 0;
        }

        void Start()
        {
            Init();
        }

        private void Init()
        {
            root = new GameObject("player_guide_root");
            root.transform.SetParent(transform);
            root.transform.localScale = Vector3.one;
            root.transform.localPosition = Vector3.one;

            InitTouchListener();

            PositionGuide();

            // Room ids below this value count as low-level, which keeps the guide alive and
            // repeats the fire prompt.
            if (Game.roomId < 280020000)
            {
                lowLevel = true;
            }

            if (lowLevel)
            {
                FireGuide();
            }
        }

        private void InitTouchListener()
        {
            listener = new TouchListener();
            listener.swallow = false;
            listener.onTouchBegin += OnTouchBegin;
            TouchEngine.Add(listener);
        }

        private bool OnTouchBegin(Vector2 ptUI)
        {
            // Each prompt is destroyed only if it still exists; the close event fires only when
            // the click prompt was showing.
            if (titleGo)
            {
                Destroy(titleGo);
            }

            if (clickGo)
            {
                Destroy(clickGo);
                EventCenter.Trigger("EVT_FIRE_TIPS_CLOSE");
            }

            if (positionGo)
            {
                Destroy(positionGo);
            }

            // Outside low-level rooms the guide is one-shot: the first touch removes everything,
            // including this component.
            if (!lowLevel)
            {
                TouchEngine.Remove(listener);
                Destroy(root);
                Destroy(this);
            }
            // Never consumes the touch, so the same tap still reaches the game.
            return false;
        }

        private void FireGuide()
        {
            if (titleGo == null)
            {
                // Loaded only when missing, so repeats from Update reuse a prompt that is still on
                // screen.
                titleGo = Asset.LoadPrefab(root.transform, "effect", "ui_yindao_kaipao_tishi");
            }
            if (titleGo == null)
            {
                return;
            }
            titleGo.transform.localPosition = new Vector2(0, 100);
            if (clickGo == null)
            {
                clickGo = Asset.LoadPrefab(root.transform, "effect", "ui_yindao_click");
            }
            if (clickGo == null)
            {
                return;
            }
            clickGo.transform.localPosition = new Vector2(0, -35);

            // Sent only when both prompts exist, since each failed load returns early.
            EventCenter.Trigger("EVT_FIRE_TIPS_OPEN");
        }

        private void PositionGuide()
        {
            positionGo = Asset.LoadPrefab(root.transform, "effect", "ui_yindao_position01");
            if (positionGo == null)
            {
                return;
            }
            // Places the arrow at the cannon of the local seat, using the seat as seen from this
            // client's side.
            Vector2 posUI = Position.GetBatteryPositionUI(Position.GetRelativeSeat(Game.seatId));
            positionGo.transform.localPosition = posUI;
        }

        void Update()
        {
            if(!lowLevel)
                return;
            timer += Time.deltaTime;
            if (timer > repeatTime)
            {
                FireGuide();
                timer = 0;
                // Removed before adding again so repeats never register a second listener.
                TouchEngine.Remove(listener);
                InitTouchListener();
            }
        }
    }
}
