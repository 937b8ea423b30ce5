/*
 * Window manager contract: get the top window, show one with an optional delay, hide the top one,
 * a given one (destroy defaults to true), one by type, or with no argument.
 */
using UnityEngine;

namespace CalsaLio.Windows
{
    public interface IWindowModel
    {
        void Init();
        Window GetTop();
        void Show(Window window, float delay = 0);
        void HideTopWindow();
        void Hide(Window window, bool destroy = true);
        void Hide<T>() where T : Window;
        void Hide();
        Transform WindowsParent { get; }
    }
}
