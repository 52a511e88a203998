/*
 * Settings window for graphics quality, frame-rate level and volumes, all stored in PlayerPrefs.
 * Init applies saved volumes at startup and reports the saved levels; Start wires toggle groups
 * and sliders and selects the saved entries. Choosing level 2 in either group asks for
 * confirmation through a message box; confirming saves the level, raises set_graphic_quality and
 * reports the pair, while cancelling re-selects the current toggle.
 */
using Fish;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class Setting : WindowBase
    {
        public UIToggleGroup groupQuality, groupFPS;
        public Slider sliderMusic, sliderEffect;
        private int currQualityLevel, currFPSLevel;
        /// <summary>
        /// Default 2 is overwritten by OnSelectQuality and OnSelectFPS before either OK handler
        /// reads it.
        /// </summary>
        private int nextQualityLevel = 2, nextFPSLevel = 2;

        public static void Init()
        {
            // Saved volumes default to 1 and saved levels to 1 when no value is stored.
            float mv = PlayerPrefs.GetFloat("music_volume", 1);
            float ev = PlayerPrefs.GetFloat("effect_volume", 1);
            Audio.SetMusicVolume(mv);
            Audio.SetEffectVolume(ev);
            int ql = PlayerPrefs.GetInt("quality_level", 1);
            int fl = PlayerPrefs.GetInt("fps_level", 1);
            BI.Inst.ReportBi(120220, "quality", ql, "fps", fl);
        }

        private void Start()
        {
            groupQuality.Refresh();
            for (int i = 0, count = groupQuality.transform.childCount; i < count; i++)
            {
                // Each lambda needs its own copy of the index; capturing the loop variable
                // directly would give every toggle the final value.
                int ii = i;
                groupQuality.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                {
                    OnSelectQuality(ii, value);
                });
            }
            int qualityLevel = PlayerPrefs.GetInt("quality_level", 1);
            // currQualityLevel is set before SelectQuality so the toggle event fired by that
            // selection returns early and no confirmation pops up.
            currQualityLevel = qualityLevel;
            SelectQuality(qualityLevel);
            groupFPS.Refresh();
            for (int i = 0, count = groupFPS.transform.childCount; i < count; i++)
            {
                int ii = i;
                groupFPS.transform.GetChild(i).GetComponent<Toggle>().onValueChanged.AddListener((value) =>
                {
                    OnSelectFPS(ii, value);
                });
            }
            int fpsLevel = PlayerPrefs.GetInt("fps_level", 1);
            // Same ordering as the quality group: the saved level is current before its toggle is
            // turned on.
            currFPSLevel = fpsLevel;
            SelectFPS(fpsLevel);

            float mv = PlayerPrefs.GetFloat("music_volume", 1);
            float ev = PlayerPrefs.GetFloat("effect_volume", 1);
            Audio.SetMusicVolume(mv);
            Audio.SetEffectVolume(ev);
            sliderMusic.value = mv;
            sliderEffect.value = ev;
            // Sliders are given their values before the listeners are added, so loading the window
            // does not write PlayerPrefs.
            sliderMusic.onValueChanged.AddListener(OnMusic);
            sliderEffect.onValueChanged.AddListener(OnEffect);
        }

        void OnMusic(float v)
        {
            Audio.SetMusicVolume(v);
            PlayerPrefs.SetFloat("music_volume", v);
        }

        void OnEffect(float v)
        {
            Audio.SetEffectVolume(v);
            PlayerPrefs.SetFloat("effect_volume", v);
        }

        private void SelectQuality(int index)
        {
            // Saved levels beyond the number of toggles leave the group unselected.
            if (index < groupQuality.transform.childCount)
            {
                groupQuality.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
            }
        }

        private void SelectFPS(int index)
        {
            if (index < groupFPS.transform.childCount)
            {
                groupFPS.transform.GetChild(index).GetComponent<Toggle>().isOn = true;
            }
        }

        private void OnSelectQuality(int index, bool isOn)
        {
            // Toggle groups also fire for the toggle being switched off; only the newly selected,
            // different level goes on.
            if (!isOn || index == currQualityLevel)
            {
                return;
            }
            nextQualityLevel = index;
            if (nextQualityLevel == 2)
            {
                // Confirmation is asked only for level 2; lower levels are applied at once.
                MessageBox.Inst.Show(OnSetQualityOK, OnSetQualityCancel, Config.Str("string_shangtiaohuazhi"));
            }
            else
            {
                OnSetQualityOK();
            }
        }

        private void OnSelectFPS(int index, bool isOn)
        {
            if (!isOn || index == currFPSLevel)
            {
                return;
            }
            nextFPSLevel = index;
            if (nextFPSLevel == 2)
            {
                MessageBox.Inst.Show(OnSetFPSOK, OnSetFPSCancel, Config.Str("string_shangtiaozhenlv"));
            }
            else
            {
                OnSetFPSOK();
            }
        }

        private void OnSetQualityOK()
        {
            currQualityLevel = nextQualityLevel;
            PlayerPrefs.SetInt("quality_level", nextQualityLevel);
            EventCenter.Trigger("set_graphic_quality", currQualityLevel);
            BI.Inst.ReportBi(120220, "quality", currQualityLevel, "fps", currFPSLevel);
        }

        private void OnSetQualityCancel()
        {
            // Turning the old toggle back on fires OnSelectQuality, which returns early because
            // the index equals currQualityLevel.
            SelectQuality(currQualityLevel);
        }

        private void OnSetFPSOK()
        {
            currFPSLevel = nextFPSLevel;
            PlayerPrefs.SetInt("fps_level", nextFPSLevel);
            EventCenter.Trigger("set_graphic_quality", currFPSLevel);
            BI.Inst.ReportBi(120220, "quality", currQualityLevel, "fps", currFPSLevel);
        }

        private void OnSetFPSCancel()
        {
            SelectFPS(currFPSLevel);
        }

        public void OnBtnProtocol()
        {
            UIPopup.Load("ui_login", "user_protocol", false);
        }

        public void OnBtnPrivacy()
        {
            UIPopup.Load("ui_login", "privacy", false);
        }

        public void OnBtnDeleteAccount()
        {
            Framework4Unity.Instance.sdkInterface.DeleteAccount();
        }
    }
}
