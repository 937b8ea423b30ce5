/*
 * Removes a jetpack pickup by scaling it to zero over 0.08 seconds and then destroying it.
 */
using DG.Tweening;
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace KittySlinger
{
    public class Jetpack : MonoBehaviour
    {
        public void Disappear()
        {
            Tweener tweener = transform.DOScale(Vector3.zero, 0.08f);
            tweener.OnComplete(() => { Destroy(gameObject); });
        }
    }
}
