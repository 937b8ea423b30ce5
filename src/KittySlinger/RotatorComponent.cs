using UnityEngine;

namespace KittySlinger
{
    public class RotatorComponent : MonoBehaviour
    {
        [SerializeField]
        private float _rotationSpeed;

        private float _timer;

        private void Start()
        {
            _timer = 0;
        }

        private void Update()
        {
            _timer += Time.deltaTime;
            transform.Rotate(Vector3.forward * _rotationSpeed * Time.deltaTime);
        }
    }

}
