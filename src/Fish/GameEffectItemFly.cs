/*
 * Shows an item reward icon at ptFrom, with a count unless there is exactly one. After two seconds
 * it flies to ptTo while shrinking to half size, then removes itself on arrival. Setup runs in
 * Start, so the caller must set the hidden public fields before the first frame.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Fish
{
    /// <summary>
    /// 奖励道具飞
    /// </summary>
    public class GameEffectItemFly : MonoBehaviour
    {
        [HideInInspector]
        public Vector2 ptFrom;
        [HideInInspector]
        public Vector2 ptTo;
        [HideInInspector]
        public int seatId;
        [HideInInspector]
        public int itemCount;
        [HideInInspector]
        public int itemId;
        // 道具数量
        public TextMesh text;
        // 奖励的sprite
        public Sprite[] sprites;
        //奖励sprite渲染组件
        public SpriteRenderer _renderer;

        void Start()
        {
            InitItemIcon();
            InitItemNumText();

            this.gameObject.transform.localPosition = ptFrom;
            // Flight time grows with the log of the distance, so long flights are only slightly
            // slower; 999 units give log10(1000) / 3.5, about 0.86 s.
            var time = Mathf.Log10(Vector2.Distance(ptFrom, ptTo) + 1) / 3.5f;
            this.gameObject.RunAction(GAction.Sequence(
                GAction.DelayTime(2f),
                GAction.Spawn(
                GAction.MoveTo(time, ptTo).Ease(EaseType.QuadIn),
                GAction.ScaleTo(time, 0.5f, 0.5f)),
                GAction.RemoveSelf()
                ));

        }
        /// <summary>
        /// 初始道具图片
        /// </summary>
        void InitItemIcon()
        {

            string sprite = Config.GetItemIcon(itemId);
            // Ids 101 and 102 replace the configured icon name with fixed names from the same
            // atlas.
            if (itemId == 101)
            {
                sprite = "icon_gold2";
            }
            else if (itemId == 102)
            {
                sprite = "icon_diamond2";
            }
            _renderer.sprite = Asset.LoadSprite("atlas_icon", sprite);
        }

        /// <summary>
        /// 初始化道具数量
        /// </summary>
        void InitItemNumText()
        {
            // A count of exactly 1 hides the number; any other value, including 0, is shown.
            if (itemCount == 1)
            {
                this.text.gameObject.SetActive(false);
                return;
            }
            this.text.text = itemCount.ToString();
        }

        Sprite SwitchItemIcon(int itemId)
        {
            // Maps four item ids onto the first four entries of sprites and falls back to the
            // first, so the array needs at least four sprites.
            switch (itemId)
            {
                case 3102:

                    return sprites[0];
            
                case 3101:

                    return sprites[1];
            
                case 3104:

                    return sprites[2];
            
                case 3103:

                    return sprites[3];
            
                default:

                    return sprites[0];

            }
        }
    }
}
