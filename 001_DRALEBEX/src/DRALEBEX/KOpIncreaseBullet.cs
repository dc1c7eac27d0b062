/*
 * An instant action that takes a bullet action from the parent's parameters and overrides its
 * speed, absolute value, radius, scale and maximum distance. Each override is applied only when
 * the configured value is non-zero.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpIncreaseBullet : KInstantAction
    {
        public IncreaseBulletInfo Model;

        public KOpIncreaseBullet() : base()
        {
            Model = new IncreaseBulletInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpIncreaseBullet>(E_KActionType.KOpIncreaseBullet, "单次增强子弹伤害");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as IncreaseBulletInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KOpCommonBullet bullet;
            SetParamValue(parent, Model.Target, out bullet);


            // Zero means "leave as is", so this action cannot set any of these fields to zero.
            if (Model.MoveSpeed != LFixed.zero)
            {
                bullet.SetSpeed(Model.MoveSpeed);
            }

            if (Model.AbsValue != LFixed.zero)
            {
                bullet.SetAbsValue(Model.AbsValue);
            }
            if (Model.BulletRadius != LFixed.zero)
            {
                bullet.SetBulletRadius(Model.BulletRadius);

            }
            if (Model.BulletScale != LFixed.zero)
            {
                bullet.SetBulletScale(Model.BulletScale);
            }

            if (Model.BulletMaxDistance != LFixed.zero)
            {
                bullet.SetBulletMaxDistance(Model.BulletMaxDistance);
            }

        }

        /// <summary>
        /// This action exposes nothing to children; every id gets an empty param.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();

            return rParam;
        }

        protected override void Reset()
        {
            base.Reset(); //always called last
        }


    }
}
