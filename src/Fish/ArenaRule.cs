/*
 * Rule window with three tabs, each pairing a button, its label and an image panel. Each click
 * handler shows one panel and hides the other two. It also swaps fonts and button sprites so the
 * chosen tab is yellow and the others blue. Start selects the first tab.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class ArenaRule:WindowBase
    {
        //切换规则文本标签
        public Text textBtn1;
        public Text textBtn2;
        public Text textBtn3;
        public Button btn1;
        public Button btn2;
        public Button btn3;
        public Image text1;
        public Image text2;
        public Image text3;
        /// <summary>
        /// Opens on the first tab regardless of which panels were active in the prefab.
        /// </summary>
        void Start()
        {
            OnClickBtn1();
        }

        /// <summary>
        /// Each handler sets every panel, font and sprite, not only the changed ones, so the result
        /// never depends on which tab was active before.
        /// </summary>
        public void OnClickBtn1()
        {
            text1.gameObject.SetActive(true);
            text2.gameObject.SetActive(false);
            text3.gameObject.SetActive(false);
            textBtn1.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            textBtn2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            textBtn3.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btn1.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btn2.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btn3.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }
        public void OnClickBtn2()
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(true);
            text3.gameObject.SetActive(false);
            textBtn2.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            textBtn1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            textBtn3.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btn2.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btn1.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btn3.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }
        public void OnClickBtn3()
        {
            text1.gameObject.SetActive(false);
            text2.gameObject.SetActive(false);
            text3.gameObject.SetActive(true);
            textBtn3.font = Asset.LoadFnt("fnt_btn_yellow", "fnt");
            textBtn1.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            textBtn2.font = Asset.LoadFnt("fnt_tab_blue", "fnt");
            btn3.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_yellow");
            btn2.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
            btn1.image.sprite = Asset.LoadSprite("atlas_common", "common_btn_top_blue");
        }
    }
}
