using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace H.Games.Template.Tutorial
{
    /// <summary>
    /// The hand needs an Animation component; if none is found it disables itself on wake.
    /// </summary>
    [RequireComponent(typeof(Animation))]
    public class TutorialBehaviour : MonoBehaviour
    {
        [SerializeField] private List<MaskableGraphic> tutorialComponents;
        [SerializeField] private float fadeTime = .5f;
        
        private bool isActive;
        private Animation anim;

        private Sequence fadeSequence;

        private void Awake()
        {
            anim = GetComponent<Animation>();
            if (anim == null)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each enable restores full alpha and then fades in from transparent.
        /// </summary>
        private void OnEnable()
        {
            SetHandActive(true);
        }

        /// <summary>
        /// Sets alpha to fully opaque, whatever the starting alpha.
        /// </summary>
        private void ResetGraphicAlpha()
        {
            foreach (var graphic in tutorialComponents)
            {
                graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, 1);
            }
        }

        /// <summary>
        /// Fading out deactivates the object only when the fade completes; fading in activates it
        /// before the fade starts.
        /// </summary>
        public void SetHandActive(bool active)
        {
            isActive = active;
            if (active)
            {
                gameObject.SetActive(true);
                FadeIn();
            }
            else
            {
                FadeOut();
            }
        }

        public bool IsActive()
        {
            return isActive;
        }

        private void FadeIn()
        {
            Fade(true, Play);
        }

        private void FadeOut()
        {
            Fade(false, Deactivate);
        }

        /// <summary>
        /// Completes and kills any fade in progress, so a new fade never overlaps an old one; a
        /// fade-in then starts from full alpha, even after a cut-short fade-out.
        /// SetUpdate(true) runs it on unscaled time, so it still works while timeScale is zero.
        /// </summary>
        private void Fade(bool fadeIn, TweenCallback onComplete = null)
        {
            fadeSequence.Kill(true);
            if (fadeIn) ResetGraphicAlpha();
            fadeSequence = DOTween.Sequence();
            fadeSequence.SetUpdate(true);
            foreach (var graphic in tutorialComponents)
            {
                if (fadeIn)
	                fadeSequence.Join(graphic.DOFade(0, fadeTime).From());
                else
	                fadeSequence.Join(graphic.DOFade(0, fadeTime));
            }
            
            fadeSequence.OnComplete(onComplete);
            fadeSequence.Play();
        }

        /// <summary>
        /// A fade-out completed by a later fade-in leaves the hand shown.
        /// </summary>
        private void Deactivate()
        {
            if (!isActive) gameObject.SetActive(false);
        }

        private void Play()
        {
            StartCoroutine(PlayAnimationUnscaled());
        }

        /// <summary>
        /// Drives the clip by unscaled time so it still plays when the game is paused. It stops as
        /// soon as the hand is deactivated.
        /// </summary>
        private IEnumerator PlayAnimationUnscaled()
        {
            anim.Play();

            var currentTime = 0.0f;
            var clipLength = anim.clip.length;
            var animationState = anim[anim.clip.name];
            while (anim.isPlaying && isActive)
            { 
                // Clamped to the clip length, so the normalized time never passes 1.
                currentTime = Mathf.Min(clipLength, currentTime + Time.unscaledDeltaTime);
                var step = currentTime / clipLength;
                animationState.normalizedTime = step;
                
                // A looping clip restarts from zero; other wrap modes stay at the end until the
                // Animation stops playing.
                if (currentTime >= clipLength && animationState.wrapMode == WrapMode.Loop)
                {
                    currentTime = 0;
                }
				
                yield return new WaitForEndOfFrame();
            }
            anim.Stop();
        }
    }
}
