/// <summary>
/// Lets a pool ask each object whether it is free for reuse.
/// </summary>
public interface Poolable
{
    bool IsAvailable();
}
