/*
 * Tracks pending settle box ids in a static set shared by all instances and claims them from the
 * server. AddSettleBox records positive ids. GetAllSettleBox requests every pending id and clears
 * the set. GetSettleBox claims one id only while it is still pending, first raising a property
 * event when evtId is positive. A component made by Create claims its box when destroyed, so each
 * added id is requested once, whichever path runs first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fish
{
    public class GameEffectSettleBox : MonoBehaviour
    {

        /// <summary>
        /// Static, so it outlives any single component; only positive ids are stored.
        /// </summary>
        static HashSet<int> boxIdSet = new HashSet<int>();
        public int evtId;
        public int boxId;
        public static GameEffectSettleBox Create(GameObject obj, int boxId, int evtId)
        {
            GameEffectSettleBox effect = obj.AddComponent<GameEffectSettleBox>();
            effect.boxId = boxId;
            effect.evtId = evtId;
            return effect;
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        public static void AddSettleBox(int boxId)
        {
            if (boxId > 0)
            {
                boxIdSet.Add(boxId);
            }
        }

        public static void GetAllSettleBox()
        {
            foreach (var boxId in boxIdSet)
            {
                NetSender.GetSettleBox(boxId);
            }
            boxIdSet.Clear();
        }

        public static void GetSettleBox(int boxId,int evtId) {
            Debug.LogWarningFormat("xoxo GetSettleBox boxId={0} evtId={1}" ,boxId,evtId);
            // The Contains check makes repeat calls no-ops. For example, OnDestroy after
            // GetAllSettleBox finds the id gone and does nothing.
            if (boxId > 0 && boxIdSet.Contains(boxId))
            {
                if (evtId > 0) { 
                    EventCenter.Trigger(PropertyEvents.event_add_property, evtId);
                }
                boxIdSet.Remove(boxId);
                NetSender.GetSettleBox(boxId);
            }
        }

        private void OnDestroy()
        {
            GetSettleBox(boxId,evtId);
        }
    }
}
