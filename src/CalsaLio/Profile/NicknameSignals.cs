namespace CalsaLio.Profile.Nicknames
{
    /// <summary>
    /// Raised when the nickname changes.
    /// </summary>
    public class NicknameChangedSignal
    {
    }
}
