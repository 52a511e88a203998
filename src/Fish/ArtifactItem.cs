/*
 * One artifact button that finds its owning Artifact by walking up its parents, takes its index in
 * that Artifact's items array, and draws the ArtifactData entry at that index. Choosing it
 * highlights this button, clears its siblings and calls SelectItem. Each artifact_update event
 * redraws it from ArtifactData.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    // 神器界面左侧的神器按钮
    public class ArtifactItem : MonoBehaviour
    {
        public Image icon;
        public Text level;
        public GameObject selected;
        public GameObject redDot;
        private Artifact artifact;
        /// <summary>
        /// -1 until FindIndex places this item; it stays -1 if no parent Artifact exists or this
        /// item is not in its items.
        /// </summary>
        private int index = -1;

        void OnEnable()
        {
            EventCenter.Listen("artifact_update", OnEvtArtifactUpdate);
        }

        void OnDisable()
        {
            EventCenter.Ignore("artifact_update", OnEvtArtifactUpdate);
        }

        public void Init(MsgGetArtifactInfo.Item itemInfo)
        {
            FindIndex();
            // Only the button at index 0 starts highlighted.
            selected.SetActive(index == 0);
            SetData(itemInfo);
        }

        public void OnBtnSelect()
        {
            FindIndex();
            // A click with no owner or an index outside ArtifactData.items does nothing.
            if (artifact == null || index < 0 || index >= ArtifactData.items.Count)
            {
                return;
            }
            foreach (var item in artifact.items)
            {
                item.selected.SetActive(item == this);
            }
            artifact.SelectItem(index);
        }

        void FindIndex()
        {
            // The search runs until an Artifact is found; after that the cached index is reused
            // without searching again.
            if (artifact == null)
            {
                for (var t = transform.parent; t != null && artifact == null; t = t.parent)
                {
                    artifact = t.GetComponent<Artifact>();
                }
                index = artifact == null ? -1 : Array.IndexOf(artifact.items, this);
            }
        }

        void OnEvtArtifactUpdate(object[] arr)
        {
            FindIndex();
            if (index >= 0 && index < ArtifactData.items.Count)
            {
                SetData(ArtifactData.items[index]);
            }
        }

        void SetData(MsgGetArtifactInfo.Item itemInfo)
        {
            icon.sprite = Asset.LoadSprite("atlas_icon", itemInfo.itemIcon);
            if (itemInfo.state == 0)
            {
                Utils.SetGray(icon);
            }
            else
            {
                Utils.SetNormal(icon);
            }
            // Level 0 or below shows no text; level 3 shows "Lv3".
            level.text = itemInfo.level > 0 ? "Lv" + itemInfo.level : "";
            // The red dot needs state 1 or 2 and enough items, e.g. 5 of 5 needed.
            redDot.SetActive((itemInfo.state == 1 || itemInfo.state == 2) && itemInfo.currCount >= itemInfo.needCount);
        }
    }
}
