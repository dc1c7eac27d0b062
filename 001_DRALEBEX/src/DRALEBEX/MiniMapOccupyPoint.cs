/*
 * Draws a capture point on the minimap, switching between neutral, friendly and enemy icons and
 * flashing a warning effect when the point turns to the enemy colour. SetOccupyPoint binds an
 * OccupyPointLogic and labels it A, B or C, but only when exactly three points exist, swapping the
 * outer labels under a mirrored camera. Each Update counts down mTimeHelper and redraws only when
 * the point's CurShowEffectType differs from the last state applied. The three icons stay active
 * and are shown or hidden by scale. mStartShowEffect and mTimeHelper together decide when the
 * warning may start, and StopWarningEffect makes it ready to start again.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// 地图战场监控点
    /// </summary>
    public class MiniMapOccupyPoint : MiniMapBasePoint
    {
        public const string RES_PATH = "UI/UIpanel/Battle/Prefab/MiniMapOccupyPoint";

        private Image noTeam;
        private Image myTeam;
        private Image enemy;
        private Text mSignTxt;
        private GameObject mWarningEffcet;

        private OccupyPointLogic mPoint;
        /// <summary>
        /// Seconds left before another warning may start. Update lowers it every frame, and
        /// StartWarningEffectTimer sets it.
        /// </summary>
        private float mTimeHelper;
        /// <summary>
        /// True while no warning is running, meaning a warning may start.
        /// </summary>
        private bool mStartShowEffect = true;
        /// <summary>
        /// Both durations are read from the constant table once, when the instance is constructed.
        /// </summary>
        private LFixed mShowEffectIntervalTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.MiniMap_Tower_Warning_In_Seconds);
        private LFixed mWarningEffectShowTime = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.MiniMap_Tower_WarningShow_Time_In_Seconds);

        /// <summary>
        /// Last state drawn. Release resets it to None.
        /// </summary>
        public OccupyPointLogic.E_PointEffectType mLastShowEffectType;
        public static readonly XPool<MiniMapOccupyPoint> sPool = new XPool<MiniMapOccupyPoint>();
        bool mDisposed;

        protected override void Init()
        {
            noTeam = mObj.GetChildUIScript<Image>("Nothing");
            noTeam.gameObject.SetActive2(true);
            // Scale zero hides the image but keeps its object active. Update later sets scale one
            // on the image for the current state.
            noTeam.gameObject.transform.localScale = Vector3.zero;

            myTeam = mObj.GetChildUIScript<Image>("MyTeam");
            myTeam.gameObject.SetActive2(true);
            myTeam.gameObject.transform.localScale = Vector3.zero;

            enemy = mObj.GetChildUIScript<Image>("Enemy");
            enemy.gameObject.SetActive2(true);
            enemy.gameObject.transform.localScale = Vector3.zero;

            mSignTxt = mObj.GetChildUIScript<Text>("Text");
            // The effect object may be missing, so every use checks it for null.
            mWarningEffcet = mObj.FindChildObj("ui_hit_sce_tishi");
        }

        public void SetOccupyPoint(OccupyPointLogic point)
        {
            mPoint = point;

            // 这里只判断3v3的情况
            if (OccupyPoints.Current.PointsList.Count == 3)
            {
                int index = point.Index;

                // Under a mirrored camera the outer labels swap: index 0 shows "C", index 2 shows
                // "A", and index 1 keeps "B".
                if (GameConfig.MirroredCamera)
                {
                    if (index == 0)
                    {
                        index = 2;
                    }
                    else if (index == 2)
                    {
                        index = 0;
                    }
                }

                // An index outside 0 to 2 leaves the label text unchanged.
                switch (index)
                {
                    case 0:
                        mSignTxt.text = "A";
                        break;
                    case 1:
                        mSignTxt.text = "B";
                        break;
                    case 2:
                        mSignTxt.text = "C";
                        break;
                }
            }
            else
            {
                // With any point count other than three, the label is cleared.
                mSignTxt.text = string.Empty;
            }
        }

        public override void Update()
        {
            if (mPoint != null)
            {
                // The cooldown counts down on every frame, even on frames where the state has not
                // changed.
                mTimeHelper -= Time.deltaTime;

                // Icons are redrawn only when the state changes. After Release resets the stored
                // state to None, a reused point whose logic reports None keeps the scales Release
                // set.
                if (mLastShowEffectType == mPoint.CurShowEffectType)
                {
                    return;
                }

                mLastShowEffectType = mPoint.CurShowEffectType;
                // The label is shown again on every state change, and only the None case hides it.
                mSignTxt.gameObject.SetActive2(true);

                switch (mPoint.CurShowEffectType)
                {
                    case OccupyPointLogic.E_PointEffectType.WHITE:
                        noTeam.gameObject.transform.localScale = Vector3.one;
                        myTeam.gameObject.transform.localScale = Vector3.zero;
                        enemy.gameObject.transform.localScale = Vector3.zero;
                        // The neutral icon gets a dark label, and the coloured icons get a white
                        // one.
                        mSignTxt.color = new Color(4 / 255f, 41 / 255f, 50 / 255f, 1);
                        StopWarningEffect();
                        break;
                    case OccupyPointLogic.E_PointEffectType.BLUE:
                        noTeam.gameObject.transform.localScale = Vector3.zero;
                        myTeam.gameObject.transform.localScale = Vector3.one;
                        enemy.gameObject.transform.localScale = Vector3.zero;
                        mSignTxt.color = Color.white;
                        StopWarningEffect();
                        break;
                    case OccupyPointLogic.E_PointEffectType.RED:
                        noTeam.gameObject.transform.localScale = Vector3.zero;
                        myTeam.gameObject.transform.localScale = Vector3.zero;
                        enemy.gameObject.transform.localScale = Vector3.one;
                        mSignTxt.color = Color.white;
                        // Only RED tries to start the warning, and every other state stops it.
                        StartWarningEffectTimer();
                        break;
                    case OccupyPointLogic.E_PointEffectType.None:
                        mSignTxt.gameObject.SetActive2(false);
                        noTeam.gameObject.transform.localScale = Vector3.zero;
                        myTeam.gameObject.transform.localScale = Vector3.zero;
                        enemy.gameObject.transform.localScale = Vector3.zero;
                        StopWarningEffect();
                        break;
                }
            }
        }

        public override void UpdatePos()
        {
            if (mObj != null && mPoint != null)
            {
                // Position follows the point's transform on each call once map info exists.
                if (MapConfigData.mapInfo != null)
                {
                    Vector3 miniMapPos = MapConfigData.GetMiniMapPos(mPoint.transform);
                    mObj.transform.localPosition = miniMapPos;
                }
            }
        }

        private void StartWarningEffectTimer()
        {
            // Example: the point turns RED with mTimeHelper at 0 and the warning shows. If it
            // turns BLUE 3 seconds later, the warning stops. If it turns RED again at once,
            // mTimeHelper is still 2, so no warning shows until 5 seconds have passed.
            if(mStartShowEffect && mTimeHelper <= 0)
            {
                // The cooldown is a fixed 5 seconds, counted down by Update.
                mTimeHelper = 5;
                mStartShowEffect = false;

                if(null != mWarningEffcet)
                {
                    mWarningEffcet.SetActive2(true);
                }
                // The timeout handle is not kept. StopWarningEffect removes it by callback
                // instead.
                BattleTimer.Instance.LateTimer.SetTimeout(HideWarningEffect, (float)mWarningEffectShowTime);
            }
        }

        private void HideWarningEffect(TimeoutInfo t)
        {  
            if (null != mWarningEffcet)
            {
                mWarningEffcet.SetActive2(false);
            }
        }

        private void StopWarningEffect()
        {
            // Runs only after a warning has started, so repeated stops do nothing.
            if (!mStartShowEffect)
            {
                // The effect is hidden now and its pending timeout removed, so the timeout cannot
                // fire later. Then the warning is made ready to start again.
                HideWarningEffect(null);
                BattleTimer.TryRemoveLateTimerTimeOut(HideWarningEffect);
                mStartShowEffect = true;
            }
        }

        public override void Release()
        {
            base.Release();
            mLastShowEffectType = OccupyPointLogic.E_PointEffectType.None;

            // Release leaves the point looking neutral: the nothing icon at full scale and the
            // team icons at scale zero.
            if (noTeam != null)
            {
                noTeam.gameObject.SetActive2(true);
                noTeam.gameObject.transform.localScale = Vector3.one;
            }

            if (myTeam != null)
            {
                myTeam.gameObject.SetActive2(true);
                myTeam.gameObject.transform.localScale = Vector3.zero;
            }

            if (enemy != null)
            {
                enemy.gameObject.SetActive2(true);
                enemy.gameObject.transform.localScale = Vector3.zero;
            }

            // mPoint is cleared after the instance goes back to the pool. Update and UpdatePos
            // skip work while it is null.
            sPool.Put(this);
            mPoint = null;
        }

        public override void Dispose()
        {
            // A second Dispose call returns here and does nothing.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            base.Dispose();
            noTeam = noTeam.TryDispose();
            myTeam = myTeam.TryDispose();
            enemy = enemy.TryDispose();
            mSignTxt = mSignTxt.TryDispose();
            mPoint = null;
        }
    }
}
