/*
 * Lobby entry for the theme activity. Start picks the button icon from the name of the
 * "theme_task" activity. A click selects that tab, syncs the activity resource group, and opens
 * the activity popup if the sync succeeds.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    //大厅，主题活动入口
    public class ThemeBtn : MonoBehaviour
    {
        void Start()
        {
            Activity.ActivityInfo info;
            Activity.inst.config.TryGetValue("theme_task", out info);
            // Without a theme_task config, the button keeps its default sprite.
            if (info == null) return;
            Image icon = GetComponent<Image>();
            // The first matching name wins; a name that matches none of the three keeps the
            // default icon.
            if (info.name.Contains("双旦"))
            {
                icon.sprite = Asset.LoadSprite("atlas_lobby", "lobby_icon_shuangdan");
            }
            else if (info.name.Contains("小寒"))
            {
                icon.sprite = Asset.LoadSprite("atlas_lobby", "lobby_icon_xiaohan");
            }
            else if (info.name.Contains("大寒"))
            {
                icon.sprite = Asset.LoadSprite("atlas_lobby", "lobby_icon_dahan");
            }
        }

        // 打开活动页面
        public void OnBtn()
        {
            Activity.inst.showTab = "theme_task";
            // The progress callback is ignored, and a failed sync opens nothing; showTab is
            // already set either way.
            Res.SyncGroups(
                delegate (float p) { },
                delegate (bool success)
                {
                    if (success)
                    {
                        UIPopup.Load("ui_activity"
                            , "activity");
                    }
                },
                "activity");
        }
    }
}
