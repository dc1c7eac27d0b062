/*
 * Runs one tower's aura. Each Update gives the two friend buffs to living heroes and summons on
 * the tower's team that are within the configured range, and remembers them. Remembered allies
 * that leave the range lose those buffs. While any ally is in range, the tower holds its own
 * defense buff and an appear effect. When none remain, the buff is removed and a disappear effect
 * replaces it. Once the tower is really dead, its effect is released and nothing else runs.
 */
using System;

namespace DRALEBEX
{
    public class KTrdtTowerLogic : IDisposable
    {
        /// <summary>
        /// Prefab paths passed to CreateSkillEntity for the tower effect.
        /// </summary>
        public const string TeamA_Appear = "Skill/Turret_3_A1/Prefab/turret_3_a1_chixu";
        public const string TeamA_Disappear = "Skill/Turret_3_A1/Prefab/turret_3_a1_xiaoshi";
        public const string TeamB_Appear = "Skill/Turret_3_B1/Prefab/turret_3_b1_chixu";
        public const string TeamB_Disappear = "Skill/Turret_3_B1/Prefab/turret_3_b1_xiaoshi";

        /// <summary>
        /// Applied to each effect created after it is set; SetAsMainTower raises it to 1.5.
        /// </summary>
        private Vec3 mEffectScale = Vec3.one;

        private Vec3 position;
        private LFixed defenseBuffCheckRange = E_ConstantValue.GetFloatLFixedValue(E_ConstantValueID.TRDT_Tower_Defense_Buff_Range);
        /// <summary>
        /// Squared once in the constructor so range checks can compare squared distances.
        /// </summary>
        private LFixed defenseBuffCheckRangeSqr;

        /// <summary>
        /// The two friend buffs are always added and removed together, and only the first is
        /// checked for presence.
        /// </summary>
        private const int friend_buff_id_1 = 3000057;
        private const int friend_buff_id_2 = 3000058;
        private const int tower_buff_id = 3000056;

        /// <summary>
        /// A non-null value means the tower's buff is active, so the effect swaps only when that
        /// state changes.
        /// </summary>
        private KOpBuff defenseBuff;
       
        private KernalEntity mEffect;

        /// <summary>
        /// Allies this tower has buffed; only these lose the buffs when they leave.
        /// </summary>
        private XHashSet<KernalEntity> insideRangeFriendlyEntitySet;

        public KTrdtTowerLogic(KernalEntity towerEntity)
        {
            TowerEntity = towerEntity;
            insideRangeFriendlyEntitySet = new XHashSet<KernalEntity>();
            defenseBuffCheckRangeSqr = defenseBuffCheckRange * defenseBuffCheckRange;
            // The tower position is read once here, and all range checks measure from it.
            position = towerEntity.Transform.position;
        }

        public KernalEntity TowerEntity { get; private set; }

        public void SetAsMainTower()
        {
            mEffectScale = Vec3.one * Fix.ToFix(1.5f);
        }

