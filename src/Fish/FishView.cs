/*
 * Drives the on-screen look of one fish: it stores the ids given to Init, flashes or tints
 * renderers on a bullet hit, pauses and resumes the bone and shadow animators, plays pop-in and
 * fade actions, and reacts to a death reason. Freeze and Unfreeze share animatorSpeed: Freeze
 * records the running speed before zeroing it, and Unfreeze puts it back. Die either stops or
 * enables the animators and plays a catch sound, or blends the fish to zero over two seconds.
 * Subclasses override Die and OnBulletHit for particular fish. AlphaDisappare is a coroutine that
 * tweens each material's _Alpha to zero and then restores the material.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace Fish
{
    public class FishView : MonoBehaviour
    {
        /// <summary>
        /// Compared against fixed thresholds in Die and DieAudioEffect to pick behaviour, and
        /// appended to "catch_" to form the sound name.
        /// </summary>
        public int fishResId;

        public int fishId;

        public Animator animatorDie;

        // Bone  或者  Model
        public Animator animatorBone;

        /// <summary>
        /// Optional: each access below tests it with Unity's object truthiness first, so it may be
        /// left unassigned.
        /// </summary>
        public Animator animatorShadow;

        /// <summary>
        /// The part that the subclasses' OnBulletHit flashes.
        /// </summary>
        public GameObject bone;

        /// <summary>
        /// Read by OnBulletHit and AlphaDisappare; both skip null entries.
        /// </summary>
        public Renderer[] renderers;

        /// <summary>
        /// Last nonzero bone speed saved by Freeze and reapplied by Unfreeze. It starts at 1, so
        /// Unfreeze without an earlier Freeze sets speed 1.
        /// </summary>
        float animatorSpeed = 1f;

        public FishGoldExplodeNode[] nodes;

        GameObject lockImage;

        GameObject matchMark;

        /// <summary>
        /// Only frozenTime changes behaviour here: for example, 0.5 freezes the fish at once, and 0
        /// leaves it animating.
        /// </summary>
        public virtual void Init(int fishResId, int fishId, double enterTime, double frozenTime, int pathId)
        {
            this.fishResId = fishResId;
            this.fishId = fishId;

            if (frozenTime > 0)
            {
                Freeze();
            }
        }

        /// <summary>
        /// Sprite renderers react only when their GameObject is named "Bone". They tint over 0.2 s
        /// to (1, 0.45, 0.45), a reddish colour, then back to white over another 0.2 s. Every other
        /// renderer type gets a Flash action instead.
        /// </summary>
        public virtual void OnBulletHit()
        {
            if (renderers == null)
                return;
            for (int i = 0; i < renderers.Length; i++)
            {
                Renderer renderer = renderers[i];
                if (renderer == null)
                    continue;
                // This is an exact type comparison, so a subclass of SpriteRenderer would take the
                // Flash path.
                if (renderer.GetType() == typeof(SpriteRenderer))
                {
                    if (renderer.gameObject.name != "Bone") continue;
                    GameObjectExtension.RunAction(renderer.gameObject,
                        GAction.Sequence(
                            GAction.TintTo(0.2f, UnityEngine.Color.white.r, 0.45f, 0.45f),
                            GAction.TintTo(0.2f, UnityEngine.Color.white.r, UnityEngine.Color.white.g, UnityEngine.Color.white.b)
                        )
                    );
                }
                else
                {
                    GameObjectExtension.RunAction(renderer.gameObject,
                            GAction.Flash()
                         );
                }
            }
        }

        /// <summary>
        /// The speed is saved only when it is nonzero. A second Freeze therefore does not overwrite
        /// the saved speed with 0, and Unfreeze still restores the real value.
        /// </summary>
        public virtual void Freeze()
        {
            if (animatorBone.speed != 0)
            {
                animatorSpeed = animatorBone.speed;
            }

            animatorBone.speed = 0;

            if (animatorShadow)
                animatorShadow.speed = 0;
        }

        /// <summary>
        /// The shadow gets the bone's saved speed, not a speed of its own.
        /// </summary>
        public virtual void Unfreeze()
        {
            animatorBone.speed = animatorSpeed;

            if (animatorShadow)
                animatorShadow.speed = animatorSpeed;
        }

        /// <summary>
        /// Starts at zero scale, grows to 1.1 over 0.2 s, then settles to 1 over 0.1 s, giving a
        /// small overshoot pop.
        /// </summary>
        public void SummonAppare()
        {
            transform.localScale = Vector3.zero;
            GameObjectExtension.RunAction(gameObject,
              GAction.Sequence(
                  GAction.ScaleTo(0.2f, 1.1f, 1.1f, 1.1f),
                  GAction.ScaleTo(0.1f, 1, 1, 1)
              )
          );
        }

        public void RunAway()
        {
            GameObjectExtension.RunAction(gameObject,
                 GAction.BlendTo(2f, 0)
                );
        }

        /// <summary>
        /// In this class, reasons other than HitCrit and HitKill do nothing.
        /// </summary>
        public virtual void Die(int reason, int seatId = 0, List<MsgCommonItem> items = null)
        {
            switch (reason)
            {
                case (int)DieReason.HitCrit:
                    {
                        // Resource ids above 1500 are stopped at speed 0 without saving to
                        // animatorSpeed. For example, 1501 stops, while 1500 takes the else branch
                        // and re-enables the animators.
                        if (this.fishResId > 1500)
                        {
                            this.animatorBone.speed = 0;
                            if (this.animatorShadow)
                            {
                                this.animatorShadow.speed = 0;
                            }
                        }
                        else
                        {
                            this.animatorBone.enabled = true;
                            if (this.animatorShadow)
                            {
                                this.animatorShadow.enabled = true;
                            }
                        }

                        DieAudioEffect(seatId);
                        break;
                    }
                case (int)DieReason.HitKill:
                    {
                        GameObjectExtension.RunAction(gameObject,
                             GAction.BlendTo(2f, 0)
                            );
                        break;
                    }

            }
        }
        /// <summary>
        /// Below 1200 the sound plays only when the death belongs to the local seat; from 1200 up
        /// it plays for every seat. For example, 1104 from another seat is silent, while 1300 is
        /// heard by all.
        /// </summary>
        protected void DieAudioEffect(int seatId)
        {
            int index = UnityEngine.Random.Range(0, 9);
            if (fishResId < 1105)
            {
                if (seatId != Game.seatId) return;
                Audio.PlayEffect("catch_" + fishResId);
            }
            else if (fishResId < 1200)
            {
                if (seatId != Game.seatId) return;
                Audio.PlayEffect("catch_" + fishResId);
            }
            else
            {
                Audio.PlayEffect("catch_" + fishResId);
            }
        }

        /// <summary>
        /// 渐变消失
        /// </summary>
        System.Collections.IEnumerator AlphaDisappare(float disappareDuringTime)
        {
            // Maps each material to its alpha before the fade, so the restore pass can return
            // 3DShadow materials to their original value. Materials without _Alpha only log a
            // warning; they are neither faded nor restored.
            Dictionary<Material, float> materials = new Dictionary<Material, float>();
            foreach (var item in this.renderers)
            {
                if (item != null)
                {
                    Material[] mats = item.materials;
                    for (int i = 0; i < mats.Length; i++)
                    {
                        float alpha = 1;
                        if (mats[i].HasProperty("_Alpha") == false)
                        {
                            Debug.LogWarning("!mats[i].HasProperty_Alpha:" + mats[i].name + "   ResId:" + fishResId);
                            continue;
                        }
                        alpha = mats[i].GetFloat("_Alpha");
                        // The indexer is used instead of Add, so a repeated material overwrites
                        // its entry instead of throwing.
                        materials[mats[i]] = alpha;
                    }
                }
            }
            foreach (var item in materials)
            {
                Material mat = item.Key;
                // CustomStandardV2 is first switched to alpha blending with no depth write and
                // queue 3000, so the _Alpha tween becomes visible. The other three shaders only
                // tween; any shader not listed is left untouched.
                if (mat.shader.name == "CustomStandardV2")
                {
                    mat.SetOverrideTag("RenderType", "Transparent");
                    mat.SetFloat("_Mode", 3);
                    mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.SrcAlpha);
                    mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
                    mat.SetInt("_ZWrite", 0);
                    mat.DisableKeyword("_ALPHATEST_ON");
                    mat.DisableKeyword("_ALPHABLEND_ON");
                    mat.EnableKeyword("_ALPHAPREMULTIPLY_ON");
                    mat.renderQueue = 3000;

                    // The DOTween float tween runs from the current _Alpha to 0 over the given
                    // duration.
                    mat.DOFloat(0, "_Alpha", disappareDuringTime);
                }
                else if (mat.shader.name == "Custom/liuguang")
                {
                    mat.DOFloat(0, "_Alpha", disappareDuringTime);
                }
                else if (mat.shader.name == "3DShadow")
                {
                    mat.DOFloat(0, "_Alpha", disappareDuringTime);
                }
                else if (mat.shader.name == "Fish2DShader")
                {
                    mat.DOFloat(0, "_Alpha", disappareDuringTime);
                }
            }

            // After the fade, the animators get fixed speeds (1 for the bone and 1.5 for the
            // shadow), not animatorSpeed.
            yield return new WaitForSeconds(disappareDuringTime);
            animatorBone.speed = 1;
            if (animatorShadow)
                animatorShadow.speed = 1.5f;
            foreach (var item in materials)
            {
                Material mat = item.Key;
                if (mat.shader.name == "CustomStandardV2")
                {
                    mat.SetOverrideTag("RenderType", "Opaque");
                    mat.SetFloat("_Mode", 0);
                    mat.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
                    mat.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
                    mat.SetInt("_ZWrite", 1);
                    mat.DisableKeyword("_ALPHATEST_ON");
                    mat.DisableKeyword("_ALPHABLEND_ON");
                    mat.DisableKeyword("_ALPHAPREMULTIPLY_ON");
                    // In Unity, -1 makes the material use its shader's own render queue again.
                    mat.renderQueue = -1;

                    mat.SetFloat("_Alpha", 1f);
                }
                else if (mat.shader.name == "Custom/liuguang")
                {
                    mat.SetFloat("_Alpha", 1f);
                }
                else if (mat.shader.name == "3DShadow")
                {
                    // Only 3DShadow gets its recorded alpha back; the others are reset to 1.
                    mat.SetFloat("_Alpha", item.Value);
                }
                else if (mat.shader.name == "Fish2DShader")
                {
                    mat.SetFloat("_Alpha", 1f);
                }

            }
        }
    }
}
