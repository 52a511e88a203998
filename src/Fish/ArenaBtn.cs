/*
 * Each press calls UIPopup.Load for arena_main from the ui_arena_lobby bundle.
 */
using UnityEngine;

namespace Fish
{
    // 大厅左侧的竞技场按钮(DockArena): 打开竞技场大厅
    public class ArenaBtn : MonoBehaviour
    {
        public void OnBtnArena()
        {
            UIPopup.Load("ui_arena_lobby", "arena_main", true);
        }
    }
}
