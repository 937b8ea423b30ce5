using UnityEngine;

namespace UnityEngine.UI.Extensions
{
	/// <summary>
	/// Direction of the gradient.
	/// </summary>
	public enum GradientDir
	{
		Vertical,
		Horizontal,
		DiagonalLeftToRight,
		DiagonalRightToLeft
	}

	public enum GradientMode
	{
		Global,		//as if the gradient is a single texture "stretched" over the combined UI elements vertex pool
		Local		//as if the gradient is stamped onto each UI element vertex pool individually
	}
}
