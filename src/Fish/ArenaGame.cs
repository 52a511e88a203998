/*
 * Arena game screen that, while enabled, plays treasure_title_show on its Animator each time
 * arena_show_title fires. It stops listening when disabled.
 */
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    /// <summary>
    /// 竞技比赛游戏界面
    /// </summary>
    public class ArenaGame : MonoBehaviour
    {
        public Animator ani;

        void OnEnable()
        {
            EventCenter.Listen("arena_show_title", OnEvtShow);
        }

        void OnDisable()
        {
            EventCenter.Ignore("arena_show_title", OnEvtShow);
        }
        
        void OnEvtShow(params object[] args)
        {
            ani.Play("treasure_title_show");
        }
        
        
    }
}
