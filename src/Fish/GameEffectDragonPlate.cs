/*
 * Holds two small components. GameEffectDragonPlate only carries inspector-assigned references for
 * a plate display, including plates, texts, effects, needle and title objects, and its Start and
 * Update do nothing. GameEffectFish1401 is a boss effect that destroys its own object when a
 * "fish_die" event names its fishId. It listens only while enabled, so a disabled instance ignores
 * deaths.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Fish
{
    public class GameEffectDragonPlate : MonoBehaviour
    {
        public GameObject[] plates;
        public Text[] texts;
        public Text gainText;

        public GameObject[] arrowBlueEffect;
        public GameObject[] textBlueEffect;

        public GameObject goldEffect;

        [HideInInspector]
        public float charWidth = 28;

        public GameObject carrierFire;
        public GameObject plateLight;
        public GameObject needle;
        public GameObject stopEffect;


        public GameObject titleGo;
        public Text titleText;

        public GameObject img1;
        public GameObject img2;
        public GameObject root;



        private void Start()
        {
        }

        private void Update()
        {
        }
    }
}

namespace Fish
{
    public class GameEffectFish1401 : GameEffectBossBase
    {
        private void OnEnable()
        {
            // Subscribed in OnEnable and removed in OnDisable, so the handler never outlives the
            // enabled component.
            EventCenter.Listen("fish_die", OnEventFishDie);
        }

        private void OnDisable()
        {
            EventCenter.Ignore("fish_die", OnEventFishDie);
        }

        private void OnEventFishDie(params object[] arr)
        {
            // Index 0 of the event payload is the id of the fish that died.
            int fishId = (int)arr[0];
            if (fishId == this.fishId)
            {
                Destroy(gameObject);
            }
        }
    }
}
