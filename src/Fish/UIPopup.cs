/*
 * Stacks popup prefabs under one root, ordered by each popup's UIPopupProperty.order. Load builds
 * a node name from bundle and prefab, can refuse a second copy of the same name, loads the prefab
 * under the root and passes it to Add, which inserts a NodeInfo into the sorted nodes list, moves
 * the object to the same sibling index and restacks z positions. nodes mirrors the root's
 * children: UIPopupProperty.OnDestroy removes entries through OnNodeDestroy, and Clear destroys
 * every child. inst is set in Awake, so every static call needs this component awake in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class UIPopup : MonoBehaviour
    {
        private static UIPopup inst;

        static List<NodeInfo> nodes = new List<NodeInfo>();

        private struct NodeInfo
        {
            public string nodeName;
            public float order;
            public float depth;
        }

        public static int Count { get { return inst.transform.childCount; } }

        public static GameObject Load(string bundleName, string prefabName, bool checkReduplicate = false)
        {
            var nodeName = string.Format("{0}_{1}", bundleName, prefabName);
            // The name check runs only when checkReduplicate is true; otherwise the same prefab
            // can be opened any number of times.
            if (CheckReduplicate(nodeName, checkReduplicate))
                return null;
            var pop = Asset.LoadPrefab<UIPopupProperty>(inst.transform, bundleName, prefabName);
            if (pop == null)
                return null;
            Add(nodeName, pop);
            return pop.gameObject;
        }

        public static T Load<T>(string bundleName, string prefabName, bool checkReduplicate = false) where T : Component
        {
            var go = Load(bundleName, prefabName, checkReduplicate);
            if (go == null)
                return null;
            return go.GetComponent<T>();
        }

        public static void OnNodeDestroy(string nodeName)
        {
            // When duplicates are allowed, several entries share a name; only the first one found
            // is removed.
            for (int i = 0, imax = nodes.Count; i < imax; i++)
            {
                if (nodes[i].nodeName == nodeName)
                {
                    nodes.RemoveAt(i);
                    return;
                }
            }
        }

        public static void Clear()
        {
            for (int i = inst.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(inst.transform.GetChild(i).gameObject);
            }
            nodes.Clear();
        }

        static bool CheckReduplicate(string nodeName, bool checkReduplicate)
        {
            if (!checkReduplicate)
                return false;
            for (int i = 0, imax = nodes.Count; i < imax; i++)
            {
                if (nodes[i].nodeName == nodeName)
                    return true;
            }
            return false;
        }

        static void Add(string nodeName, UIPopupProperty pop)
        {
            pop.nodeName = nodeName;
            var index = 0;
            // Finds the first entry with a strictly higher order, so a popup with an equal order
            // goes after existing ones; e.g. orders 0, 1, 1, 3 and a new 1 insert at index 3.
            for (int imax = nodes.Count; index < imax; index++)
            {
                if (nodes[index].order > pop.order)
                    break;
            }

            nodes.Insert(index, new NodeInfo { nodeName = nodeName, order = pop.order, depth = pop.depth });
            pop.transform.SetSiblingIndex(index);
            // Restacks z: the first child sits at 0 and each next one lower by the previous
            // child's depth; depths 1, 2, 1 give z 0, -1, -3.
            var z = 0f;
            for (int i = 0, imax = inst.transform.childCount; i < imax; i++)
            {
                var child = inst.transform.GetChild(i);
                var pos = child.localPosition;
                pos.z = z;
                child.localPosition = pos;
                z -= child.GetComponent<UIPopupProperty>().depth;
            }
        }

        void Awake()
        {
            inst = this;
        }

        void OnDestroy()
        {
            inst = null;
            nodes.Clear();
        }
    }
}
