/*
 * Tracks one hero's promotion: how many levels have been learned, which of two talent options was
 * chosen at each, and a separate count of level-ups. LearnCurrent may run while the parent model's
 * exp level is above the learned level. It advances the level, records the choice and finds the
 * talent config keyed by the hero's config id and the new level. It then applies the chosen
 * talents and reports to the scene's battle report when one exists.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 英雄的进阶信息
    /// </summary>
    public class KPromotionInfo : KProperty
    {
        public KPromotionInfo(KernalEntity heroEntity)
        {
            // Indexed by learned level, which starts at 1 and is raised before each write, so
            // LearnCurrent never fills slots 0 and 1.
            this.mSelection = new int[7];
            Entity = heroEntity;
            HeroID = Entity.Model.ID;
            HasLearndLevel = 1;
            PlayerLevel = 0;
        }

        public int HeroID { get; private set; }
        public KernalEntity Entity { get; private set; }
        public int HasLearndLevel { get; private set; }
        /// <summary>
        /// Reads Parent, so SetParent must have run before this or CanLearn is used.
        /// </summary>
        public int MaxLevel { get { return Parent.ExpInfo.Level; } }
        public int[] mSelection { get; private set; }
        /// <summary>
        /// Example: exp level 4 with learned level 1 allows three more LearnCurrent calls.
        /// </summary>
        public bool CanLearn { get { return MaxLevel > HasLearndLevel; } }
        public int PlayerLevel { get; private set; }

        /// <summary>
        /// 使学习当前的进阶，成功返回true，失败返回false
        /// </summary>
        /// <remarks>
        /// selection为1则为上方,为2则为下方;
        /// </remarks>
        public bool LearnCurrent(int selection)
        {
            if (CanLearn)
            {
                // The level and the choice are stored before the config check, so a missing key
                // still uses up the level and returns false.
                HasLearndLevel++;
                mSelection[HasLearndLevel] = selection;

                var data = KernalCache.Instance.ExpConfigMap.GetMap();
                IntXY key;
                key = new IntXY();
                key.x = Entity.Model.ConfigData.HeroConfig.id;
                key.y = HasLearndLevel;
                if (!data.ContainsKey(key))
                {
                    return false;
                }

                var info = data[key];
                // A selection of 1 picks talent_1; any other value picks talent_2.
                var talents = selection == 1 ?
                    info.talent_1 : info.talent_2;
                Entity.Model.AllTalents.AddTalentInfo(talents, Entity.Model);

                KGameScene kgs = KGameScene.Current;
                if (kgs != null && kgs.mBattleReport != null)
                {
                    kgs.mBattleReport.LearnTalent(Entity.Model.ID, selection);
                }
                return true;
            }
            return false;
        }

        public void OnLevUp()
        {
            PlayerLevel++;
        }

        public void GM_ResetHasLearnLevel()
        {
            // Only the learned level goes back to 1; recorded selections and applied talents stay.
            HasLearndLevel = 1;
        }

        bool mDisposed = false;
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                base.Dispose();
            }
        }
    }
}
