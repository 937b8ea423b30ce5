/*
 * Flashes two side glow images when a shot attempt fails. Both start with zero height. On each
 * failure a DOTween sequence per image scales its Y up to _finalForm over _appearTime, then back
 * to 0 over _disappearTime, and the two sequences run side by side.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace KittySlinger
{
    public class NoAmmoGlowPresenter : MonoBehaviour
    {
        [SerializeField]
        private Image _leftGlow;
        [SerializeField]
        private Image _rightGlow;
        [SerializeField]
        private float _finalForm = 5f;
        [SerializeField]
        private float _appearTime;
        [SerializeField]
        private float _disappearTime;

        private void Start()
        {
            PlayerBehaviour.ShootAttapemtFailed.AddListener(OnShootAttemptFailed);

            // X is already at full size, so only the Y tween makes each glow appear.
            _leftGlow.transform.localScale = new Vector3(_finalForm, 0, 1);
            _rightGlow.transform.localScale = new Vector3(_finalForm, 0, 1);
        }

        private void OnShootAttemptFailed()
        {
            var glowSequenceLeft = DOTween.Sequence();
            glowSequenceLeft.Append(_leftGlow.transform.DOScaleY(_finalForm, _appearTime));
            glowSequenceLeft.Append(_leftGlow.transform.DOScaleY(0, _disappearTime));

            var glowSequenceRight = DOTween.Sequence();
            glowSequenceRight.Append(_rightGlow.transform.DOScaleY(_finalForm, _appearTime));
            glowSequenceRight.Append(_rightGlow.transform.DOScaleY(0, _disappearTime));
        }
    }
}
