namespace CalsaLio.Audio.API
{
    /// <summary>
    /// Sound effects the framework knows by name.
    /// </summary>
    public enum SfxType
    {
    }
}
