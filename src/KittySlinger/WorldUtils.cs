/*
 * Singleton that caches world dimensions from the main camera at Awake and returns the world point
 * of the top-right screen corner on request.
 */
using CalsaLio.Utils;
using UnityEngine;

namespace KittySlinger
{
	public class WorldUtils : HSingleton<WorldUtils>
	{
		private Vector2 _worldDimensions;

		// Frustum planes
		private Plane[] _frustum;

		private void Awake()
		{
			// Doubling the top-right world point gives the full size only for a camera centered on
			// the origin; for example, a corner at (5,3) gives 10 by 6.
			_worldDimensions = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0)) * 2;
		}
		
		public float GetWidth()
		{
			return _worldDimensions.x;
		}

		public float GetHeight()
		{
			return _worldDimensions.y;
		}

		public Vector2 GetCurrentScreenCenter()
		{
			return Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height));
		}
	}
}
