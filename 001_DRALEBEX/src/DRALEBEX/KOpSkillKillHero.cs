/*
 * Filters kill events for passive skills. Start resolves an EntityDeadData from DeadMsgParm and
 * fires timing 1 only when the kill passes the skill filter. GetInstantActionParam exposes the
 * owning skill's entity under id 1.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 过滤杀人信息
    /// </summary>
    public class KOpSkillKillHero : KInstantAction
    {

        /// <summary>
        /// 数据
        /// </summary>
        public SkillKillHeroActionInfo Model;

        public KOpSkillKillHero()
        {
            Model = new SkillKillHeroActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSkillKillHero>(E_KActionType.KOpSkillKillHero, "过滤杀人信息(被动原子使用)");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SkillKillHeroActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            EntityDeadData data;
            SetParamValue(parent, Model.DeadMsgParm, out data);
            // A null death record fires nothing.
            if (data != null)
            {
                // 有指定技能
                if (StringExt.Filled(Model.TriggerSkill))
                {
                    // 过滤掉其它杀人技能
                    if(Model.TriggerSkillList != null && Model.TriggerSkillList.Count > 0)
                    {
                        // A filled TriggerSkill only turns filtering on; the ids compared come
                        // from TriggerSkillList. For example, list {11, 12} fires for SkillID 12
                        // but not for 13, while a null or empty list fires for any kill.
                        for (int i = 0, imax = Model.TriggerSkillList.Count; i < imax; ++i)
                        {
                            if (Model.TriggerSkillList[i] == data.SkillID)
                            {
                                // The break keeps a duplicated id in the list from firing timing 1
                                // twice.
                                EventTiming(1, null);
                                break;
                            }
                        }
                    }
                    else
                    {
                        EventTiming(1, null);
                    }

                }
                else
                {
                    // 没有指定
                    EventTiming(1, null);
                }
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            const int SUMMON_CUBE_ID = 1;       // 召唤物
            if (id == SUMMON_CUBE_ID)
            {
                // Any other id returns an empty param.
                param.O = SkillInfo.Entity;
            }
            return param;
        }
    }
}
