/*
 * On each PlayerShoot event, plays a squash-and-stretch sequence: widen x to _wideValue, scale to
 * _endShootScale, then return to one, each step after the previous.
 */
using DG.Tweening;
using CalsaLio.API;
using UnityEngine;

namespace KittySlinger
{
    public class PlayerShootAnimation : MonoBehaviour
    {
        [Header("Jump properties")]
        [SerializeField] private float _wideValue;
        [SerializeField] private float _widerTime;
        [SerializeField] private Vector3 _endShootScale;
        [SerializeField] private float _endShootTime;
        [SerializeField] private float _backToFormTime;
        
        private readonly Vector3 _baseScale = Vector3.one;
        

        private void Start() { PlayerBehaviour.PlayerShoot.AddListener(OnPlayerShoot); }

        private void OnPlayerShoot()
        {
            var sequence = DOTween.Sequence();
            sequence.Append(transform.DOScaleX(_wideValue, _widerTime));
            sequence.Append(transform.DOScale(_endShootScale, _endShootTime));
            sequence.Append(transform.DOScale(_baseScale, _backToFormTime));
        }
    }
}
