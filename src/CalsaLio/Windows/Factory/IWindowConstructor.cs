/*
 * Configures a window; the in on T lets a constructor for a base window type serve derived types.
 */
using CalsaLio.Windows;
using UnityEngine;

namespace CalsaLio.Windows.Factory
{
    public interface IWindowConstructor<in T> where T : Window
    {
        void Construct(T window);
    }
}
