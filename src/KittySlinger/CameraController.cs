/*
 * Follows a target vertically only. Each physics step SmoothDamp moves the camera's Y toward the
 * target, with _upwardSmoothTime when the target is above and _downwardSmoothTime otherwise, while
 * X stays 0 and Z stays -10. Following stops when the player falls and resumes on the initial
 * launch or a game restart.
 */
using UnityEngine;

namespace KittySlinger
{
    using CalsaLio.Utils;

    public class CameraController : HSingleton<CameraController>
    {
        [SerializeField]
        private Transform _cameraTarget;
        [SerializeField]
        private float _upwardSmoothTime;
        [SerializeField]
        private float _downwardSmoothTime;

        private Vector3 _velocity = Vector3.zero;
        private bool _shouldFollow = true;

        private const float CameraZOffset = -10f;

        private void Start()
        {
            PlayerBehaviour.PlayerFallDown.AddListener(() => { _shouldFollow = false; });
            PlayerBehaviour.InitialLaunch.AddListener(() => { _shouldFollow = true; });
            GameplayController.GameRestarted.AddListener(() => { _shouldFollow = true; });
        }
        private void FixedUpdate()
        {
            if (!_shouldFollow)
            {
                return;
            }

            var cameraTargetPos = _cameraTarget.transform.position;
            // Both branches share _velocity, so a change of direction carries the current speed
            // into the other smoothing time.
            var posY = cameraTargetPos.y > transform.position.y
                ? Vector3.SmoothDamp(transform.position, cameraTargetPos, ref _velocity, _upwardSmoothTime).y
                : Vector3.SmoothDamp(transform.position, cameraTargetPos, ref _velocity, _downwardSmoothTime).y;

            transform.position = new Vector3(0, posY, CameraZOffset);
        }
    }
}
