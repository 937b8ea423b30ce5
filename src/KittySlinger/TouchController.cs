/*
 * Singleton that fires one UnityEvent on the frame HInput reports an input-down; callers add
 * callbacks with Subscribe, remove them with Unsubscribe, and PurgeSubscribers removes them all.
 */
using CalsaLio.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace KittySlinger
{
    public class TouchController : HSingleton<TouchController>
    {
        private readonly UnityEvent _onTouchEvent = new UnityEvent();

        public void Subscribe(UnityAction callback) {_onTouchEvent.AddListener(callback);}

        public void Unsubscribe(UnityAction callback) {_onTouchEvent.RemoveListener(callback);}

        public void PurgeSubscribers() {_onTouchEvent.RemoveAllListeners();}

        private void Update()
        {
            if (HInput.IsInputDown()) {_onTouchEvent.Invoke();}
        }
    }
}
