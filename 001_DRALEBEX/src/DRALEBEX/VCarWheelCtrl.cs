/*
 * Animates a car entity. It spins three wheel transforms by the model's car speed and switches the
 * Animator between Idle and Move. Once per entity, it also applies enemy or ally rim keywords to
 * the materials and shows a blue or red range circle. Init caches the wheels and the Animator from
 * the entity's description. The one-time colouring waits in Update until the entity is active and
 * has a model, and Release resets the flags and the action so a pooled instance starts over.
 */
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 车轮滚动控制
    /// </summary>
    public class VCarWheelCtrl : VComponent
    {
        /// <summary>
        /// The value 10 is passed through the fixed-point Fix type and back to float; it multiplies
        /// the model's car speed before that speed is used as a rotation step.
        /// </summary>
        private static readonly float WHEEL_SPEED_MULTIPLE = (float)Fix.ToFix(10);
        private bool Inited;
        private Transform mCarFrontWheel;
        private Transform mCarRearWheel;
        private Transform mCarMidWheel;
        private Quaternion mFrontWheelR;
        private Quaternion mRearWheelR;
        private Quaternion mMidWheelR;
        private const string IDLE = "Idle";
        private const string MOVE = "Move";
        //车辆的当前动作
        private string mCarCurAct = IDLE;
        public string CarCurAct
        {
            get
            {
                return mCarCurAct;
            }
            private set
            {
                mCarCurAct = value;
            }
        }
        public Animator mAnimator { get; set; }
        private bool mIsInited;
        protected override void Init()
        {
            DescInfo descInfo = Entity.Desc;
            mCarFrontWheel = descInfo.CarFrontWheel;
            // The wheels' starting local rotations are cached from the description before anything
            // rotates them.
            mFrontWheelR = mCarFrontWheel.localRotation;
            mCarRearWheel = descInfo.CarRearWheel;
            mRearWheelR = mCarRearWheel.localRotation;
            mCarMidWheel = descInfo.CarMidWheel;
            mMidWheelR = mCarMidWheel.localRotation;
            mCarFrontWheel.localRotation = mFrontWheelR;
            mCarRearWheel.localRotation = mRearWheelR;
            mCarMidWheel.localRotation = mMidWheelR;
            mAnimator = Entity.mGameObject.GetComponent<Animator>();
        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }
        public override void Release()
        {
            base.Release();
            // Release clears Inited, mIsInited, which drives setup in Update, and the action.
            Inited = false;
            mIsInited = false;
            CarCurAct = IDLE;
            Cache.VCarWheelCtrlPool.Put(this);
        }
        public override void Update(float t)
        {
            base.Update(t);
            // Setup waits for an active entity with a model because the team check and the
            // materials need them; the first wheel step runs in the same frame.
            if (!mIsInited && Entity != null && Entity.Model!=null && Entity.Active)
            {
                mIsInited = true;
                ExecuteInited();
            }
            if (mIsInited)
            {
                MoveCarWheel();
            }
        }
        
        private float GetCarRange()
        {
            VGameScene curScene = VMCache.Instance.CurScene;
            if(curScene!=null && curScene.Record != null)
            {
                return curScene.Record.car_range;
            }
            return 0;
        }
        private void ExecuteInited()
        {
            // True when the car is not on the local player's team.
            bool isRedCarTeam = !Entity.Model.IsMyTeamate();
            var mats = Entity.Desc.GetMaterials();
            //高亮敌我着色
            if (mats != null)
            {
                for (int j = 0, jmax = mats.Count; j < jmax; j++)
                {
                    Material mat = mats[j];
                    // Only materials with a _RimColor property are changed. Enemies get _RIM_ON,
                    // _COLOR_ENEMY and _RimColorEnemy with _RimColor off. Allies get _RIM_ON and
                    // _RimColor with both enemy keywords off.
                    if (mat.HasProperty("_RimColor"))
                    {
                        if (isRedCarTeam)
                        {
                            mat.EnableKeyword("_RIM_ON");
                            mat.EnableKeyword("_COLOR_ENEMY");
                            mat.EnableKeyword("_RimColorEnemy");
                            mat.DisableKeyword("_RimColor");
                        }
                        else
                        {
                            mat.EnableKeyword("_RIM_ON");
                            mat.DisableKeyword("_COLOR_ENEMY");
                            mat.EnableKeyword("_RimColor");
                            mat.DisableKeyword("_RimColorEnemy");
                        }
                    }
                }
            }
            // Both children under car_range must exist. Only the matching one is shown, scaled
            // uniformly by the scene's car range, which is 0 without a scene record.
            Transform blueCarRange = Entity.mTransform.Find("car_range/car_range_blue");
            Transform redCarRange = Entity.mTransform.Find("car_range/car_range_red");          
            float carRange = GetCarRange();
            if (isRedCarTeam)
            {
                blueCarRange.gameObject.SetActive2(false);
                redCarRange.gameObject.SetActive2(true);
                redCarRange.localScale = Vector3.one * carRange;
            }
            else
            {
                blueCarRange.gameObject.SetActive2(true);
                redCarRange.gameObject.SetActive2(false);
                blueCarRange.localScale = Vector3.one * carRange;
            }
        }
        private void MoveCarWheel()
        {
            if (mCarFrontWheel != null)
            {
                //此处运算做了一下转换，因为精度问题 导致轮子转速不正确
                float currentSpeed = Entity.Model.CarSpeed;
                currentSpeed *= WHEEL_SPEED_MULTIPLE;
                // Transform.Rotate takes degrees around the local x axis, so with a multiple of 10
                // a car speed of 0.5 turns each wheel 5 degrees every Update. The step is per
                // frame and is not scaled by t.
                mCarFrontWheel.Rotate(Vector3.right * (currentSpeed));
                mCarRearWheel.Rotate(Vector3.right * (currentSpeed));
                mCarMidWheel.Rotate(Vector3.right * (currentSpeed));
                // A scaled speed of zero plays Idle, and any other value plays Move; a negative
                // speed also counts as moving.
                if (currentSpeed == 0)
                {
                    if (CarCurAct != IDLE)
                    {
                        CarCurAct = IDLE;
                        mAnimator.Play(IDLE);
                    }
                }
                else
                {
                    if (CarCurAct != MOVE)
                    {
                        CarCurAct = MOVE;
                        mAnimator.Play(MOVE);
                    }
                }
            }
        }
    }
}
