/*
 * Holds one decoded snapshot of the game state for a frame: two frame counters, the visible entity
 * models, the pending events, a scene-specific data block and a battle report. Decode reads these
 * parts from a binary stream in that order, and Encode writes them in the same order, so the two
 * methods must stay in step. During Decode the list entries are taken from shared object pools.
 * They go back through Release whenever a list is emptied, so one instance can be reused frame
 * after frame by calling Clear before each Decode.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
    public class FullStatusModel : IEncodable
    {
        public int CurFrame;
        public int ServerFrame;
        public List<ViewEntityModel> mVecView;
        public List<EventData> mVecEventData;
        public VMSceneData mSceneData;
        public VMBattleReportData mBattleReport;

        /// <summary>
        /// The int picks which scene data subclass is built, and both lists start empty so that
        /// Decode and Clear never meet a null list right after construction.
        /// </summary>
        public FullStatusModel(int e)
        {
            mVecView = new List<ViewEntityModel>();
            mVecEventData = new List<EventData>();
            CreateSceneData(e);
        }

        /// <summary>
        /// Puts the instance back in an empty state for reuse: list entries are released to their
        /// pools before the lists are cleared, while the scene data and the report keep their
        /// objects and are reset in place.
        /// </summary>
        public void Clear()
        {
            CurFrame = 0;
            ServerFrame = 0;
            //释放VMEntities缓存的玩家数据
            ReleaseList(mVecView);
            //释放VecEvent中的事件
            ReleaseList(mVecEventData);
            mSceneData.Reset();
            mBattleReport.Reset();
        }

        public void SetCurFrame(int curFrame)
        {
            this.CurFrame = curFrame;
        }

        public void SetServerFrame(int serverFrame)
        {
            this.ServerFrame = serverFrame;
        }

        public void ReleaseVecEventData()
        {
            ReleaseList(mVecEventData);
        }

        /// <summary>
        /// Maps the scene type to its scene data class; for example 7 gives VMCarSceneData and 6
        /// gives VMThreeEscortTowerSceneData, while a value not listed, such as 1 or 3, falls back
        /// to the base VMSceneData, and every type gets a new battle report.
        /// </summary>
        void CreateSceneData(int e)
        {
            mBattleReport = new VMBattleReportData();
            switch(e)
            {
                case 4:
                case 7:
                case 9:
                case 11:
                case 12:
                mSceneData = new VMCarSceneData();
                break;
                case 5:
                mSceneData = new VMEscortTowerSceneData();
                break;
                case 6:
                case 8:
                mSceneData = new VMThreeEscortTowerSceneData();
                break;
                case 2:
                mSceneData = new VMFightSceneData();
                break;
                case 10:
                mSceneData = new VMGemStoneFightSceneData();
                break;
                case 13:
                mSceneData = new VMKingSceneData();
                break;
                case 14:
                mSceneData = new VMThreeRoadDestroyTowerData();
                break;
                default:
                mSceneData = new VMSceneData();
                break;
            }
        }

        /// <summary>
        /// Expects the stream to sit at the start of a frame; a count of zero or less leaves that
        /// list empty, and any entries already held are released before new ones are added, so
        /// nodes from the previous decode go back to their pool.
        /// </summary>
        public void Decode(BinaryReader In)
        {
            CurFrame = In.ReadInt32();
            ServerFrame = In.ReadInt32();

            // object pool
            KVDataPool dataPool = SimpleSingleton<VMCache>.Instance.DataPool;
            BloodEntityModel.Pool bloodPool = dataPool.BloodPool;
            ViewEntityModel.Pool viewPool = dataPool.ViewPool;
            TransCtrlModel.Pool transPool = dataPool.TransPool;

            // 通知增加能被客户端看到的实体
            int vecViewCnt = In.ReadInt32();
            if (vecViewCnt > 0)
            {
                if (mVecView == null)
                {
                    mVecView = new List<ViewEntityModel>(vecViewCnt);
                }
                ReleaseList(mVecView);
                // Each view model comes from the view pool and decodes its own bytes, so the
                // stream must hold exactly vecViewCnt encoded models at this point.
                for (int i = 0; i < vecViewCnt; ++i)
                {
                    // view object model
                    ViewEntityModel addModel = viewPool.GetNode();
                    addModel.Decode(In);
                    mVecView.Add(addModel);
                }
            }
            else
            {
                ReleaseList(mVecView);
            }

            // 更新事件
            int eventCnt = In.ReadInt32();
            if (eventCnt > 0)
            {
                if (mVecEventData == null)
                {
                    mVecEventData = new List<EventData>(eventCnt);
                }
                ReleaseList(mVecEventData);
                for (int i = 0; i < eventCnt; i++)
                {
                    // Each event starts with a type byte and the entity id; the type picks the
                    // node, and when no node is returned the event is not added to the list.
                    byte eventType = In.ReadByte();
                    int entity = In.ReadInt32();
                    EventData EVT = E_EventDataType.VGetNode(eventType);
                    if (EVT != null)
                    {
                        EVT.SetEntityId(entity);
                        EVT.Decode(In);
                        mVecEventData.Add(EVT);
                    }
                }
            }
            else
            {
                ReleaseList(mVecEventData);
            }

            // Scene data and the battle report follow the two lists and decode into the objects
            // that already exist.
            mSceneData.Decode(In);

            mBattleReport.Decode(In);
        }

        /// <summary>
        /// Calls Release on each element, reading Count only once, then clears the list; a null
        /// list is ignored.
        /// </summary>
        void ReleaseList<T>(List<T> L) where T : IReleaseable
        {
            if (L != null)
            {
                for (int i = 0, count = L.Count; i < count; ++i)
                {
                    L[i].Release();
                }
                L.Clear();
            }
        }

        public void Encode(BinaryWriter Out)
        {
            Out.Write(CurFrame);
            Out.Write(ServerFrame);
            // A null list is written as count 0, which Decode reads back as an empty list.
            if (mVecView != null)
            {
                int vecViewCount = mVecView.Count;
                Out.Write(vecViewCount);
                for (int i = 0; i < vecViewCount; ++i)
                {
                    mVecView[i].Encode(Out);
                }
            }
            else
                Out.Write(0);


            if (mVecEventData != null)
            {
                int vecEventDataCount = mVecEventData.Count;
                Out.Write(vecEventDataCount);
                for (int i = 0; i < vecEventDataCount; ++i)
                {
                    EventData v = mVecEventData[i];
                    Out.Write(v.Type);
                    Out.Write(v.EntityId);
                    v.Encode(Out);
                }
            }
            else
                Out.Write(0);

            mSceneData.Encode(Out);

            mBattleReport.Encode(Out);
        }
    }
}
