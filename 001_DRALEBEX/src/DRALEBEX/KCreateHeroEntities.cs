/*
 * Scene component that spawns the match's hero entities in Start, which runs as soon as KGameScene
 * adds it. Start reads the hero ID list from the scene model and walks it by index alongside
 * VMConfig.HeroInfo.VecRecord, so that list must hold at least as many entries. Each hero goes to
 * the next unused spawn point of its camp, with its height taken from the scene's map height data.
 * After all heroes are created, passive actions are built for every hero in the entity manager.
 * CreateGuideEnemy separately places one robot enemy from the temporary record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DRALEBEX
{
    public class KCreateHeroEntities : KGameSceneComponent, IDisposable
    {
        private bool mDisposed = false;

        public KCreateHeroEntities()
        {
        }

        public override bool NeedUpdate
        {
            // Returning false keeps this component out of KGameScene's per-frame update list; all
            // of its work happens in Start.
            get { return false; }
        }

        public override int Type
        {
            get { return E_KGameSceneComponentType.KCreateHeroEntities; }
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
        }

        /// <summary>
        /// L[j] is the hero ID and VecRecord[j] is its server record. The index j goes into the
        /// battle record and is also the factory's first argument, the slot CreateGuideEnemy fills
        /// with record.EntityID.
        /// </summary>
        void CreatePVPTeam(IList<int> L)
        {
            KernalCache kernalCache = KernalCache.Instance;
            KEntityManager entitiesManager = kernalCache.EntitiesManager;
            KernalFactory factory = kernalCache.Factory;

            MatchHeroInfo svrInfo = VMConfig.HeroInfo;
            List<MatchHeroInfo.Record> VecRecord = svrInfo.VecRecord;

            BornPosInfo bornPos = kernalCache.BornPosData;

            int aCampBornCount = 0;
            int bCampBornCount = 0;
            for (int j = 0, count = L.Count; j < count; j++)
            {
                MatchHeroInfo.Record hr = VecRecord[j];

                // Team 0 spawns at teamA0; any other LogicTeamID uses teamB0.
                bool isA = (hr.LogicTeamID == 0);
                List<BornPosInfo.TransformData> borns = isA ? bornPos.teamA0 : bornPos.teamB0;

                // Each camp counts separately, so spawn points fill in order. For example, records
                // with teams 0, 1, 0 get A[0], B[0] and A[1].
                int bornIndex = 0;
                if (isA)
                {
                    aCampBornCount++;
                    bornIndex = aCampBornCount - 1;
                }
                else
                {
                    bCampBornCount++;
                    bornIndex = bCampBornCount - 1;
                }

                if (borns.Count <= bornIndex)///防止英雄数量大于出生点数量，如果越界，跳到下一个循环
                {
                    continue;
                }

                //英雄ID
                int heroID = L[j];

                //实体记录
                KBattleUnit.Record record = new KBattleUnit.Record(heroID, j);
                int mID = record.HeroID;

                // In trained mode, only index 0 keeps the server's robot settings. Every other
                // slot becomes a local robot at AI level 0.
                if (VMConfig.TrainedMode && j != 0)
                {
                    ///改为本地构建机器人：
                    record.IsRobot = true;
                    record.AILevel = 0;
                }
                else
                {
                    record.IsRobot = (hr.SvrInfo.match_role.is_robot == 1);
                    record.AILevel = hr.SvrInfo.match_role.ai_level;
                }

                record.AssistAimType = hr.SvrInfo.game_role.setting_auto_target;

                //创建出生实体
                KernalEntity e = factory.CreateHeroEntity(j, mID, hr.LogicTeamID, record, hr);

                BornPosInfo.TransformData t = borns[bornIndex];
                {
                    //坐标修正
                    t.Pos.y = kernalCache.Scene.mMapHypsogramInfo.GetHeight(t.Pos.x, t.Pos.z);

                    //赋值坐标
                    e.Transform.position = t.Pos;
                    // The angle is truncated to int before the rotation is built.
                    e.Transform.rotation = new Rot((int)t.Angle);
                }
            }

            // This runs only after the loop, so every hero already exists. It walks all heroes in
            // the entity manager, not only the ones created above.
            XFragmentList<KeyValue<int, KernalEntity>> ls = entitiesManager.Heros.GetList();
            for (int j = 0, count = ls.Count; j < count; j++)
            {
                KernalEntity value = ls[j].value;
                value.Model.SkillStatusInfo.CreatePassiveActions();
            }

        }

        /// <summary>
        /// 创建一个新手引导时候的敌人
        /// </summary>
        public void CreateGuideEnemy(Vec3 position)
        {
            MatchHeroInfo.Record hr = VMConfig.HeroInfo.TempRecord;
            // Without a TempRecord the call does nothing.
            if (hr != null)
            {

                //实体记录
                KBattleUnit.Record record = new KBattleUnit.Record((int)hr.BattleInfo.hero_id, hr.ID);
                record.IsRobot = true;
                record.AILevel = 0;

                //创建出生实体
                KernalCache kernalCache = KernalCache.Instance;
                // An entity with the same ID is reused, so repeated calls move the same enemy
                // instead of creating another.
                KernalEntity e = kernalCache.EntitiesManager.FindEntityByID(record.EntityID);
                if (e == null)
                {
                    e = kernalCache.Factory.CreateHeroEntity(record.EntityID, record.HeroID, hr.LogicTeamID, record, hr);
                }
                //复活数据 复活倒计时
                e.Model.ResurgenceInfo.SetCanRelive(false);
                e.Transform.position = position;
            }
        }

        public override void Start()
        {
            KGameSceneModel model = Scene.Model;
            IList<int> list = model.GetHeroRecordList();
            // The model's list is read at the moment KGameScene.Add starts this component.
            CreatePVPTeam(list);
        }
    }
}
