/*
 * Lays out dock buttons into position slots. Docks come from this object's children plus the
 * static Lua-added set, are sorted by Dock's own comparison, and each visible one takes the next
 * free slot of its position. AddDock, Awake and outside code set refresh, and LateUpdate runs
 * Layout at most once per frame while it is set. The live instance is kept in inst for static
 * access.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    // 停靠栏(大厅/游戏里四周的功能按钮): 把可见的 Dock 按位置分组, 按 order 排好后依次放进该位置的槽位
    public class DockManager : MonoBehaviour
    {
        public static DockManager inst;

        // Lua 通过 AddDock 加的按钮, 按名字保存, 换场景后仍在
        static Dictionary<string, Dock> luaDocks = new Dictionary<string, Dock>();

        // 各位置的槽位, 空时按子节点名找: leftEdge01, left01, ..., bottom02
        public RectTransform[] leftEdge;
        public RectTransform[] left;
        public RectTransform[] leftNext;
        public RectTransform[] rightEdge;
        public RectTransform[] right;
        public RectTransform[] rightNext;
        public RectTransform[] top;
        public RectTransform[] bottom;
        public RectTransform[] bottomBig;

        // Dock.Show / Hide 置位, 下一帧重新排列
        public bool refresh;

        /// <summary>
        /// Replacing a dock under an existing name hides the old one only when a manager exists.
        /// Without a manager the old entry is simply overwritten, and the next Awake lays out the
        /// new one.
        /// </summary>
        public static void AddDock(string bundleName, string prefabName, Dock.Position pos, int order, bool visible, string name)
        {
            Dock old;
            if (luaDocks.TryGetValue(name, out old) && inst != null)
            {
                old.Hide();
            }
            luaDocks[name] = new Dock(bundleName, prefabName, pos, order, visible);
            if (inst != null)
            {
                inst.refresh = true;
            }
        }

        void Awake()
        {
            inst = this;
            refresh = true;
        }

        void OnDestroy()
        {
            // Clears inst only if it still points here, so a newer manager that already registered
            // stays set.
            if (inst == this)
            {
                inst = null;
            }
        }

        void LateUpdate()
        {
            if (refresh)
            {
                refresh = false;
                Layout();
            }
        }

        void Layout()
        {
            // Passing true includes inactive children, so hidden docks under this object still
            // take part and can be shown.
            List<Dock> docks = new List<Dock>(gameObject.GetComponentsInChildren<Dock>(true));
            docks.AddRange(luaDocks.Values);
            // Sorting relies on Dock's own comparison, and the resulting order decides which dock
            // gets each position's first slot.
            docks.Sort();
            // Counts the slots already handed out per position, indexed by the position's integer
            // value.
            int[] used = new int[9];
            foreach (Dock dock in docks)
            {
                if (!dock.visible)
                {
                    continue;
                }
                int p = (int)dock.pos;
                RectTransform slot = GetSlot(dock.pos, used[p]);
                // When a position runs out of slots, the dock is skipped with a warning and not
                // shown; docks at other positions are still placed.
                if (slot == null)
                {
                    Debug.LogWarning("DockManager: no slot for " + dock.prefabName + " at " + dock.pos);
                    continue;
                }
                used[p]++;
                dock.Show(slot);
            }
        }

        RectTransform GetSlot(Dock.Position pos, int index)
        {
            RectTransform[] slots = GetSlots(pos);
            if (slots != null && slots.Length > 0)
            {
                // An assigned array is a hard limit: an index past its end yields null rather than
                // falling back to child names.
                return index < slots.Length ? slots[index] : null;
            }
            string name = pos.ToString();
            // Builds the child name from the enum name with a lower-case first letter and a
            // two-digit one-based index, so Right with index 1 looks up right02.
            name = char.ToLower(name[0]) + name.Substring(1) + (index + 1).ToString("00");
            return transform.Find(name) as RectTransform;
        }

        RectTransform[] GetSlots(Dock.Position pos)
        {
            switch (pos)
            {
                case Dock.Position.LeftEdge: return leftEdge;
                case Dock.Position.Left: return left;
                case Dock.Position.LeftNext: return leftNext;
                case Dock.Position.RightEdge: return rightEdge;
                case Dock.Position.Right: return right;
                case Dock.Position.RightNext: return rightNext;
                case Dock.Position.Top: return top;
                case Dock.Position.Bottom: return bottom;
                // Any position not listed above, BottomBig included, uses bottomBig.
                default: return bottomBig;
            }
        }
    }
}
