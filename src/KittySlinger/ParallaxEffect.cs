/*
 * Builds an endlessly scrolling background from three copies of a theme sprite, parented to this
 * object and stacked vertically one spacing apart. Each physics step they move opposite to the
 * camera's motion, scaled by _parallaxSpeed. Any copy that has drifted more than one spacing above
 * or below is moved two spacings the other way, so the three keep covering the view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace KittySlinger
{
    [RequireComponent(typeof(Camera))]
    public class ParallaxEffect : MonoBehaviour
    {
        [SerializeField]
        private GameObject _backgroundTheme;
        [SerializeField]
        private float _parallaxSpeed;

        private const float Extension = 1.2f;

        private List<GameObject> _backgrounds;
        private float _worldWidth;
        private float _worldHeight;
        private Vector3 _lastCameraPosition;

        private void Awake()
        {
            var spriteRenderer = _backgroundTheme.GetComponent<SpriteRenderer>();
            var spriteSize = spriteRenderer.sprite.bounds.size;
            _worldHeight = Camera.main.orthographicSize * 2;
            _lastCameraPosition = transform.position;

            // Each copy is scaled to a bit more than 1.2 screen heights, but the copies sit
            // exactly 1.2 apart, so neighbours overlap slightly. E.g. orthographicSize 5 and a
            // sprite 2 units tall give scale 6.005, a copy 12.01 units tall on a 12-unit spacing.
            var scale = _worldHeight / spriteSize.y * 1.2010001f;
            var backgroundScale = new Vector3(scale, scale, 1);

            _backgrounds = new List<GameObject>
            {
                Instantiate(_backgroundTheme, Vector3.zero, Quaternion.identity, transform),
                Instantiate(_backgroundTheme, Vector3.zero, Quaternion.identity, transform),
                Instantiate(_backgroundTheme, Vector3.zero, Quaternion.identity, transform)
            };

            _backgrounds.ForEach(x =>
            {
                x.transform.localScale = backgroundScale;
            });

            _backgrounds[1]
                .transform.Translate(new Vector3(
                    0,
                    _worldHeight * Extension,
                    0));

            _backgrounds[2]
                .transform.Translate(new Vector3(
                    0,
                    -_worldHeight * Extension,
                    0));
        }

        private void FixedUpdate()
        {
            // Camera movement since the last step; on the first step this is measured from where
            // the camera woke.
            var parallaxVector = _lastCameraPosition - transform.position;

            foreach (var background in _backgrounds)
            {
                var bgPosition = background.transform.localPosition;

                if (bgPosition.y < -_worldHeight * Extension)
                {
                    // The wrap tests the position from before this step's move; with a 12-unit
                    // spacing, a copy at -12.5 jumps to 11.5.
                    background.transform.Translate(0, 2 * _worldHeight * Extension, 0);
                }

                if (bgPosition.y > _worldHeight * Extension)
                {
                    background.transform.Translate(0, -2 * _worldHeight * Extension, 0);
                }

                bgPosition = background.transform.localPosition;
                // A world-space delta is added to a local position. E.g. when the camera rises by
                // 1 with _parallaxSpeed 0.5, each copy moves 0.5 down in local space.
                bgPosition += parallaxVector * _parallaxSpeed;
                background.transform.localPosition = bgPosition;
            }

            _lastCameraPosition = transform.position;
        }
    }
}
