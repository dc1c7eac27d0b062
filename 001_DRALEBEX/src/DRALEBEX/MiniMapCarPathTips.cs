/*
 * Shows a short-lived, pooled path hint on the minimap. Get picks the guide prefab when an
 * in-battle guide is running and VMConfig.GuideTime is false, and the normal line animation
 * otherwise, then loads it into a pooled instance. Start shows the object and arms a timer; the
 * timer's callback disposes its handle and releases the instance back to s_Pool.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class MiniMapCarPathTips : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapLineAnimation";
        public const string GUIDE_RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapLine2Animation";
        static readonly XPool<MiniMapCarPathTips> s_Pool = new XPool<MiniMapCarPathTips>();

        TimeoutInfo mTi;

        public static MiniMapCarPathTips Get()
        {
            var guide = SimpleSingleton<GuideManager>.Instance.IsInBattleGuide && !VMConfig.GuideTime;
            var path = guide ? GUIDE_RES_PATH : RES_PATH;
            var cmp = s_Pool.Get();
            cmp.InitResources(path, false);
            return cmp;
        }

        public override void UpdatePos()
        {
            base.UpdatePos();
        }

        public override void Release()
        {
            base.Release();
            s_Pool.Put(this);
        }

        public override void SetBigMapSize()
        {
            base.SetBigMapSize();
        }

        public override void Start()
        {
            base.Start();

            mObj.SetActive2(true);

            // The lifetime comes from constant entry 1 as a fixed-point value and is cast to float
            // for the timer.
            LFixed lifeTime = E_ConstantValue.GetFloatLFixedValue(1);
            mTi = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnTimeoutToRemove, (float)lifeTime);
        }

        public void SetPos(Vector3 pos)
        {
            if (null == mObj)  //这里的 判断 单纯 做一个判断 防止空物体
            {
                return;
            }

            // The world position is converted to minimap-local coordinates, so callers pass world
            // space.
            mObj.transform.localPosition = MapConfigData.GetMiniMapPos(pos);
        }

        public override void SetTipsSize(bool isSmallMap)
        {
            base.SetTipsSize(isSmallMap);
        }

        void OnTimeoutToRemove(TimeoutInfo ti)
        {
            // Clearing mTi before Release means a reused instance starts with no stale timer
            // handle.
            mTi = mTi.TryDispose();
            Release();
        }
    }
}
