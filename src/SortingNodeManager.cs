/*
 * Runs once a frame after all updates, and only when the static needSorting flag has been raised;
 * the flag is cleared at the start of each pass. It walks every object under the one named Canvas
 * depth-first and gives out rising sorting orders from 1. A SortingNode object gets its Renderer
 * order, or an override-sorting Canvas (added if missing) in the Popup or MessageBox layer.
 * Particle systems below any SortingNode also move to Popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// 全局动态设置layer order
public class SortingNodeManager : MonoBehaviour 
{
    public static bool needSorting = false;
    private int sortingOrder = 0;

    /// <summary>
    /// One entry per ancestor on the current path, true where that ancestor has a SortingNode.
    /// </summary>
    private Stack<bool> hierarchy = new Stack<bool>();

	private void LateUpdate()
	{
        if (!needSorting)
        {
            return;
        }

        needSorting = false;       
        // Each pass numbers from 1 again in pre-order, so children and later siblings get higher
        // orders than the nodes before them.
        sortingOrder = 1;
        Transform root = GameObject.Find("Canvas").transform;
        Traversal(root);
    }

    private void Traversal(Transform root)
    {
        bool is_sorting = Handle(ref root);

        // Pushed after Handle, so a node's own flag affects only its descendants.
        hierarchy.Push(is_sorting);

        for (int i = 0, count = root.childCount; i < count; ++i)
        {
            Traversal(root.GetChild(i));
        }

        hierarchy.Pop();
    }

    private bool Handle(ref Transform child)
    {
        SortingNode sorting_node = child.GetComponent<SortingNode>();
        if(sorting_node == null)
        {
            // A particle system under a sorted ancestor gets the next order; for example, a panel
            // at order 3 puts its particle child at 4.
            if(hierarchy.Contains(true) && child.GetComponent<ParticleSystem>() != null)
            {
                var renderer = child.GetComponent<Renderer>();
                renderer.sortingLayerName = "Popup";
                renderer.sortingOrder = sortingOrder++;
            }
            return false;
        }
        
        // A Renderer on the node takes the order directly, and no Canvas is added.
        var temp_renderer = sorting_node.GetComponent<Renderer>();
        if (temp_renderer != null)
        {
            temp_renderer.sortingLayerName = "Popup";
            temp_renderer.sortingOrder = sortingOrder++;
            return true;
        }
        
        Canvas canvas = sorting_node.GetComponent<Canvas>();
        if(canvas == null)
        {
            canvas = sorting_node.gameObject.AddComponent<Canvas>();
            child = sorting_node.transform;
        }
        canvas.overrideSorting = true;
        if (sorting_node.name == "message_box")
        {
            canvas.sortingLayerName = "MessageBox";
        }
        else 
        {
            canvas.sortingLayerName = "Popup";
        }
        canvas.sortingOrder = sortingOrder++;
        if(sorting_node.needTouch)
        {
            // 顺道初始化需要点击的组件
            if(sorting_node.GetComponent<GraphicRaycaster>() == null)
                sorting_node.gameObject.AddComponent<GraphicRaycaster>();
        }
        return true;
    }
}
