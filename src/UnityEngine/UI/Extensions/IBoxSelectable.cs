/*
 * An item box selection can use, exposing selected and preselected flags and its transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions
{
	public interface IBoxSelectable
	{
		bool selected { get; set; }
		bool preSelected { get; set; }
		Transform transform { get; }
	}
}
