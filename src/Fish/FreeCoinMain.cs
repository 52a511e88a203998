/*
 * On Start it requests free-coin info and puts the listed mesh renderers on the "Popup" sorting
 * layer at order 0. On a reward event of type 2 or 3 it opens the matching popup, requests info
 * again and signals that the music begins.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fish {
    public class FreeCoinMain : MonoBehaviour {
        public MeshRenderer[] meshRenderers;
        // Use this for initialization
        void Start() {
            NetSender.FreeCoinInfo();
            InitLayer();
        }

        void OnEnable() {
            EventCenter.Listen("free_coin_info", OnEventUpdate);
            EventCenter.Listen("free_coin_reward", OnEventReward);
        }

        void OnDisable() {
            EventCenter.Ignore("free_coin_info", OnEventUpdate);
            EventCenter.Ignore("free_coin_reward", OnEventReward);
        }

        void OnEventUpdate(params object[] args) {
            
        }

        void InitLayer() {
            // Null slots in the array are skipped.
            for(int i = 0; i < meshRenderers.Length; i++) {
                if(meshRenderers[i] != null) {
                    meshRenderers[i].sortingLayerName = "Popup";
                    meshRenderers[i].sortingOrder = 0;
                }
            }
        }

        /// <summary>
        /// Type 2 loads "dice" and type 3 loads "roulette" from the same bundle; any other type
        /// does nothing here. FreeCoinMoney handles type 1.
        /// </summary>
        void OnEventReward(params object[] args) {
            if(ActivityFreeCoin.inst.type == 2) {
                UIPopup.Load("ui_activity_daily_free_coin", "dice");
                NetSender.FreeCoinInfo();
                EventCenter.Trigger("special_game_music_begin", new object[] { "activity_free_coin_bgm" });
            } else if(ActivityFreeCoin.inst.type == 3) {
                UIPopup.Load("ui_activity_daily_free_coin", "roulette");
                NetSender.FreeCoinInfo();
                EventCenter.Trigger("special_game_music_begin", new object[]{"activity_free_coin_bgm"});
            }
        }
    }
}
