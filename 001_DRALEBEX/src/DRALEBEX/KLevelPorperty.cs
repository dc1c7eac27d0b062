/*
 * Holds five LFixed values, each with a public getter and a setter method that assigns it
 * directly; nothing here derives or checks them.
 */
namespace DRALEBEX
{
	public class KLevelPorperty: KProperty
	{
		public LFixed mAtkIncRatio { get; private set; }
		public void SetAtkIncRatio(LFixed r)
		{
			mAtkIncRatio = r;
		}

		public KLevelPorperty()
		{
		}

		public LFixed mCureIncRatio { get; private set; }
		public void SetCureIncRatio(LFixed val)
		{
			mCureIncRatio = val;
		}

		public LFixed mNormalAtkIncRatio { get; private set; }
		public void SetNormalAtkIncRatio(LFixed val)
		{
			mNormalAtkIncRatio = val;
		}

		public LFixed mSkillAtkIncRatio { get; private set; }
		public void SetSkillAtkIncRatio(LFixed val)
		{
			mSkillAtkIncRatio = val;
		}

		public LFixed mRecoverOffPlay { get; private set; }
		public void SetRecoverOffPlay(LFixed val)
		{
			mRecoverOffPlay = val;
		}
	}
}
