/*
 * Queues level-up popups so only one shows at a time. Each lvup_old event adds a LevelUpData entry
 * to the end of _list. When the closing popup raises hide_level_up, the head entry is removed and
 * the next one, if any, is shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fish
{
    public class LevelUpView : MonoBehaviour
    {
        void OnEnable()
        {
            EventCenter.Listen("lvup_old", OnEventLevelUp);
            EventCenter.Listen("hide_level_up", OnEventHideLevelUp);
        }

        void OnDisable()
        {
            EventCenter.Ignore("lvup_old", OnEventLevelUp);
            EventCenter.Ignore("hide_level_up", OnEventHideLevelUp);
        }

        public List<LevelUpData> _list = new List<LevelUpData>();
        
        public class LevelUpData
        {
            public int level;
            public int chip;
            public int dmd;
            public Dictionary<int, int> items;
        }

        private void OnEventLevelUp(params object[] arr)
        {
            // arr must hold the level, chip and diamond as ints and then the item dictionary, in
            // that order; the casts throw otherwise.
            var info = new LevelUpData
            {
                level = (int) arr[0],
                chip = (int) arr[1], 
                dmd = (int) arr[2],
                items = (Dictionary<int, int>)arr[3]
            };
            
            _list.Add(info);
            
            // A count of one means no popup was showing, so this entry opens now; later entries
            // wait in the list.
            if (_list.Count == 1)
            {
                var levelUp = _list[0];
                var obj_LevelUp = Asset.LoadPrefab<LevelUp>(transform, "ui_game", "level_up");
                obj_LevelUp.Init(levelUp.level, levelUp.chip, levelUp.dmd, levelUp.items);
            }
        }
        
        private void OnEventHideLevelUp(params object[] arr)
        {
            if (_list.Count > 0)
            {
                // The head is the popup just closed; removing it exposes the next waiting entry.
                _list.RemoveAt(0);
            }
            if (_list.Count > 0)
            {
                var levelUp = _list[0];
                var obj_LevelUp = Asset.LoadPrefab<LevelUp>(transform, "ui_game", "level_up");
                obj_LevelUp.Init(levelUp.level, levelUp.chip, levelUp.dmd, levelUp.items);
            }
        }
    }
}
