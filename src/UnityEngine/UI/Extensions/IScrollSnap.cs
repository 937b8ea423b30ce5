/*
 * Internal scroll-snap paging contract: change page, toggle lerp, query the current page, start a
 * screen change.
 */
namespace UnityEngine.UI.Extensions
{
	internal interface IScrollSnap
	{
		void ChangePage(int page);
		void SetLerp(bool value);
		int CurrentPage();
		void StartScreenChange();
	}
}
