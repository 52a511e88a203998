/*
 * Fish view that adds two Transform references assigned in the inspector and has no behavior of
 * its own.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 鱼：鱼雷
    /// </summary>
    public class FishView1505 : FishView
    {
        public Transform lightTran;
        public Transform rootTran;
    }
}
