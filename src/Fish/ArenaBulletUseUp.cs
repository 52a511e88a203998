/*
 * Arena bullets-used-up notice that destroys its own GameObject three seconds after Start.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 竞技比赛子弹耗尽界面
    /// </summary>
    public class ArenaBulletUseUp : MonoBehaviour
    {
        void Start()
        {
            Destroy(gameObject, 3f);
        }
    }
}
