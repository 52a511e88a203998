/*
 * Every 18 seconds, starting 18 seconds after Start, lowers the saved quality level by one when
 * FPS.fps2 is below 25. It then broadcasts the new level and shows a message whose callback opens
 * the settings popup. With the default of 1, the first slow check drops it to 0, and after that
 * nothing more is lowered.
 */
using UnityEngine;


namespace Fish {

    public class GameQuality : MonoBehaviour {

        void Start() {
            InvokeRepeating("CheckFPS", 18f, 18f);
        }

        void CheckFPS() {
            if (FPS.fps2 < 25) {
                int qualityLevel = PlayerPrefs.GetInt("quality_level", 1);
                if (qualityLevel > 0) {
                    qualityLevel--;
                    PlayerPrefs.SetInt("quality_level", qualityLevel);
                    EventCenter.Trigger("set_graphic_quality", qualityLevel);
                    MessageBox.Inst.Show(ShowSetting, Config.Str("string_zidongjiangdiyouxihuazhi"));
                }
            }
        }

        void ShowSetting() {
            UIPopup.Load("ui_common", "setting", false);
        }
    }
}
