/*
 * Leaf node that copies into list TargetID only those entities of list OriginID that pass every
 * enabled test. The tests are: team relative to the entity under tree variable 10001; entity type
 * SUMMON, PAWN, BASTION and SUPPLY; an optional active check on supply AI; and visibility through
 * self's HideInfo. Each Use flag turns a test on, and its paired flag chooses whether matching or
 * non-matching entities are kept. Success means at least one entity was kept.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;


    /// <summary>按Entity类型过滤列表</summary>
    [Serializable]
    [BehaviourNode("按Entity类型过滤列表", "Entity/TargetsFiltrate")]
    [BehaviourNodeDescription("根据配置，将OriginID列表中的满足勾选类型的Entity加入到TargetID中")]
    public class BTTargetsFiltrate : BTLeaf
    {
        //list from
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int OriginID;
        //list into
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int TargetID;




        //enable team
        [BehaviourNodeVariable]
        private bool UseTeam;
        //with team
        [BehaviourNodeVariable]
        private bool SameTeam;
        //enable summon
        [BehaviourNodeVariable]
        private bool UseSummon;
        //is summon
        [BehaviourNodeVariable]
        private bool IsSummon;
        //enable boss
        [BehaviourNodeVariable]
        private bool UseBoss;
        //is boss
        [BehaviourNodeVariable]
        private bool IsBoss;
        //enable tower
        [BehaviourNodeVariable]
        private bool UseTower;
        //is tower
        [BehaviourNodeVariable]
        private bool IsTower;
        //enable supply
        [BehaviourNodeVariable]
        private bool UseSupply;
        //is supply
        [BehaviourNodeVariable]
        private bool IsSupply;
        //only see supply active
        [BehaviourNodeVariable]
        private bool OnlyActive;

        //enable canSee
        [BehaviourNodeVariable]
        private bool UseCanSee;
        //only canSee
        [BehaviourNodeVariable]
        private bool CanSee;



        public BTTargetsFiltrate() { }
        public BTTargetsFiltrate(int OriginID, int TargetID, bool UseTeam, bool SameTeam, bool UseSummon, bool IsSummon, bool UseBoss, bool IsBoss, bool UseTower, bool IsTower, bool UseSupply, bool IsSupply, bool OnlyActive, bool UseCanSee, bool CanSee)
        {
            this.OriginID = OriginID;
            this.TargetID = TargetID;
            this.UseTeam = UseTeam;
            this.SameTeam = SameTeam;
            this.UseSummon = UseSummon;
            this.IsSummon = IsSummon;
            this.UseBoss = UseBoss;
            this.IsBoss = IsBoss;
            this.UseTower = UseTower;
            this.IsTower = IsTower;
            this.UseSupply = UseSupply;
            this.IsSupply = IsSupply;
            this.OnlyActive = OnlyActive;
            this.UseCanSee = UseCanSee;
            this.CanSee = CanSee;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // self
            var self = tree.GetValue<DRALEBEX.KernalEntity>(10001).value;
            // The team is read once from self, so every entity is compared with the same value.
            var self_team = self.Model.TeamID;

            // entity 列表
            var list_from = tree.GetValueList<DRALEBEX.KernalEntity>(this.OriginID);
            var targets = tree.GetValueList<DRALEBEX.KernalEntity>(this.TargetID);

            // Tmp Target
            List<DRALEBEX.KernalEntity> results = DRALEBEX.KernalCache.Instance.PoolManager.KernalEntityList_Pool.Get();
            results.Clear();

            for(int i=0, count = list_from.Count; i < count; i++)
            {
                // Each test below has the form Use && (Want ^ Actual). Since ^ binds tighter than
                // &&, an entity is skipped when the test is on and its actual property differs
                // from the wanted one. Example: SameTeam true with an enemy entity gives true ^
                // false = true, so it is skipped.
                var entity = list_from[i];
                // Team
                if (this.UseTeam && this.SameTeam ^ (entity.Model.TeamID == self_team))
                {
                    continue;
                }

                // Summon
                if (this.UseSummon && this.IsSummon ^ (entity.EntityType == DRALEBEX.E_KernalEntityType.SUMMON))
                {
                    continue;
                }

                // Boss= Monster
                if (this.UseBoss && this.IsBoss ^ (entity.EntityType == DRALEBEX.E_KernalEntityType.PAWN))
                {
                    continue;
                }

                // Tower
                if (this.UseTower && this.IsTower ^ (entity.EntityType == DRALEBEX.E_KernalEntityType.BASTION))
                {
                    continue;
                }

                // Supply
                if (this.UseSupply)
                {
                    // With UseSupply on, the type test runs first. OnlyActive is consulted only
                    // after that test passes, and never when UseSupply is off.
                    var monster = entity;
                    if (this.IsSupply ^ (entity.EntityType == DRALEBEX.E_KernalEntityType.SUPPLY))
                    {
                        continue;
                    }
                    // With IsSupply false, non-material entities reach this check too; an AI
                    // component that is not a KSupplyAIComponent is not filtered by it.
                    if (monster != null && this.OnlyActive && monster.KAI is DRALEBEX.KSupplyAIComponent && !(monster.KAI as DRALEBEX.KSupplyAIComponent).mIsActive)
                    {
                        continue;
                    }
                }

                // Visibility is filtered only when both UseCanSee and CanSee are true. With CanSee
                // false this pair keeps every entity, unlike the XOR tests above.
                if (this.UseCanSee && this.CanSee)
                {
                    var result = self.Model.HideInfo.CanSee(entity);
                    if (!result)
                    {
                        continue;
                    }
                }

                // Results collect in a pooled temporary list, so OriginID and TargetID may name
                // the same list without the source being cleared during the loop.
                results.Add(entity);
            }

            // cout not 0, complete
            targets.Clear();
            DRALEBEX.ListExt.AddRangeNoAlloc<DRALEBEX.KernalEntity>(targets, results);
            results.Clear();
            // The temporary list is emptied and handed back to the pool only after its contents
            // have been copied into targets.
            DRALEBEX.KernalCache.Instance.PoolManager.KernalEntityList_Pool.Put(results);

            if (targets.Count > 0)
            {
                return ChangeState(BTResult.Success);
            }

            // else Failure
            return ChangeState(BTResult.Failure);
        }
    }
}
