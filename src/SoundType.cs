/// <summary>
/// Sound effect kinds numbered from 1, so Shot is 1 and the rest count upward.
/// </summary>
public enum SoundType
{
    Shot = 1,
    BulletRebound,
    AmptyClip,
    AmmoRefill,
    CoinCollected,
    ItemPickUp,
    JetpackActivated
}
