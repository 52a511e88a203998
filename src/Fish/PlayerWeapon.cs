/*
 * Base for cannon views. Subclasses override Fire, Idle and the rare gun effect hooks, whose
 * defaults here do nothing, and every Fire shown returns 0. PlayFireMusic is a helper that
 * subclasses call to play the cannon's configured sound, and it plays only for the local player.
 */
using UnityEngine;

namespace Fish
{
    /// <summary>
    /// 炮基类
    /// </summary>
    public class PlayerWeapon : MonoBehaviour
    {
        public PlayerInfo playerInfo;

        public virtual void Idle()
        {
        }

        public virtual float Fire()
        {
            return 0f;
        }

        protected void PlayFireMusic()
        {
            // Shots from other players are silent.
            if (playerInfo.userId == Me.userId)
            {
                string name;
                // Unity's integer Random.Range excludes the upper bound, so i is 1 to 6.
                int i = Random.Range(1, 7);

                if (Game.play.isSkillFury)
                {
                    name = Config.GetCannon(playerInfo.cannonId).fury_audio;
                }
                else
                {
                    name = Config.GetCannon(playerInfo.cannonId).fire_audio;

                    // Only the plain name "fire" gets a numbered suffix, such as "fire4". Fury
                    // audio and other names play exactly as configured.
                    if (string.Equals("fire", name))
                    {
                        name = name + i;
                    }
                }
                Audio.PlayEffect(name);
            }
        }

        public virtual void PlayRareGunEffect()
        {
        }

        public virtual void StopRareGunEffect()
        {
        }
    }
}
