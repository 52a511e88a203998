using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼：雷电章鱼
    /// </summary>
    public class FishView1503 : FishView
    {
        
    }
}
