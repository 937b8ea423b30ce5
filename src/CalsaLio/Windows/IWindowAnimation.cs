/*
 * Window show and hide animations, each returning a float.
 */
using CalsaLio.Windows;

namespace CalsaLio.Windows
{
	public interface IWindowAnimation
	{
		float Show();
		float Hide();
	}
}
