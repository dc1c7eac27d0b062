/*
 * Calls Call on every registered item once per fixed duration of accumulated ticks. Items are
 * registered through AddDelay and RemoveDelay, and the array is flushed just before each round of
 * calls.
 */
namespace DRALEBEX
{
    public class DiscontinuityUpdateItemManager
    {
        private float mDuration;
        private float mElapsedTime;
        private XArray<IDiscontinuityUpdateItem> mItems = new XArray<IDiscontinuityUpdateItem>();
        public DiscontinuityUpdateItemManager(float duration)
        {
            mDuration = duration;
        }
        public void AddItem(IDiscontinuityUpdateItem item)
        {
            mItems.AddDelay(item);
        }
        public void RemoveItem(IDiscontinuityUpdateItem item)
        {
            mItems.RemoveDelay(item);
        }
        public void Tick(float t)
        {
            mElapsedTime += t;
            if (mElapsedTime >= mDuration)
            {
                // At most one round per Tick, and the remainder carries over; e.g. duration 0.3
                // and t 0.7 fire once, leave 0.4, and fire again on the next tick.
                mElapsedTime -= mDuration;

                mItems.Flush();
                for (int i = 0, imax = mItems.Count; i < imax; i++)
                {
                    IDiscontinuityUpdateItem item = mItems[i];
                    item.Call();
                }
            }
        }
    }
}
