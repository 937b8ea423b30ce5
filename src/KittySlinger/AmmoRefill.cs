/*
 * Marks an ammo pickup as not consumed at start, and Disappear shrinks it to zero scale over 0.12
 * seconds and then destroys it.
 */
using DG.Tweening;
using UnityEngine;

namespace KittySlinger
{
    public class AmmoRefill : MonoBehaviour
    {
        public bool Consumed { get; set; }
        
        private void Start()
        {
            Consumed = false;
        }
        
        public void Disappear()
        {
            Tweener tweener = transform.DOScale(Vector3.zero, 0.12f);
            tweener.OnComplete(() => { Destroy(gameObject); });
        }
    }
}
