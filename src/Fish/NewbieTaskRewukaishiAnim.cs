/*
 * When OnAnimFinish is called, it waits 1.8, starts a ScaleTo on anim and moves this object to (0,
 * 250, 0). It then hands the newbie task title to the title bar through EVT_TASK_TITLE_SHOW and
 * destroys parent 0.3 seconds later.
 */
using UnityEngine;

namespace Fish
{
    public class NewbieTaskRewukaishiAnim : MonoBehaviour
    {
        public GameObject anim;
        public GameObject parent;

        void Start()
        {

        }

        void Update()
        {

        }

        public void OnAnimFinish()
        {
            gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(1.8f),
                GAction.CallFunc(() =>
                {
                    anim.RunAction(GAction.ScaleTo(0.8f, 0, 0, 1));
                }),
                GAction.MoveTo(0.8f, new Vector3(0, 250, 0)),
                GAction.CallFunc(() =>
                {
                    EventCenter.Trigger("EVT_TASK_TITLE_SHOW", "ui_game", "newbie_task_title");
                    Destroy(parent, 0.3f);
                })));
        }
    }
}
