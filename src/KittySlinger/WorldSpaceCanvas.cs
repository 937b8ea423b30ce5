/*
 * At Awake, sizes this RectTransform to the main camera's visible world area.
 */
using System;
using UnityEngine;

namespace KittySlinger
{
	public class WorldSpaceCanvas : MonoBehaviour
	{
		private void Awake()
		{
			var bottomLeftCornerMax = Camera.main.ViewportToWorldPoint(Vector2.zero);
			var topRightCornerMax = Camera.main.ViewportToWorldPoint(Vector2.one);
			var rt = GetComponent<RectTransform>();
			// Adding absolute corner coordinates gives the size only when the view spans the
			// origin; for example, corners (-5,-3) and (5,3) give 10 by 6.
			rt.sizeDelta = new Vector2(Math.Abs(bottomLeftCornerMax.x) + Math.Abs(topRightCornerMax.x),
				Math.Abs(bottomLeftCornerMax.y) + Math.Abs(topRightCornerMax.y));
		}
	}
}
