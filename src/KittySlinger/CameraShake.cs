/*
 * Shakes this object's position for a short time after a jetpack is collected. Each frame while
 * active, it offsets the position stored at activation by a random point within a sphere of radius
 * _shakeAmount, and it restores that position when the countdown ends.
 */
using UnityEngine;

namespace KittySlinger
{
    public class CameraShake : MonoBehaviour
    {
        [SerializeField]
        private float _shakeAmount = 0.7f;
        [SerializeField]
        private float _decreaseFactor = 1f;
        [SerializeField]
        private float _duration = 1f;

        private bool _active;
        private bool _pause;
        private Vector3 _originalPos;
        private float _currentDuration;

        private void Start()
        {
            GameplayController.JetpackCollected.AddListener(ActivateEffect);
            GameplayController.GamePause.AddListener(OnPause);
        }

        private void ActivateEffect()
        {
            _active = true;
            _originalPos = transform.position;
            // The countdown falls by _decreaseFactor per second, so _duration 1 with factor 2
            // shakes for half a second.
            _currentDuration = _duration;
        }

        private void Update()
        {
            if (!_active || _pause)
            {
                return;
            }

            if (_currentDuration > 0f)
            {
                // insideUnitSphere also has a Z component, so the depth jitters too.
                transform.position = _originalPos + Random.insideUnitSphere * _shakeAmount;
                _currentDuration -= Time.deltaTime * _decreaseFactor;
            }
            else
            {
                _active = false;
                _currentDuration = 0f;
                transform.position = _originalPos;
            }
        }

        private void OnPause(bool pause)
        {
            _pause = !pause;
        }
    }
}
