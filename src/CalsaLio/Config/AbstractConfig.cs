using System;
using UnityEngine;

namespace CalsaLio.Config
{
    /// <summary>
    /// Base of the config assets. OnChanged is raised once new values have replaced a config's
    /// at run time.
    /// </summary>
    public abstract class AbstractConfig : ScriptableObject
    {
        public event Action<AbstractConfig> OnChanged;

        /// <summary>
        /// Called by whoever replaced the values.
        /// </summary>
        public void RaiseChanged()
        {
            OnChanged?.Invoke(this);
        }
    }
}
