/*
 * Shows a floating damage number near a fish. Play puts the label at a random offset from fishPos
 * and switches to a different font when userId is not the local player. It then runs a fade-in, a
 * pop, a rise and a fade-out on the text, and destroys the whole object after one second.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class GameEffectBeastLoseHp : MonoBehaviour
    {
        public Text hp;
        
        public void Play(Vector2 fishPos, long loseHp , long userId)
        {
            
                // The int overload of Random.Range excludes its max, so each offset runs from -50
                // to 49 units.
                transform.localPosition =  fishPos + new Vector2((float)Random.Range(-50,50),(float)Random.Range(-50,50));
            
            if(userId != Me.userId)
            {
                hp.font = Asset.LoadFnt ("fnt_monster_yellow");
            }
            hp.text = string.Format("-{0}", loseHp);

            hp.gameObject.RunAction(
                GAction.Sequence(
                    GAction.FadeTo(0.001f,1f),
                    GAction.Spawn(
                        GAction.Sequence(
                            GAction.ScaleTo(0.1f,1.5f,1.5f,1),
                            GAction.ScaleTo(0.3f,1,1,1)
                        ),
                        GAction.MoveBy(1f,new Vector2(0f,100f)),
                        GAction.Sequence(
                            GAction.DelayTime(0.8f),
                            GAction.FadeTo(0.2f,0f)
                        )
                    ),
                    GAction.RemoveSelf()
                    
                )
            );

            // One second matches the longest branch of the action: the 1 s MoveBy, or the 0.8 s
            // delay plus the 0.2 s fade.
            Invoke("DestroySelf",1f);
        }

        private void DestroySelf()
        {
            GameObject.Destroy(gameObject);
        }
    }
}
