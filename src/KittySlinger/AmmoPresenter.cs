/*
 * Shows ammo as two icon rows: an empty row and a full row on top of it. Firing scales a full icon
 * to zero, and refilling scales it back to one. Initialize rebuilds both rows for a count and
 * leaves the panel hidden. The pause signal passes its bool to TogglePanel, and a player fall
 * stops blinking and hides the panel. Blinking flips visibility on a coroutine until it is turned
 * off, which leaves the panel shown.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace KittySlinger
{
	public class AmmoPresenter : MonoBehaviour
	{
		[SerializeField] private RectTransform _emptyAmmoSet;
		[SerializeField] private RectTransform _fullAmmoSet;

		[SerializeField] private GameObject _emptyAmmoPrefab;
		[SerializeField] private GameObject _fullAmmoPrefab;
		[SerializeField] private float _blinkFrequency;

		/// <summary>
		/// _instances holds icons from both rows so they can be destroyed; _bulletsImages holds
		/// only full-row images, where index i is bullet i.
		/// </summary>
		private List<GameObject> _instances;
		private List<Image> _bulletsImages;
		private Sequence _animationSequence;

		private bool _blinking;
		private IEnumerator<WaitForSeconds> _blinkingRoutine;

		void Start()
		{
			PlayerBehaviour.PlayerFallDown.AddListener(HidePanel);
			GameplayController.GamePause.AddListener(TogglePanel);
			_animationSequence = DOTween.Sequence();
		}

		public void Initialize(int ammoCount)
		{
			// Null only before the first Initialize; on later calls the old icons are destroyed so
			// the rows don't pile up.
			if(_instances != null)
			{
				_instances.ForEach(Destroy);
			}

			_instances = new List<GameObject>();
			_bulletsImages = new List<Image>();
			for(int i = 0; i < ammoCount; i++)
			{
				var emptyAmmo = Instantiate(_emptyAmmoPrefab, _emptyAmmoSet);
				var fullAmmo = Instantiate(_fullAmmoPrefab, _fullAmmoSet);
				var image = fullAmmo.GetComponent<Image>();

				_bulletsImages.Add(image);
				_instances.Add(emptyAmmo);
				_instances.Add(fullAmmo);
			}
			// Every rebuild leaves both rows hidden until TogglePanel(true) is called.
			TogglePanel(false);
		}

		public void PopAmmo(int ammoLeft)
		{
			// ammoLeft is the count after firing, used as an index: with 3 bullets, the first shot
			// passes 2 and hides the last icon. Values outside 0 to count-1 throw.
			_bulletsImages[ammoLeft].transform.localScale = Vector3.zero;
		}

		public void RefillAmmo(int refillValue)
		{
			List<Image> refilledBullets = new List<Image>();
			// Only the first refillValue icons are checked, and a value above the count throws;
			// the 0.999 threshold picks icons that are not at full scale.
			for(int i = 0; i < refillValue; i++)
			{
				if(_bulletsImages[i].transform.localScale.x < 0.999f)
				{
					refilledBullets.Add(_bulletsImages[i]);
				}
			}
			foreach (var img in refilledBullets)
			{
				img.transform.localScale = Vector3.one;
			}
		}

		public void TogglePanel(bool toggle)
		{
			_emptyAmmoSet.gameObject.SetActive(toggle);
			_fullAmmoSet.gameObject.SetActive(toggle);
		}

		public void ToggleBlinking(bool toggle)
		{
			// The _blinking flag turns repeated calls with the same value into no-ops.
			if (toggle && !_blinking)
			{
				_blinking = true;
				// Keeps the enumerator so that StopCoroutine stops this exact run.
				StartCoroutine(_blinkingRoutine = Blinking());
			}
			else if (!toggle && _blinking)
			{
				_blinking = false;
				StopCoroutine(_blinkingRoutine);
				TogglePanel(true);
			}
		}

		private IEnumerator<WaitForSeconds> Blinking()
		{
			// The first pass hides the panel, and then visibility alternates every _blinkFrequency
			// seconds of scaled time, for example hidden, shown, hidden at 0, 0.25 and 0.5 s.
			var toggle = false;
			while (_blinking)
			{
				TogglePanel(toggle);

				toggle = !toggle;
				yield return new WaitForSeconds(_blinkFrequency);
			}
		}

		private void HidePanel()
		{
			// Blinking is stopped first because stopping re-shows the panel; the next line then
			// hides it for good.
			ToggleBlinking(false);
			TogglePanel(false);
		}
	}
}
