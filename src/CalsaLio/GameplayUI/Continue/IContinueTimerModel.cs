/*
 * Continue countdown contract with start, update and complete signals and an IsOn state;
 * TryStartTimer returns a bool, and separate calls stop, continue, skip or reset the timer.
 */
using CalsaLio.GameplayUI.Continue;

namespace CalsaLio.GameplayUI.Continue
{
    public interface IContinueTimerModel
    {
        OnContinueStartSignal OnStart { get; }
        OnContinueUpdateSignal OnUpdate { get; }
        OnContinueCompleteSignal OnComplete { get; }
        void Init();
        bool IsOn { get; }
        bool TryStartTimer();
        void StopTimer();
        void Continue();
        void Skip();
        void Reset();
    }
}
