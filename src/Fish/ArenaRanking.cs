/*
 * Arena ranking window whose own Unity hooks are empty, so it adds nothing beyond WindowBase.
 */
using UnityEngine;

namespace Fish
{
    public class ArenaRanking:WindowBase
    {
        void Start()
        {
            
        }

        void OnEnable()
        {
        }
        void OnDisable()
        {
        }
    }
}
