/*
 * Gift tab panel that fills a UIScrollView with one ShopGiftItem per entry in
 * ShopGiftData.inst.packages, once from cached data at Start and again on each get_gift_store
 * event, and can scroll to one particular package.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class ShopGift : MonoBehaviour
    {
        public UIScrollView scrollView;
        /// <summary>
        /// Set by Shop right after instantiation, before Start runs, which is when it is read.
        /// </summary>
        public bool scrollToCrystal = false;
        void Start()
        {
            NetSender.SendFishMsg("game", "get_gift_store_shelves");
            // Builds from whatever packages are cached now; the get_gift_store handler rebuilds
            // when that event arrives.
            OnEvtGiftStore(null);
            if(scrollToCrystal)
            {
                Invoke("ScrollToCrystal", 0.2f);
            }
        }

        void ScrollToCrystal()
        {
            List<MsgGiftStore.Package> packages1 = ShopGiftData.inst.packages;
            int index = 0;
            for (int i = 0, iMax = packages1.Count; i < iMax; i++)
            {
                // index stops at the first package whose desc equals this literal, or reaches
                // Count if none does.
                if(packages1[i].desc == "锻造水晶")
                {
                    break;
                }
                index++;
            }
            RectTransform content = scrollView.GetComponent<RectTransform>();
            // The offset is the smaller of index * 218 and content width minus 840, negated: index
            // 3 with width 1500 gives min(660, 654) = 654, so x becomes -654, and y is kept.
            content.anchoredPosition = new Vector2(-Mathf.Min((content.sizeDelta.x - 840), (index * 218)), content.anchoredPosition.y);
        }

        void OnEnable()
        {   
            EventCenter.Listen("get_gift_store", OnEvtGiftStore);            
        }

        void OnDisable()
        {
            EventCenter.Ignore("get_gift_store", OnEvtGiftStore);
        }

        void OnEvtGiftStore(object[] arr)
        {
            // Null packages leave the view untouched.
            if (ShopGiftData.inst.packages == null)
            {
                return;
            }
            List<MsgGiftStore.Package> packages = ShopGiftData.inst.packages;
            // The view is cleared before one copy per package is made and filled with that
            // package's data.
            scrollView.Clear(false);
            for (int i = 0, iMax = packages.Count; i < iMax; i++)
            {                
                var item = scrollView.Copy(i);
                item.GetComponent<ShopGiftItem>().SetData(packages[i]);
            }            
            NetSender.SendFishMsg("game", "get_privilege_add_ratio_info");
        }
    }

}
