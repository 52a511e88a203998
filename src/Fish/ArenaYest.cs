/*
 * Shows an arena result message as six horizontal cards, destroying and rebuilding them on each
 * SetData call.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class ArenaYest:WindowBase
    {
        public ScrollRect scrollView;
        public void SetData(MsgArenaYstd data)
        {
            for (int i = scrollView.content.childCount - 1; i >= 0; i--)
            {
                Destroy(scrollView.content.GetChild(i).gameObject);
            }
            var rkCount = 6;
            // Content width is 160 per card, so 960 for six, matching the 160 spacing used below.
            scrollView.content.offsetMax = new Vector2(160 * rkCount, 0);
            for (int j = 0; j < rkCount; j++)
            {
                var cell = Asset.LoadPrefab<ArenaMainCell>(scrollView.content.transform, "ui_arena_lobby", "arena_main_cell");
                // Card centres fall at x = 85, 245 and so on up to 885.
                cell.transform.localPosition = new Vector3(85+160 * j, 0f,1f);
                cell.SetData(j,data);
            }
        }

        public void OnBtnClose()
        {
        }
    }

}
