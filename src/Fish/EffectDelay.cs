/*
 * Holds back an effect for delayTime seconds each time it is enabled. HideParticle deactivates the
 * children, disables the Animators and pauses the ParticleSystem, and a named Invoke of PlayAnim
 * undoes all three. A delayTime of 0.001 or less skips the hold-back entirely. Disabling cancels a
 * pending PlayAnim, so it does not fire while the object is off.
 */
using UnityEngine;

namespace Fish
{
    public class EffectDelay : MonoBehaviour 
    {
        public float delayTime = 0;
        Animator[] animators;
        ParticleSystem particle;
        private void OnEnable () {
            // The components are fetched again on every enable. GetComponents returns an empty
            // array when there are none, so the Animator loops then do nothing.
            animators = gameObject.GetComponents<Animator>();
            particle = gameObject.GetComponent<ParticleSystem>();
            if(delayTime > 0.001f)
            {
                HideParticle();
                Invoke("PlayAnim",delayTime);
            }
        }
        private void OnDisable () 
        {
            if(delayTime > 0.001f)
            {
                CancelInvoke("PlayAnim");
            }
        }

        private void HideParticle () {
            for(int i=0;i<transform.childCount;i++)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = false;
            }
            // This check covers objects with no ParticleSystem, where GetComponent gives null.
            if(particle)
            {
                particle.Pause ();
            }
        }
        private void PlayAnim () {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            for (int i = 0; i < animators.Length; i++)
            {
                animators[i].enabled = true;
            }
            if(particle)
            {
                particle.Play ();
            }
        }
    }

}
