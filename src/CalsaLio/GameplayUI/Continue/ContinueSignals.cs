namespace CalsaLio.GameplayUI.Continue
{
    /// <summary>
    /// Start, update and completion signals of the continue timer.
    /// </summary>
    public class OnContinueStartSignal
    {
    }

    public class OnContinueUpdateSignal
    {
    }

    public class OnContinueCompleteSignal
    {
    }
}
