/*
 * Fills a window's title, message and closing-button labels from InitWindow, using "Ok" for the
 * button unless another label is passed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalsaLio.Windows.Windows
{
	public class InfoWindow : Window
	{
		[SerializeField] private Text titleText;
		[SerializeField] private Text messageText;
		[SerializeField] private Text closingButtonText;

		public void InitWindow(string title, string text, string buttonText = "Ok")
		{
			titleText.text         = title;
			messageText.text       = text;
			closingButtonText.text = buttonText;
		}
	}
}
