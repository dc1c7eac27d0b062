/*
 * Scene component that, on Start, gathers the skill IDs the match needs and asks the battle config
 * manager to load their skill sequences. Start gathers twice: first for the scene model's hero
 * list, then for fixed model IDs chosen by game mode plus, outside network mode, the mode's robot
 * hero. Both lists are treated as hero IDs. For each ID it collects active, passive and summon
 * skills, skipping zeros and duplicates and keeping first-seen order.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 加载序列处理
    /// </summary>
    public class KLoadSequenceConfig : KGameSceneComponent
    {
        /// <summary>
        /// KGameScene.Create sets this before Add, because Start reads it. Left at NONE, no
        /// mode-specific models are added.
        /// </summary>
        public int GameMode = E_GAME_MODE.NONE;

        private bool mDisposed = false;

        public KLoadSequenceConfig()
        {
        }

        public override bool NeedUpdate
        {
            get { return false; }
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
        }
        
        private void LoadSequenceConfig(IList<int> list)
        {
            // A list with IndexOf keeps first-seen order. For example, skills 5, 0, 7, 5 add 5 and
            // then 7.
            List<int> loadedSkillIdSeq = new List<int>();

            Dictionary<int, TBL.X_Hero.Data.Values> heroXtable = TBL.X_Hero.Data.map;

            for (int j = 0, count = list.Count; j < count; j++)
            {
                int heroID = list[j];
                // The record is built only to read this hero's skills, passive skills and summons.
                KBattleUnit.Record record = new KBattleUnit.Record(heroID, j);

                //英雄技能 
                {
                    List<int> skills = record.Skills;

                    for (int i = 0, size = skills.Count; i < size; ++i)
                    {
                        int skillID = skills[i];
                        // 数据为0，不处理
                        if (0 == skillID)
                        {
                            continue;
                        }
                        // 如果加载列表中不包含当前技能ID, 则将技能加载至加载队列
                        if (loadedSkillIdSeq.IndexOf(skillID) == -1)
                        {
                            loadedSkillIdSeq.Add(skillID);
                        }
                    }
                }

                //英雄被动技能
                int[] passivitySkills = record.HeroRecord.passivity_skill;
                for (int i = 0, size = passivitySkills.Length; i < size; ++i)
                {
                    int skillID = passivitySkills[i];
                    // 数据为0，不处理
                    if (0 == skillID)
                    {
                        continue;
                    }
                    // 如果加载列表中不包含当前技能ID, 则将技能加载至加载队列
                    if (loadedSkillIdSeq.IndexOf(skillID) == -1)
                    {
                        loadedSkillIdSeq.Add(skillID);
                    }
                }

                //召唤物技能
                List<TBL.X_Hero.Data.Values> summonList = record.SummonList;
                // Heroes without summons have a null list and add nothing here.
                if(summonList!=null)
				for(int i = 0 , Count = summonList.Count ; i < Count ; i++)
                {
                    TBL.X_Hero.Data.Values summonItem = summonList[i];
                    int[] sskills = summonItem.skill;
                    for(int k = 0, cont = sskills.Length; k < cont; k++)
                    {
                        int skillId =sskills[k];
                        if (0 == skillId)
                        {
                            continue;
                        }
                        // 如果加载列表中不包含当前技能ID, 则将技能加载至加载队列
                        if (loadedSkillIdSeq.IndexOf(skillId) == -1)
                        {
                            loadedSkillIdSeq.Add(skillId);
                        }
                    }
                }
            }

            // 没有数据需要加载
            if (loadedSkillIdSeq.Count > 0)
            {
                KBattleConfigManager skillManager = KernalCache.Instance.BattleConfigManager;
                // Each call loads only its own list, and the duplicate check starts fresh, so the
                // second call in Start may pass IDs that the first already loaded.
                skillManager.LoadSkillSequence(loadedSkillIdSeq);
            }
        }

        public override void Start()
        {
            IList<int> list = Scene.Model.GetHeroRecordList();
            // 加载英雄技能
            LoadSequenceConfig(list);

            // 创建预加载序列， 这些数据放在一张表中
            List<int> loadModelIdSeq = new List<int>();
            //boss单独处理
            switch (GameMode)
            {
                default:
                    break;
                case E_GAME_MODE.ESCORT_TOWER:
                    loadModelIdSeq.Add(200001);	// 达拉斯
                    loadModelIdSeq.Add(300002);	// 火头军
                    break;
                case E_GAME_MODE.THREE_ESCORT_TOWER:
                case E_GAME_MODE.RANK_THREE_ESCORT_TOWER:
                    loadModelIdSeq.Add(200001);
                    loadModelIdSeq.Add(300003);	// 火炮
                    break;
                case E_GAME_MODE.THREE_ROAD_DESTROY_TOWER:
                    loadModelIdSeq.Add(300005);	// 火车
                    loadModelIdSeq.Add(300006);	// 地堡
                    loadModelIdSeq.Add(300007);	// 自动机枪
                    break;
            }
			//试玩模式不需要加载这个
			if(!VMConfig.NetworkMode){
				// Outside network mode, the robot hero for this mode is appended so its skills
				// load too.
				loadModelIdSeq.Add(GameConfig.GetRobotHeroID(GameMode));
			}
            // The model IDs go through the same path as heroes; if nothing was added, nothing is
            // loaded.
            LoadSequenceConfig(loadModelIdSeq);
        }

        public override int Type
        {
            get { return E_KGameSceneComponentType.KLoadSequenceConfig; }
        }
    }
}
