/*
 * Turns a target entity into another model for a limited time. Start first checks whether the
 * target may be changed. It then swaps the target's displayed view, moves it to the terrain
 * height, adds an HP ratio element and two buffs, and registers with the target's notifier.
 * UpdateSelf ends the action with timing 2 when During elapses or the main buff is gone, while a
 * "1" notification ends it with timing 1. Reset removes the buffs and the registration but leaves
 * the HP ratio element, whose id GetParentActionParam exposes for KOpPipResetView to remove.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpPipChangeView : KBaseAction
    {
        public PipChangeViewActionInfo Model;
        private KernalEntity mTarget;
        /// <summary>
        /// Id returned by AddHpRatioElement in Start. It is kept so another action can remove that
        /// element, because Reset does not.
        /// </summary>
        private int mHpID;
        /// <summary>
        /// Set by the timeout, the buff check or a "1" notification. UpdateSelf returns FINISHED on
        /// its next run once this is true, and Reset clears it.
        /// </summary>
        private bool mFinshed;
        /// <summary>
        /// Elapsed time, advanced by GameConfig.FTime on each UpdateSelf and compared with
        /// Model.During.
        /// </summary>
        private LFixed mTime = LFixed.zero;

        public KOpPipChangeView()
        {
            Model = new PipChangeViewActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpPipChangeView>(E_KActionType.KOpPipChangeView, "KOpPipChangeView阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as PipChangeViewActionInfo;
        }

        /// <summary>
        /// Messages arrive through the registration made in Start. Type "1" ends the action, and
        /// the base handler still receives the message afterwards.
        /// </summary>
        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "1":
                    OnTargetDead();
                    break;
            }
            base.OnMessage(ref e);
        }

        /// <summary>
        /// Marks the action finished and fires timing 1 at once. For an entity of type 5 the
        /// display is also hidden.
        /// </summary>
        private void OnTargetDead()
        {
            mFinshed = true;
            EventTiming(1);

            if (mTarget.EntityType == 5)
            {
                KDisplayComponent display = mTarget.KDisplay;
                display.SetActive(false);
            }
        }

        /// <summary>
        /// Picks the model variant for GameConfig.HeroModelQuality. At quality 2, PipChicken_Game_L
        /// in the name becomes PipChicken_Game_H; at any other quality the swap runs the other way.
        /// A name containing neither comes back unchanged.
        /// </summary>
        string TmpProcessResName(string name)
        {
            if (GameConfig.HeroModelQuality == 2)
            {
                name = name.Replace("PipChicken_Game_L", "PipChicken_Game_H");
            }
            else
            {
                name = name.Replace("PipChicken_Game_H", "PipChicken_Game_L");
            }
            return name;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.ParamTarget))
            {
                // mTarget is kept even when a guard below returns early. The main buff is then
                // missing, so the first UpdateSelf fires timing 2 and finishes.
                this.SetParamValue<KernalEntity>(parent, Model.ParamTarget, out mTarget);
                string ModelName = Model.GetModelPathBySkinID(this.SkillInfo.GetCasterSkinID);
                ModelName = TmpProcessResName(ModelName);
                if (mTarget != null && StringExt.Filled(ModelName))
                {
                    KernalEntityModel om = mTarget.Model;

                    // A target that already carries the buff is left alone, so a second change is
                    // not applied on top of the first.
                    if (om.AllBuffs.HasBuff(Model.BuffID))
                        return;

                    KEntityStateInfo state = om.EntityStateInfo;
                    if (om.HP.IsDead || state.Invincible || state.InvincibleHit || state.Immune)
                        return;

                    // The listed entity types are never changed. Type 5 is changed only when its
                    // hero config TypeID is 0, and every other type falls through.
                    switch (mTarget.EntityType)
                    {
                        case 2:
                        case 3:
                        case 4:
                        case 6:
                        case 7:
                        case 8:
                        case 10:
                        case 11:
                        case 12:
                            return;
                        case 5:
                            if (om.ConfigData.HeroConfig.TypeID != 0)
                                return;
                            break;
                    }

                    KDisplayComponent display = mTarget.KDisplay;
                    if(display != null)
                    {
                        display.ChangeView(ModelName.ResToInt());
                        mTarget.KAnim.Decision.PlayDefault();
                    }

                    // After the view change, the y coordinate is replaced with the height map
                    // value at the same x and z.
                    KLogicTransform transform = mTarget.Transform;
                    MapHypsogramInfo mapInfo = KernalCache.Instance.Scene.mMapHypsogramInfo;
                    Vec3 pos = transform.position;
                    pos.y =  mapInfo.GetHeight(pos.x, pos.z);
                    transform.position = pos;

                    // The element value is HpRatio minus 100, so an HpRatio of 60 adds -40. The
                    // returned id is stored for removal later.
                    mHpID = mTarget.Model.HP.AddHpRatioElement(Model.HpRatio - LFixed._100, 4);
                    // This registration is what lets OnMessage receive the "1" notification; Reset
                    // removes it.
                    mTarget.KNotifier.Regist("1", this);

                    AddBuff(Model.BuffID, mTarget);
                    AddBuff(Model.DecSpeedBuffID, mTarget);
                }
            }
        }

        /// <summary>
        /// ID1 returns the target entity and ID2 the HP ratio element id. Any other id gives an
        /// empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case (int)PipConst.ReturnID.ID1:
                    param.O = mTarget;
                    break;
                case (int)PipConst.ReturnID.ID2:
                    param = mHpID;
                    break;
                default:
                    break;
            }
            return param;
        }

        /// <summary>
        /// Removes both buffs and the notifier registration from the target. It then clears the
        /// timer and the finished flag so the action can run again.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            if (mTarget != null)
            {
                RemoveBuff(mTarget,Model.BuffID);
                RemoveBuff(mTarget,Model.DecSpeedBuffID);

                mTarget?.KNotifier.Remove("1", this);
                mTarget = null;
            }
            mFinshed = false;
            mTime = LFixed.zero;
        }

        /// <summary>
        /// Checks elapsed time against During first, then whether the main buff is still present;
        /// either one fires timing 2. While the action runs, the display's old view position is
        /// updated each step.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            mTime += GameConfig.FTime;
            if (mTime >= Model.During)
            {
                EventTiming(2);
                mFinshed = true;
            }
            if (mTarget != null)
            {
                var om = mTarget.Model;
                if (!om.AllBuffs.HasBuff(Model.BuffID))
                {
                    EventTiming(2);
                    mFinshed = true;
                }
            }
            if (mFinshed)
            {
                return KActionResult.FINISHED;
            }

            if (mTarget != null)
            {
                KDisplayComponent display = mTarget.KDisplay;
                if (display != null)
                    display.UpdateOldViewPos();
            }
            return KActionResult.CONTINUE;
        }
    }
}
