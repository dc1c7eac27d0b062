/*
 * Loads five battle tables, through the X_SkillResConfig, X_Buff, X_EntityType, X_Power and
 * X_CarmaAnimation loaders, with TableManager's synchronous reader on the first call to Load;
 * later calls return straight away.
 */
using TBL;
using X_Buff = TBL.X_Buff;
using X_CarmaAnimation = TBL.X_CarmaAnimation;
using X_EntityType = TBL.X_EntityType;
using X_Power = TBL.X_Power;
using X_SkillResConfig = TBL.X_SkillResConfig;

namespace DRALEBEX
{
    public static class VBattleTableCofig
    {
        private static bool mLoaded = false;

        public static void Load()
        {
            if (VBattleTableCofig.mLoaded)
            {
                return;
            }

            // The flag is set before any table is read, so a call made during loading, or after a
            // read has thrown, returns without loading again.
            VBattleTableCofig.mLoaded = true;

            X_SkillResConfig.Loader tableX_skillResConfig = new X_SkillResConfig.Loader();
            TableManager.Instance.ReadTable_Sync<X_SkillResConfig.Loader>(tableX_skillResConfig);
            
            X_Buff.Loader tableX_buff = new X_Buff.Loader();
            TableManager.Instance.ReadTable_Sync<X_Buff.Loader>(tableX_buff);
            
            X_EntityType.Loader tableXEntityType = new X_EntityType.Loader();
            TableManager.Instance.ReadTable_Sync<X_EntityType.Loader>(tableXEntityType);
            
            X_Power.Loader tableXPower = new X_Power.Loader();
            TableManager.Instance.ReadTable_Sync<X_Power.Loader>(tableXPower);
            
            X_CarmaAnimation.Loader tableXCarmaAnimation = new X_CarmaAnimation.Loader();
            TableManager.Instance.ReadTable_Sync<X_CarmaAnimation.Loader>(tableXCarmaAnimation);
        }
    }
}
