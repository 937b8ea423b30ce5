/*
 * Briefly brightens a UI Image on each PerfectShoot event. Its white color's alpha fades from 0 up
 * to _finalAlphaValue over _highlightDuration seconds, then back down over about the same time.
 */
using UnityEngine;

namespace KittySlinger
{
    [RequireComponent(typeof(UnityEngine.UI.Image))]
    public class BackgroundEnlighter : MonoBehaviour
    {
        [SerializeField]
        private float _highlightDuration;
        [SerializeField]
        private float _finalAlphaValue;

        private UnityEngine.UI.Image _highlightImage;

        private void Start()
        {
            PlayerBehaviour.PerfectShoot.AddListener(EnlightBackground);
            _highlightImage = GetComponent<UnityEngine.UI.Image>();
            // Starts fully transparent, so the image stays invisible until the first perfect shot.
            _highlightImage.color = new Color(1, 1, 1, 0);
        }

        private void EnlightBackground()
        {
            StartCoroutine(FadeBackground());
        }

        private System.Collections.IEnumerator FadeBackground()
        {
            var t = 0f;

            while (t < _highlightDuration)
            {
                t += Time.deltaTime;
                var lerpValue = t / _highlightDuration;

                // Mathf.Lerp clamps its fraction, so a last frame where t overshoots the duration
                // still gives exactly _finalAlphaValue.
                var alpha = Mathf.Lerp(0, _finalAlphaValue, lerpValue);
                _highlightImage.color = new Color(1, 1, 1, alpha);

                yield return new WaitForEndOfFrame();
            }

            while (t > 0)
            {
                t -= Time.deltaTime;
                var lerpValue = t / _highlightDuration;

                var alpha = Mathf.Lerp(0, _finalAlphaValue, lerpValue);
                _highlightImage.color = new Color(1, 1, 1, alpha);

                yield return new WaitForEndOfFrame();
            }

            _highlightImage.color = new Color(1, 1, 1, 0);
        }
    }
}
