using UnityEngine;

// 由 SortingNodeManager 设置层级的节点；needTouch 为 true 时可点击
public class SortingNode : MonoBehaviour
{
    public bool needTouch;
}
