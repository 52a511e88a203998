/*
 * Per-session flags for active skills, the last fire point and the freeze start time.
 */
using UnityEngine;

namespace Fish
{
    public class Play
	{
		public Vector2 lastFirePtUI = Vector2.zero;

		public bool isSkillFrozen;
		public bool isSkillAuto;
		public bool isSkillLock;
		public bool isSkillFury;
		public bool isSkillLaser;
		public bool isSkillDrill;

		public double frozenBgnTime = 0;

		public Play(MsgTableInfo tableInfo)
		{
			// Taken from the table's frozenTime. The parameterless constructor, which
			// InitSingleMode uses, starts it at 0.
			frozenBgnTime = tableInfo.frozenTime;
		}

        public Play()
        {
            frozenBgnTime = 0;
        }
    }
}
