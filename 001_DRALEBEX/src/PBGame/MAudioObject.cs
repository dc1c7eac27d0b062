namespace PBGame
{
    /// <summary>
    /// A pooled sound entry of the battle's audio cache (VMCache.AudioObjectPool); the pool hands
    /// them out and takes them back, and the entry carries nothing of its own.
    /// </summary>
    public class MAudioObject
    {
    }
}
