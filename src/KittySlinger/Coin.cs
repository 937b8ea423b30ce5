/*
 * Collects a coin. Disappear spawns two particle prefabs from the shared prefab holder at the
 * coin's position and plays the coin sound. It then scales the coin to zero over 0.02 seconds and
 * destroys it.
 */
using DG.Tweening;
using CalsaLio.Utils;
using UnityEngine;

namespace KittySlinger
{
    public class Coin : MonoBehaviour
    {
        public void Disappear()
        {
            Instantiate(HSingleton<PrefabHolder>.Instance.CoinCollectedParticles, transform.position,
                Quaternion.identity);
            Instantiate(HSingleton<PrefabHolder>.Instance.CoinExploParticles, transform.position, Quaternion.identity);
            HSingleton<AudioController>.Instance.PlaySound(SoundType.CoinCollected);

            Tweener tweener = transform.DOScale(Vector3.zero, 0.02f);
            tweener.OnComplete(() => { Destroy(gameObject); });
        }
    }
}
