/*
 * Window that, when started, loads the rating_main popup from ui_rating and then destroys its own
 * game object. The static source and showMessageBox fields are shared by all instances and are not
 * read in this class.
 */
using UnityEngine;

namespace Fish
{
    
    /// <summary>
    /// 评分
    /// </summary>
    public class Rating : WindowBase
    {
        public enum Source
        {
            NONE = 0,
            CatchCrocodile = 1, //捉鳄鱼
            CatchMermaid = 2,   //捉美人鱼
            CatchTurtle = 3,    //捉海龟
            Lottery = 4,        //排奖翻牌
            MiniGame = 5,       //小游戏领奖
            GameSetting = 6,    //设置里打开
        }

        public static Source source;
        public static bool showMessageBox;

        void Start()
        {
            PopupMain();
        }

        void PopupMain()
        {
            // Destroying this object right after loading leaves only the popup on screen.
            UIPopup.Load("ui_rating", "rating_main", false);
            Destroy(gameObject);
        }
    }
}
