/*
 * Plays a t-second countdown: both images show "count_down_text_" + t, the animator gets count =
 * t, and the object is destroyed t + 6 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
  public class CommonCount : MonoBehaviour {
    public Animator ani;
    public Image textImg1;
    public Image textImg2;
    
    public void ShowCountDown(int t){
      textImg1.sprite = Asset.LoadSprite("atlas_count_down", "count_down_text_" + t);
      textImg2.sprite = Asset.LoadSprite("atlas_count_down", "count_down_text_" + t);
      ani.SetInteger("count", t);
      Destroy(gameObject, t + 6);
    }
  }
}
