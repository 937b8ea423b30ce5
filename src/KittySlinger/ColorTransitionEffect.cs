/*
 * Tints every sprite tagged _backgroundTag and steps to the next color in _colors each time the
 * score passes another _colorChangeIndicator points. Start collects the sprites once and applies
 * the first color. Each NewScoreReached event checks the score against the current color index,
 * and a coroutine advances the index and blends the old color into the new one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace KittySlinger
{
    public class ColorTransitionEffect : MonoBehaviour
    {
        [SerializeField]
        private string _backgroundTag;
        [SerializeField]
        private int _colorChangeIndicator;
        [SerializeField]
        private List<Color> _colors;

        private List<SpriteRenderer> _backgroundSprites;
        private int _currentColor;

        private void Start()
        {
            GameplayController.NewScoreReached.AddListener(OnNewScoreReached);
            _backgroundSprites = new List<SpriteRenderer>();

            var backgrounds = GameObject.FindGameObjectsWithTag(_backgroundTag);

            foreach (var bg in backgrounds)
            {
                _backgroundSprites.Add(bg.GetComponent<SpriteRenderer>());
            }

            _backgroundSprites.ForEach(x =>
            {
                x.color = _colors[_currentColor];
            });
        }

        private void OnNewScoreReached(int scoreValue)
        {
            // With _colorChangeIndicator 100, index 0 needs a score above 100, index 1 a score
            // above 200, and so on.
            var checkValue = scoreValue - _currentColor * _colorChangeIndicator;

            if (checkValue > _colorChangeIndicator)
            {
                StartCoroutine(StartTransition());
            }
        }

        private System.Collections.IEnumerator StartTransition()
        {
            var t = 0f;
            var prevColor = _colors[_currentColor % _colors.Count];
            // This runs before the coroutine's first yield, so the next score event already checks
            // the new threshold; the modulo wraps back to the first color after the last.
            _currentColor++;
            var newColor = _colors[_currentColor % _colors.Count];

            while (t <= 1)
            {
                MakeTransition(prevColor, newColor, t);
                // t grows in seconds, so the blend takes about one second whatever the frame rate.
                t += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
        }

        private void MakeTransition(Color prevColor, Color newColor, float t)
        {
            var lerpedColor = Color.Lerp(prevColor, newColor, t);

            _backgroundSprites.ForEach(x =>
            {
                x.color = lerpedColor;
            });
        }
    }
}
