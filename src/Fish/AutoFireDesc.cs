/*
 * Shows the given title and description in two TextMeshPro fields; the close button calls
 * WindowBase.CloseWindow.
 */
using TMPro;

namespace Fish
{
    // 自动开火各项的说明弹窗
    public class AutoFireDesc : WindowBase
    {
        public TextMeshProUGUI textTitle;
        public TextMeshProUGUI textDesc;

        public void Init(string title, string desc)
        {
            textTitle.text = title;
            textDesc.text = desc;
        }

        public void OnBtnClose()
        {
            CloseWindow();
        }
    }
}
