/*
 * Loads behavior trees from decoded files in the persistent data path and caches their bytes by
 * hero and tree name. Each request deserializes a fresh BTree from those bytes. GetTree serves
 * skill and action trees and also resolves linked subtrees recursively.
 * LoadStateMachineConditionTree serves state-machine condition trees from a separate cache. Both
 * look for a hero-specific file first and then a common one. AddBasicVariable is then called on a
 * loaded tree to store the owning entity, its first ten skill IDs and its AI ranges as variables,
 * descending into linked trees first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LBehaviorTree;
using UnityEngine;

//行为树相关
namespace DRALEBEX
{
    /// <summary>
    /// 行为树管理
    /// </summary>
    public class KTreeManager
    {
        //技能、动作相关的行为树数据
        private Dictionary<string, Dictionary<string, byte[]>> treeDataDictionary = new Dictionary<string, Dictionary<string, byte[]>>();
        //状态机行为树数据
        private Dictionary<string, Dictionary<string, byte[]>> stateMachineTreeDictionary;
        /// <summary>
        /// Caches bytes, not trees: each call deserializes a new BTree, so callers never share one.
        /// A missing file is cached as null under the hero, so later calls return null without
        /// touching the disk. Common-tree bytes are cached once per hero name, not shared across
        /// heroes.
        /// </summary>
        private BTree mGetTree(string TreeName, string HeroName)
        {
            if (!treeDataDictionary.ContainsKey(HeroName))
            {
                treeDataDictionary.Add(HeroName, new Dictionary<string, byte[]>());
            }
            var heroTreeDictionary = treeDataDictionary[HeroName];
            
            if (heroTreeDictionary.ContainsKey(TreeName))
            {
                var data = heroTreeDictionary[TreeName];
                if(data == null)
                    return null;
                return SerializeTool.ReadData<BTree>(data);
            }

            //BTree文件命名规则：BT_英雄名_BT名
            bool canOpenFile = true;
            // The whole name is lowercased, e.g. hero "Hero" and tree "Attack" give
            // "/bt_hero_attack.bytes", with "/bt_common_attack.bytes" as the fallback.
            string file = ("/BT_" + HeroName + "_" + TreeName + ".bytes").ToLower();
            string path = DirTool.PersistantPath + file;
            if (!File.Exists(path))
            {
                file = ("/BT_Common_" + TreeName + ".bytes").ToLower();
                path = DirTool.PersistantPath + file;
                if (!File.Exists(path))
                {
                    canOpenFile = false;
                }
            }
            if (canOpenFile)
            {
                byte[] bytes = Encryption.DecodeFile(path);
                // Stored before deserializing, so the bytes stay cached even if ReadData throws.
                heroTreeDictionary.Add(TreeName, bytes);
                BTree bt = SerializeTool.ReadData<BTree>(bytes);
                return bt;
            }
            heroTreeDictionary.Add(TreeName, null);
            return null;
        }

        /// <summary>
        /// Each BTLinkTree node listed in mLinkActioList gets its own newly loaded tree by its
        /// TreeName, for the same hero and linked in turn, so the whole link chain is loaded when
        /// this returns.
        /// </summary>
        public BTree GetTree(string TreeName, string HeroName)
        {            
            var tree = mGetTree(TreeName, HeroName);
            if (tree != null && tree.mLinkActioList != null)
            {
                for (int i = 0, c = tree.mLinkActioList.Count; i < c; i++)
                {
                    var id = tree.mLinkActioList[i];
                    var action = tree.GetAction(id);
                    if (action is BTLinkTree)
                    {
                        var ac = action as BTLinkTree;
                        ac.LinkTree = GetTree(ac.TreeName, HeroName);
                    }
                }
            }

            return tree;
        }

        /// <summary>
        /// 加载状态机条件树
        /// </summary>
        /// <param name="heroName">英雄名字</param>
        /// <param name="treeName">树名字</param>
        /// <returns></returns>
        public BTree LoadStateMachineConditionTree(string heroName,string treeName)
        {
            // Created on the first call.
            if (stateMachineTreeDictionary == null)
            {
                stateMachineTreeDictionary = new Dictionary<string, Dictionary<string, byte[]>>();
            }

            // Only found files are cached here, so a missing file is searched for again on every
            // call, unlike in mGetTree.
            if (stateMachineTreeDictionary.ContainsKey(heroName))
            {
                var conditionDictionary = stateMachineTreeDictionary[heroName];
                if (conditionDictionary.ContainsKey(treeName))
                {
                    byte[] bytes = conditionDictionary[treeName];
                    BTree bt = SerializeTool.ReadData<BTree>(bytes);
                    return bt;
                }
            }
            
            string file = ("/sm_"+ heroName + "_" + treeName + ".bytes").ToLower();
            string path = DirTool.PersistantPath + file;
            if (!File.Exists(path))
            {
                // This fallback name is not lowercased, so its case follows treeName, e.g. "Idle"
                // gives "/sm_common_Idle.bytes", while the hero path above is lowercased.
                file = "/sm_common_" + treeName + ".bytes";
                path = DirTool.PersistantPath + file;
                if (!File.Exists(path))
                {
                    return null;
                }
                    
            }
            byte[] data = Encryption.DecodeFile(path);
            BTree tree = SerializeTool.ReadData<BTree>(data);

            // Reached only on a cache miss, so treeName is not yet in the hero's dictionary and
            // Add does not throw.
            if (stateMachineTreeDictionary.ContainsKey(heroName))
            {
                var conditionDictionary = stateMachineTreeDictionary[heroName];
                conditionDictionary.Add(treeName, data);
            }
            else
            {
                stateMachineTreeDictionary.Add(heroName, new Dictionary<string, byte[]>()
                {
                    {treeName,data}
                });
            }
            
            return tree;
        }

        /// <summary>
        /// 将基础迭代变量塞给行为树
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="entity"></param>
        /// <param name="varibleConsign"></param>
        public void AddBasicVariable(BTree tree, KernalEntity entity, BTVaribleConsign varibleConsign = null)
        {
            // A null tree is ignored, which also covers links whose tree was not found.
            if (tree == null)
            {
                return;
            }
            
            // Linked subtrees are filled first with the same entity and consign, so every tree in
            // the link chain sees the same base variables.
            if (tree.mLinkActioList != null)
            {
                for (int i = 0, c = tree.mLinkActioList.Count; i < c; i++)
                {
                    var id = tree.mLinkActioList[i];
                    var action = tree.GetAction(id);
                    if (action is BTLinkTree)
                    {
                        var ac = action as BTLinkTree;
                        AddBasicVariable(ac.LinkTree, entity, varibleConsign);
                    }
                }
            }
            
            // Set even when null, replacing any consign the tree held.
            tree.VaribleConsign = varibleConsign;

            KSkillInfo[] mSkillInfos = entity.Model.SkillStatusInfo.mSkillInfos;
            tree.SetVarible(KBehavior_Variable_Keys.masterID, entity).Hard = true;
            // For a summon, parentMasterID holds the locked parent entity, and masterID holds the
            // summon itself.
            if (entity.EntityType == (int)E_KernalEntityType.SUMMON)
            {
                var KEntityParent = entity.ParentEntity.Lock();
                tree.SetVarible(KBehavior_Variable_Keys.parentMasterID, KEntityParent).Hard = true;
            }
            //技能相关
            if (mSkillInfos.Length >= 1)
            {
                // Slots map by index, mSkillInfos[i] to Skill(i+1): e.g. three skill infos set
                // Skill1 to Skill3 and leave Skill4 to Skill10 unset, and entries past the tenth
                // are ignored.
                var skillId = mSkillInfos[0].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill1, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 2)
            {
                var skillId = mSkillInfos[1].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill2, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 3)
            {
                var skillId = mSkillInfos[2].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill3, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 4)
            {
                var skillId = mSkillInfos[3].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill4, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 5)
            {
                var skillId = mSkillInfos[4].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill5, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 6)
            {
                var skillId = mSkillInfos[5].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill6, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 7)
            {
                var skillId = mSkillInfos[6].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill7, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 8)
            {
                var skillId = mSkillInfos[7].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill8, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 9)
            {
                var skillId = mSkillInfos[8].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill9, skillId).Hard = true;
            }
            if (mSkillInfos.Length >= 10)
            {
                var skillId = mSkillInfos[9].SkillID;
                tree.SetVarible(KBehavior_Variable_Keys.Skill10, skillId).Hard = true;
            }

            // AI ranges are set only for heroes and summons whose config hero id has a row in
            // X_AIParameter; a summon uses its own config, not its parent's.
            if (entity.EntityType == (int) E_KernalEntityType.HERO ||
                entity.EntityType == (int) E_KernalEntityType.SUMMON)
            {
                var heroID = entity.Model.ConfigData.HeroConfig.id;
                if (TBL.X_AIParameter.Data.map.ContainsKey(heroID))
                {
                    var data = TBL.X_AIParameter.Data.map[heroID];
                    // Table values are converted to Fix before being stored.
                    tree.SetVarible(KBehavior_Variable_Keys.AlertRange, Fix.ToFix(data.alertRange)).Hard = true;
                    tree.SetVarible(KBehavior_Variable_Keys.OutOfRange, Fix.ToFix(data.outOfRange)).Hard = true;
                    tree.SetVarible(KBehavior_Variable_Keys.MinShootingRange, Fix.ToFix(data.minShootingRange)).Hard = true;
                    tree.SetVarible(KBehavior_Variable_Keys.ShootingRange, Fix.ToFix(data.shootingRange)).Hard = true;
                    tree.SetVarible(KBehavior_Variable_Keys.CollisionRange, Fix.ToFix(data.collisionRange)).Hard = true;
                    tree.SetVarible(KBehavior_Variable_Keys.SupportRange, Fix.ToFix(data.supportRange)).Hard = true;
                }
            }
        }
    }

    /// <summary>
    /// 基础变量的key值
    /// </summary>
    public class KBehavior_Variable_Keys
    {
        /// <summary>
        /// Keys fall into three ranges: 10001 to 10002 for entities, 10011 to 10020 for skill slots
        /// and 10051 to 10056 for AI ranges, each written by AddBasicVariable.
        /// </summary>
        public const int masterID = 10001;
        public const int parentMasterID = 10002;

        /// <summary>
        /// SkillN equals 10010 + N, e.g. Skill3 is 10013.
        /// </summary>
        public const int Skill1 = 10011;
        public const int Skill2 = 10012;
        public const int Skill3 = 10013;
        public const int Skill4 = 10014;
        public const int Skill5 = 10015;
        public const int Skill6 = 10016;
        public const int Skill7 = 10017;
        public const int Skill8 = 10018;
        public const int Skill9 = 10019;
        public const int Skill10 = 10020;

        public const int AlertRange = 10051;
        public const int OutOfRange = 10052;
        public const int MinShootingRange = 10053;
        public const int ShootingRange = 10054;
        public const int CollisionRange = 10055;
        public const int SupportRange = 10056;
    }
}
