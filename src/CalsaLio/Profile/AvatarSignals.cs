namespace CalsaLio.Profile.Avatars
{
    /// <summary>
    /// Raised when the avatar changes.
    /// </summary>
    public class AvatarChangedSignal
    {
    }
}
