/*
 * Navigation that is set either automatically or manually.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
	public enum NavigationMode
	{
		Auto,
		Manual
	}
}
