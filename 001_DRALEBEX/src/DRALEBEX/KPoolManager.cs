/*
 * Holds one shared XPool per pooled type, most of them as public fields that callers use directly.
 * KLogicTransform, KAnimTimeout and KAnimLayer are private and reached through Get and Put pairs
 * that keep an mInPool flag on each object. Get clears the flag. Put sets it and stores the object
 * only if the flag was clear, so putting the same object twice stores it once. Dispose runs once
 * and calls TryDispose on four of the pools.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 全局对象池
    /// </summary>
    public class KPoolManager : IDisposable
    {
        /// <summary>
        /// Public pools have no mInPool guard, so callers must avoid putting the same object back
        /// twice.
        /// </summary>
        public XPool<KActionParam> KActionParam_Pool = new XPool<KActionParam>();
        public XPool<KBattleCardRecord> KBattleCardRecord_Pool = new XPool<KBattleCardRecord>();

        public XPool<List<KOpBuff>> KOpBuffList_Pool = new XPool<List<KOpBuff>>();

        public XPool<List<int>> KIntList_Pool = new XPool<List<int>>();

        /// <summary>
        /// These three pools are private, so objects must go through the Get and Put methods below
        /// to keep mInPool correct.
        /// </summary>
        private XPool<KLogicTransform> KLogicTransform_Pool = new XPool<KLogicTransform>();
        private XPool<KAnimTimeout> KAnimTimeout_Pool = new XPool<KAnimTimeout>();
        private XPool<KAnimLayer> KAnimLayer_Pool = new XPool<KAnimLayer>();



        public XPool<KTalentInfo> KTalentInfo_Pool = new XPool<KTalentInfo>();
        public XPool<KLightBeamHitRecord> KLightBeamHitRecord_Pool = new XPool<KLightBeamHitRecord>();
        public XPool<KPathData> KPathData_Pool = new XPool<KPathData>();

        public XPool<List<KernalEntity>> KernalEntityList_Pool = new XPool<List<KernalEntity>>();
        public XPool<ThreeValue> KThreeValuePool = new XPool<ThreeValue>();

        public XPool<KFireStateStatus.Pair> FireStateStatus_Pair_Pool = new XPool<KFireStateStatus.Pair>();

        public XPool<KOffensiveInfo.OrderedSet.Record> OffensiveInfo_OrderedSet_Record_Pool = new XPool<KOffensiveInfo.OrderedSet.Record>();

        public XPool<ParamCache.Record> ParamCache_Record_Pool = new XPool<ParamCache.Record>();

        public XPool<KPropertyValue> PropertyValue_Pool = new XPool<KPropertyValue>();

        private bool mDisposed;

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if(!mDisposed)
            {
                mDisposed = true;

                // Each field is replaced with whatever TryDispose returns.
                KActionParam_Pool = KActionParam_Pool.TryDispose();
                KBattleCardRecord_Pool = KBattleCardRecord_Pool.TryDispose();
                KOpBuffList_Pool = KOpBuffList_Pool.TryDispose();

                KLogicTransform_Pool = KLogicTransform_Pool.TryDispose();
            }
        }



        public KLogicTransform GetLogicTransform()
        {
            KLogicTransform result = KLogicTransform_Pool.Get();
            // Clearing the flag lets the matching Put accept the object again.
            result.mInPool = false;
            return result;
        }

        public void PutLogicTransform(KLogicTransform l)
        {
            // An object already marked as pooled is ignored, which prevents a double entry.
            if(!l.mInPool)
            {
                l.mInPool = true;
                KLogicTransform_Pool.Put(l);
            }
        }

        public KAnimTimeout GetAnimTimeout()
        {
            KAnimTimeout result = KAnimTimeout_Pool.Get();
            result.mInPool = false;
            return result;
        }

        public void PutAnimTimeout(KAnimTimeout a)
        {
            if(!a.mInPool)
            {
                // Only KAnimTimeout is reset before going back; KLogicTransform and KAnimLayer
                // keep whatever state they last had.
                a.Reset();
                a.mInPool = true;
                KAnimTimeout_Pool.Put(a);
            }
        }

        public KAnimLayer GetAnimLayer()
        {
            KAnimLayer result = KAnimLayer_Pool.Get();
            result.mInPool = false;
            return result;
        }

        public void PutAnimLayer(KAnimLayer a)
        {
            if(!a.mInPool)
            {
                a.mInPool = true;
                KAnimLayer_Pool.Put(a);
            }
        }
    }
}
