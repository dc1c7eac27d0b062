/*
 * Holds an optional circle or rectangle hit shape for a trigger, and forwards a tag to whichever
 * shape is set.
 */
namespace DRALEBEX
{
    public class KTriggerInfo : KProperty
    {
        public KCircleInfo mHitCircleInfo = null;
        public KRectInfo mHitRectInfo = null;

        public override void Reset()
        {
            base.Reset();
        }

        public void SetTag(E_TagI tag)
        {
            if (mHitCircleInfo != null)
            {
                mHitCircleInfo.SetTag(tag);
            }
            if (mHitRectInfo != null)
            {
                mHitRectInfo.SetTag(tag);
            }
        }

        /// <summary>
        /// The circle is returned when both shapes are set; the result is null when neither is.
        /// </summary>
        public KTrigger Trigger
        {
            get
            {
                if (mHitCircleInfo != null)
                {
                    return mHitCircleInfo;
                }

                if (mHitRectInfo != null)
                {
                    return mHitRectInfo;
                }

                return null;
            }
        }
    }

}
