/// <summary>
/// Pool ordering modes: ordered or random.
/// </summary>
public enum PoolType
{
    Ordered,
    Random
}
