/*
 * Ends a step once an occupy goal is reached, checking each late-timer update. DoGuide shows the
 * top tip, copies battle_mode and percent_value, and casts the frame's scene data to three scene
 * types. For mode 9 it also speeds up occupation. OnUpdates picks the check by mode: team A's
 * percent in the car data for modes 4 and 9, the same percent in the three-escort data for mode 6,
 * or the occupy-end flag for mode 5. Any other mode never ends through OnUpdates. EndGuide removes
 * the update and clears all state before the base runs.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary> 教学关引导：占取目标时 </summary>
    public class OccupySuccessGuideObserve : BaseViewGuideObserve
    {
        private int mode = 0;   // 当前关卡方式
        private int value = 0;  // 需要结束的数值
        private VMCarSceneData sceneCarData;
        private VMThreeEscortTowerSceneData sceneThreeData;
        private VMEscortTowerSceneData sceneEscortData;

        public OccupySuccessGuideObserve()
            : base()
        {
        }

        public override void EndGuide(bool playNext = true)
        {
            // The update is removed before the fields are cleared, so OnUpdates never runs against
            // cleared state.
            BattleTimer.TryRemoveLateTimerHandler(OnUpdates);
            mode = 0;
            value = 0;
            sceneCarData = DisposeExt.TryDispose(sceneCarData);
            sceneThreeData = DisposeExt.TryDispose(sceneThreeData);
            sceneEscortData = DisposeExt.TryDispose(sceneEscortData);
            base.EndGuide(playNext);
        }

        protected override void DoGuide()
        {
            NewGuideTopView.Instance.ShowGuide(mConfig);
            mode = mConfig.battle_mode;
            value = mConfig.percent_value;

            GameViewData viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (viewData != null && viewData.CurFrameBuffer != null)
            {
                // Each as-cast gives null unless the scene data is of that type, and OnUpdates
                // checks for null before use.
                sceneCarData = viewData.CurFrameBuffer.mSceneData as VMCarSceneData;
                sceneThreeData = viewData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
                sceneEscortData = viewData.CurFrameBuffer.mSceneData as VMEscortTowerSceneData;
            }

            // 特殊情况
            if (mode == 9)
            {
                // 占点反击要让占点速度变得特别快（3秒）
                ChangeOccupySpeed();
            }


            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdates);
        }

        private bool OnUpdates(float t)
        {
            switch (mode)
            {
                // 争夺3V3-推车 & 无尽-推车
                case 4:
                // 3V3-决斗模式
                case 9:
                    if (sceneCarData != null && sceneCarData.OccupyPointsData != null)
                    {
                        // 蝎子战场和推车本地为部份数
                        float value = sceneCarData.OccupyPointsData.Point_TeamA_P;
                        // The percent is floored and capped at 100, e.g. 63.8 gives 63 and 120.5
                        // gives 100; with percent_value 60 the step ends at 63. The local value
                        // shadows the field, so the goal is read as this.value.
                        int data = Mathf.FloorToInt(value) > 100 ? 100 : Mathf.FloorToInt(value);
                        if (data >= this.value)
                        {
                            EndGuide();
                            return true;
                        }
                    }
                    break;
                // 争夺3V3-占点
                case 6:
                    // Cases 5 and 6 read the scene field matching their own scene type.
                    if (sceneThreeData != null && sceneThreeData.OccupyPointsData != null)
                    {
                        // 当数值大于后切换UI组件，避免数值超过
                        float threeValue = sceneThreeData.OccupyPointsData.Point_TeamA_P;
                        int threeData = Mathf.FloorToInt(threeValue) > 100 ? 100 : Mathf.FloorToInt(threeValue);
                        if (threeData >= this.value)
                        {
                            EndGuide();
                            return true;
                        }
                    }
                    break;
                // 守塔
                case 5:
                    // Mode 5 ignores percent_value and waits only for IsOccupyEnd.
                    if (sceneEscortData != null && sceneEscortData.OccupyPointsData != null && sceneEscortData.OccupyPointsData.IsOccupyEnd)
                    {
                        EndGuide();
                        return true;
                    }
                    break;
            }
            return false;
        }

        private void ChangeOccupySpeed()
        {
            // The speed comes from the GUIDE_OCCPY_SPEED constant and is set before the update
            // handler is added.
            LFixed occupySpeed = E_ConstantValue.GetFloatLFixedValue(E_ConstantValue.GUIDE_OCCPY_SPEED);
            VExtUtils.SetOccupySpeed(occupySpeed);
        }
    }
}
