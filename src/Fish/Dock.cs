/*
 * A base class for buttons docked on lobby or game screens. Each dock names the asset bundle and
 * prefab to load, a screen slot and a sort order. The parameterless Show and Hide only change the
 * visible flag and set DockManager.inst.refresh. Show(Transform) creates the prefab, or
 * re-activates and re-parents an existing instance. Hide destroys the instance, so the next
 * Show(Transform) loads the prefab again, which lets subclasses swap prefabName between shows.
 */
using System;
using UnityEngine;

namespace Fish
{
    public class Dock : MonoBehaviour, IComparable
    {
        public enum Position
        {
            LeftEdge,
            Left,
            LeftNext,
            RightEdge,
            Right,
            RightNext,
            Top,
            Bottom,
            BottomBig
        }

        public string bundleName;
        public string prefabName;
        public Dock.Position pos;
        public int order;
        public bool visible;
        protected GameObject go;

        public Dock(string bundleName, string prefabName, Dock.Position pos, int order, bool visible)
        {
            this.bundleName = bundleName;
            this.prefabName = prefabName;
            this.pos = pos;
            this.order = order;
            this.visible = visible;
        }

        /// <summary>
        /// Sorts by ascending order: 1 against 8 gives -7, so the dock with order 1 comes first.
        /// Passing anything that is not a Dock throws on the cast.
        /// </summary>
        public int CompareTo(object obj)
        {
            Dock dock = (Dock)obj;
            return this.order - dock.order;
        }

        public virtual void Show(Transform parent)
        {
            if (this.go == null)
            {
                // The first call loads the prefab under parent. Later calls reuse the instance
                // until Hide destroys it.
                this.go = Asset.LoadPrefab(parent, this.bundleName, this.prefabName);
            }
            else
            {
                this.go.SetActive(true);
                Utils.SetParent(this.go.transform, parent);
            }
        }

        public void Show()
        {
            this.visible = true;
            DockManager.inst.refresh = true;
        }

        public void Hide()
        {
            this.visible = false;
            if (this.go)
            {
                UnityEngine.Object.Destroy(this.go);
                this.go = null;
            }
            DockManager.inst.refresh = true;
        }
    }
}
