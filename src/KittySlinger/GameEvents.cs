/*
 * Concrete UnityEvent subclasses for score, pause, tutorial-hand and continue events, each
 * carrying one int or bool argument.
 */
using UnityEngine.Events;

namespace KittySlinger
{
    public class NewScoreReached : UnityEvent<int>
    {
    }

    public class GamePauseEvent : UnityEvent<bool>
    {
    }

    public class ShowTutorialHand : UnityEvent<bool>
    {
    }

    public class GameContinueForAdEvent : UnityEvent<int>
    {
    }
}
