/*
 * Shows shot cooldown on the Slider on this object, inverted so that input 0 fills it. The pause
 * signal passes its bool to SetActive, and a player fall fills the bar and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace KittySlinger
{
	[RequireComponent(typeof(Slider))]
	public class ShootCooldownPresenter : MonoBehaviour
	{
		private Slider _slider;

		private void Awake()
		{
			_slider = GetComponent<Slider>();
		}

		private void Start()
		{
			PlayerBehaviour.PlayerFallDown.AddListener(OnPlayerFellDown);
			GameplayController.GamePause.AddListener(SetActive);
		}

		public void SetFillValue(float value)
		{
			// Inverts the input: for example, value 0.25 shows 0.75 of the bar.
			_slider.value = 1 - value;
		}

		private void OnPlayerFellDown()
		{
			_slider.value = 1;
			SetActive(false);
		}

		private void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}
	}
}