        public void Update()
        {
            // A dead tower keeps its defenseBuff reference, and friends are no longer rechecked.
            if(TowerEntity.Model.HP.IsRealDead)
            {
                if(mEffect != null)
                {
                    KernalCache.Instance.Factory.ImmediatelyReleaseSkillEntity(mEffect);
                    mEffect = null;
                }
                return;
            }

            var heroList = KEntityManager.Current.Heros.GetList();
            bool hasFriendInRange = false;
            for(int i = 0; i < heroList.Count; i++)
            {
                var friend = heroList[i].value;
                if(friend.Model.TeamID != TowerEntity.Model.TeamID)
                {
                    continue;
                }

                if(friend.Model.HP.IsDead)
                {
                    continue;
                }

                if(UpdateFriend(friend))
                {
                    hasFriendInRange = true;
                }
            }

            // Summons use the same range and buff rules as heroes, with extra null checks.
            var summons = KEntityManager.Current.Summons.GetList();
            for(int i = 0; i < summons.Count; i++)
            {
                if(summons[i] == null)
                {
                    continue;
                }
                var friend = summons[i].value;
                if(friend.Model.TeamID != TowerEntity.Model.TeamID)
                {
                    continue;
                }
                if(friend.Model.HP == null || friend.Model.HP.IsDead)
                {
                    continue;
                }

                if(UpdateFriend(friend))
                {
                    hasFriendInRange = true;
                }
            }

            if(hasFriendInRange)
            {
                if(defenseBuff == null)
                {
                    defenseBuff = TowerEntity.Model.AllBuffs.AddBuffWithoutSkillInfo(tower_buff_id);
                    // The old effect is released before the new one is created, so only one effect
                    // stays attached.
                    KernalCache.Instance.Factory.ImmediatelyReleaseSkillEntity(mEffect);
                    mEffect = KernalCache.Instance.Factory.CreateSkillEntity(TeamA_Appear, 1, TowerEntity.Model.TeamID, TowerEntity);
                    mEffect.Transform.localScale = mEffectScale;
                    // The effect hangs from Hang0 and follows the tower.
                    mEffect.AttachTo(TowerEntity, LFixed.zero, LFixed.zero, LFixed.zero, E_LinkTarget.Hang0, E_LinkType.Follow);
                }
            }
            else
            {
                if(defenseBuff != null)
                {
                    TowerEntity.Model.AllBuffs.Remove(defenseBuff);
                    defenseBuff = null;
                    KernalCache.Instance.Factory.ImmediatelyReleaseSkillEntity(mEffect);
                    mEffect = KernalCache.Instance.Factory.CreateSkillEntity(TeamA_Disappear, 1, TowerEntity.Model.TeamID, TowerEntity);
                    mEffect.Transform.localScale = mEffectScale;
                    mEffect.AttachTo(TowerEntity, LFixed.zero, LFixed.zero, LFixed.zero, E_LinkTarget.Hang0, E_LinkType.Follow);
                }
            }
        }

        /// <summary>
        /// Gives an ally in range both buffs and records it as inside this tower's range; returns
        /// whether it is in range.
        /// </summary>
        private bool UpdateFriend(KernalEntity friend)
        {
            // A distance equal to the range counts as inside.
            LFixed sqrMagnitude = (friend.Transform.position - position).fastSqrMagnitude;
            if(sqrMagnitude <= defenseBuffCheckRangeSqr)
            {
                insideRangeFriendlyEntitySet.Add(friend);
                FriendAddBuff(friend);
                return true;
            }

            // Allies that leave this tower's range lose both buffs, but only if this tower had
            // them inside its range.
            if(insideRangeFriendlyEntitySet.Contains(friend))
            {
                // Only allies recorded by this tower are stripped, so allies who were never in its
                // range keep buffs from elsewhere.
                insideRangeFriendlyEntitySet.Remove(friend);
                FriendRemoveBuff(friend);
            }
            return false;
        }

        private void FriendAddBuff(KernalEntity friend)
        {
            KBuffData buffData = friend.Model.AllBuffs;
            // If buff 1 is already present, nothing is added, so overlapping towers do not stack
            // the buffs.
            if(!buffData.HasBuff(friend_buff_id_1))
            {
                buffData.AddBuffWithoutSkillInfo(friend_buff_id_1);
                buffData.AddBuffWithoutSkillInfo(friend_buff_id_2);
            }
        }

        private void FriendRemoveBuff(KernalEntity friend)
        {
            KBuffData buffData = friend.Model.AllBuffs;
            // Removal is by ID, whichever tower added the buffs. Another tower still covering the
            // ally adds them back on its next Update.
            buffData.RemoveBuffById(friend_buff_id_1);
            buffData.RemoveBuffById(friend_buff_id_2);
        }

        public void Dispose()
        {
            // Only the references are cleared; buffs already given and the tower's effect are not
            // touched here.
            TowerEntity = null;
            defenseBuff = null;
            mEffect = null;
        }
    }
}
