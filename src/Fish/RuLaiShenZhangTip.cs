/*
 * Holds scene references to two particle objects and a title picture, with no logic.
 */
using UnityEngine;

using UnityEngine.Events;  // 事件系统
using UnityEngine.UI;

namespace Fish
{
    public class RuLaiShenZhangTip : MonoBehaviour
    {
        public GameObject particleObj1;
        public GameObject particleObj2;
        public GameObject titlePic;
    }
}
