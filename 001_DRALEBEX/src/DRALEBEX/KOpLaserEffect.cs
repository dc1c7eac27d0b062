/*
 * Shows a laser effect that starts at an entity taken from the parent and points along a rotation
 * from the parent. Its length is set to the first thing a swept circle of Model.BulletRadius hits,
 * up to a maximum range. Start creates the effect, optionally attaches it, prepares the checker
 * and places the beam once. UpdateSelf repeats the placement only when Model.IsUpdate is set and
 * never finishes by itself. OnScane decides from the Model flags which contents stop the beam, and
 * Reset releases the checker and the effect.
 */
using System;
using DRALEBEX;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 激光原子
    /// </summary>
    public class KOpLaserEffect : KBaseAction
    {
        public LaserEffectActionInfo Model;
        private KernalEntity desc; //记录初始目标（绑点和基础位置来源）
        private KernalEntity laserEffect;
        private KCircleInfo mChecker;
        Func<KPhys.ContentList, Vec3, bool> mOnScane;

        /// <summary>
        /// Preset to the far end before each scan, so when nothing stops the beam it keeps its full
        /// length.
        /// </summary>
        private Vec3 hitPoint;

        public KOpLaserEffect():base()
        {
            Model = new LaserEffectActionInfo();
            this.SetEditorInfo(Model);
            // Bound once here so every scan reuses the same delegate.
            mOnScane = OnScane;
        }
    
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpLaserEffect>(E_KActionType.KOpLaserEffect, "激光效果");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as LaserEffectActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        private void InitParam(KBaseAction parent)
        {
            this.SetParamValue<KernalEntity>(parent, Model.StartPos, out desc);
            //放技能者的阵营ID（凯妮莎可能替身2个值不一样） Caster.TeamID 应该一直是本体的TEAMID
            int teamdId = SkillInfo.Entity.Model.TeamID;
            laserEffect = KCache.Factory.CreateSkillEntity(Model.LaserEffect, SkillInfo.GetCasterSkinID, teamdId, SkillInfo.Entity);
            // A negative BindIndex leaves the effect unattached; otherwise the attach point is
            // BindIndex + 100, so index 2 uses point 102.
            if (Model.BindIndex >= 0)
            { 
                laserEffect.AttachTo(desc, Vec3.zero, Rot.identity, ((byte)(Model.BindIndex + 100)), 0, false);
                laserEffect.Transform.localScale = Vec3.one;
            }
            mChecker = KCircleInfo.Get();
            KLogicTransform Ltf = mChecker.mLogicTransform;
            Ltf.localScale = Vec3.one;
            mChecker.radius = Model.BulletRadius;
            mChecker.CalculatePoints();
            SetPos(parent);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            desc = null;
            if (mChecker != null)
            {
                mChecker.Release();
                mChecker = null;
            }
            this.ReleaseSkillEntity(ref laserEffect, true);
        }

        protected override KActionResult UpdateSelf()
        {
            if (Model.IsUpdate)
            {
                // Passes null as the parent, so each tick re-reads the anchor's position and the
                // direction without a parent action.
                SetPos(null);
            }
            return KActionResult.CONTINUE;
        }

        private void SetPos(KBaseAction parent)
        {
            KLogicTransform ltf = desc.Transform;
            Rot rotation;
            SetParamValue_Rot(parent, Model.Direction, out rotation);
            Vec3 startPos = ltf.position;
            // The start is flattened to ground height before the offset is applied.
            startPos.y = LFixed.zero;
            startPos = startPos + rotation * Model.StartDelta_V3;
            LFixed maxLength = GetRange(Model.MaxLength,Model.DestroyDistanceType);
            // The forward start offset is subtracted so the beam tip stays at MaxLength from the
            // anchor; for example, MaxLength 10 and an offset Z of 1 start the ray 1 ahead and
            // sweep 9.
            maxLength = maxLength - Model.StartDelta_V3.z;
            Vec3 endPos = startPos + rotation*Vec3.forward*maxLength;
            hitPoint = endPos;
            KBaseAction.KCache.Phys.ScaneR(mChecker, startPos, endPos, mOnScane, LFixed._03, -1);
            // Only horizontal distance counts toward the length, and the cast truncates it; a hit
            // 4.7 away gives a Z scale of 4.
            Vec3 endPosTemp = hitPoint -startPos;
            endPosTemp.y = LFixed.zero;
            LFixed newLength = endPosTemp.fastMagnitude;
            laserEffect.Transform.localScale = new Vec3(1,1,(int)newLength);
        }

        /// <summary>
        /// Entities stop the beam only when active and attackable and when hitFriend or hitEnemy
        /// matches their team against the skill owner's team; walls stop it by hitWall, sunken
        /// areas by hitSunfence, and edges always stop it.
        /// </summary>
        private bool OnScane(KPhys.ContentList L, Vec3 hitPos)
        {
            for (int i = 0, imax = L.Count; i < imax; i++)
            {
                KPhys.Content content = L[i];
                KTrigger target = content.Target;
                if (target != null)
                {
                    switch (target.Tag)
                    {
                        case E_TagI.ENTITY:
                            KernalEntity targetEntity = target.Entity;
                            if (targetEntity != null && targetEntity.IsActiveEntity)
                            {
                                if (Model.hitFriend && targetEntity.CanBeAttacked && targetEntity.Model.TeamID == SkillInfo.Parent.TeamID)
                                {
                                    hitPoint = hitPos;
                                    return true;
                                }
                                else if (Model.hitEnemy && targetEntity.CanBeAttacked && targetEntity.Model.TeamID != SkillInfo.Parent.TeamID)
                                {
                                    hitPoint = hitPos;
                                    return true;
                                }
                            }
                            // An entity that does not match falls through to the next content, so
                            // the beam passes it.
                            break;
                        case E_TagI.WALL:
                            if (Model.hitWall)
                            {
                                hitPoint = hitPos;
                                return true;
                            }
                            break;
                        case E_TagI.SUNKEN:
                            if (Model.hitSunfence)
                            {
                                hitPoint = hitPos;
                                return true;
                            }
                            break;
                        case E_TagI.EDGE:
                            {
                                hitPoint = hitPos;
                                return true;
                            }
                    }
                }
            }
            return false;
        }
    }
}
