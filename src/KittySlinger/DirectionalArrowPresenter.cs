/*
 * Lights arrows one by one from the last list entry toward the first, and clears them all when the
 * cycle comes back to the last.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace KittySlinger
{
	public class DirectionalArrowPresenter : MonoBehaviour
	{
		[SerializeField] private List<Image> arrows;

		private int currentlyHighlighted;

		public void Initialize()
		{
			currentlyHighlighted = arrows.Count - 1;
		}

		public void ToggleNextArrow()
		{
			// With 3 arrows, Initialize sets index 2; the calls then light 2, then 2 and 1, then
			// all three, and the fourth call clears everything and lights 2 again.
			if (currentlyHighlighted == arrows.Count - 1)
			{
				TurnOffAll();
			}
			arrows[currentlyHighlighted].color = Color.white;

			// Adding Count before the modulo keeps the index non-negative, so stepping down from 0
			// wraps to Count-1.
			currentlyHighlighted = (currentlyHighlighted - 1 + arrows.Count) % arrows.Count;
		}

		public void TurnOffAll()
		{
			arrows.ForEach((img) => img.color = Color.clear);
		}
	}
}
