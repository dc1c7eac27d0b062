/*
 * Drives a view entity's transform from its logic model each frame, either by smoothing toward a
 * dead-reckoned position or by pinning it to another entity through attach data. On the first
 * Update with a model, Start copies the model's two attach records, places the entity with
 * PutApplicablePosition (which also sets the four Lerp flags for the attach mode) and initialises
 * the VTransCtrlEffect components on the object. Later frames smooth only the axes the flags
 * allow, rerun Start whenever the model's attach data changes, and update those effect components.
 * While an EffectMovementTool exists it takes over movement completely.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class VTransCtrl : VComponent
    {
        /// <summary>
        /// Per-axis switches set by PutApplicablePosition for the current attach mode; Lerp reads
        /// them to decide whether position, height, rotation and scale are smoothed or left to the
        /// attach placement.
        /// </summary>
        private bool LerpPos = true;
        private bool LerpY = true;
        private bool LerpRot = true;
        private bool LerpScale = true;
        /// <summary>
        /// Last seen dead and rest-round states of a hero, kept to detect the single frame on which
        /// a hero revives or a rest round ends.
        /// </summary>
        private bool PlayerDead = false;
        private bool IsRestRound = false;

        public bool Angle3D { get; private set; }

        /// <summary>
        /// Local copies of the model's attach records; UpdateAttach compares them with the model
        /// every frame and restarts placement when either one differs.
        /// </summary>
        public AttachInfo AttachData;

        public AttachInfo AttachData2;

        /// <summary>
        /// Reused list that Start fills with GetComponents, so no new list is allocated on each
        /// restart.
        /// </summary>
        private List<VTransCtrlEffect> CtrlEffects = new List<VTransCtrlEffect>();
        private VDeadReckoningInfo mReckoningInfo = VDeadReckoningInfo.Create();
        public Transform mTransform
        {
            get { return (this.Entity != null) ? this.Entity.mTransform : null; }
        }

        public VTransCtrl()
        {
            this.AttachData = new AttachInfo();
            this.AttachData.KernalOrDisplay = false;

            this.AttachData2 = new AttachInfo();
            this.AttachData2.KernalOrDisplay = false;

        }

        private bool mStarted = false;
        /// <summary>
        /// Resets both attach copies before refilling them, so a null record on the model leaves
        /// its copy in the reset state. It then repositions the entity and reinitialises the effect
        /// components; UpdateAttach calls it again whenever attach data changes.
        /// </summary>
        private void Start(ViewEntityModel data)
        {

            this.AttachData.Reset();
            this.AttachData2.Reset();

            if (data.AttachData != null)
            {
                this.AttachData.CopyFrom(data.AttachData);
            }
            if (data.AttachData2 != null)
            {
                this.AttachData2.CopyFrom(data.AttachData2);
            }

            this.PutApplicablePosition(data);

            // GetComponents with a list argument clears the list before filling it, so stale
            // effects from an earlier Start are dropped.
            Entity.mTransform.GetComponents<VTransCtrlEffect>(CtrlEffects);

            if (CtrlEffects != null)
            {
                for (var i = 0; i < CtrlEffects.Count; i++)
                {
                    var effect = CtrlEffects[i];
                    if (effect == null)
                    {
                        continue;
                    }
                    effect.InitCtrl(this);
                }
            }
        }

        /// <summary>
        /// World mode detaches the entity and places it at the point's position plus the offset
        /// rotated by the point, with the Angle yaw applied before the point's rotation. Local mode
        /// parents the entity to the point and sets the local offset and yaw.
        /// </summary>
        private void Attach(AttachInfo AttachData, Transform AttachPoint, bool world)
        {
            if (world)
            {
                Entity.mTransform.SetParent(null);
                Entity.mTransform.position = AttachPoint.position + AttachPoint.rotation * AttachData.Pos;
                Entity.mTransform.rotation = Quaternion.Euler(0f, AttachData.Angle, 0f) * AttachPoint.rotation;
            }
            else
            {
                if (AttachPoint != null && AttachPoint.gameObject != null)
                {
                    AttachPoint.gameObject.SetEffect(true, false, true);
                }
                // Scale is reset to one only when the parent actually changes, so reattaching to
                // the same point keeps any scale set since.
                if (Entity.mTransform.parent != AttachPoint)
                {
                    Entity.mTransform.SetParent(AttachPoint);
                    Entity.mTransform.localScale = Vector3.one;
                }
                Entity.mTransform.localPosition = AttachData.Pos;
                Entity.mTransform.localRotation = Quaternion.Euler(0f, AttachData.Angle, 0f);
            }
        }

        public override void OnEventRecv(EventData ed)
        {
            // Only transform-control events matter here; the movement tool is taken from its pool
            // once and then reinitialised with each new model.
            if (ed.Type == E_EventDataType.TransCtrlData)
            {
                TransCtrlModel model = ed as TransCtrlModel;

                if (mEffectMoveTool == null)
                {
                    mEffectMoveTool = EffectMovementTool.GetFromPool();
                }

                if (model != null && mEffectMoveTool != null)
                {
                    mEffectMoveTool.Init(this, model);
                }
            }
        }


        private VTimeStepper mStepper;
        /// <summary>
        /// While this is set, Update hands the whole frame to the tool and skips all position,
        /// attach and effect work.
        /// </summary>
        public EffectMovementTool mEffectMoveTool = null;

        public override void Update(float t)
        {
            base.Update(t);
            // Bails out on disposal, when disabled, or when the transform, entity or model is
            // missing, in that order.
            if (mDisposed)
            {
                return;
            }

            if (!this.Enabled)
            {
                return;
            }

            if (null == this.mTransform)
            {
                return;
            }

            if (this.Entity == null)
            {
                return;
            }

            var data = this.Entity.Model;
            if (data == null)
            {
                return;
            }

            if (mStepper == null)
            {
                mStepper = VTimeStepper.Current;
            }

            // Start runs on the first frame that has a model, because it needs the model's attach
            // data and position.
            if (!mStarted)
            {
                mStarted = true;
                Start(data);
            }

            //播放锁履时跳过坐标计算
            if (mEffectMoveTool != null)
            {
                mEffectMoveTool.Tick(t);
                return;
            }

            //判断是否死亡
            bool lerpPos = true;
            // Only heroes get this check. On the frame a hero leaves death or a rest round, x and
            // z jump to the logic position and smoothing is skipped. For example, PlayerDead true
            // and IsDead now false snaps the position and sets lerpPos to false.
            if (data.EntityType == E_KernalEntityType.HERO)
            {
                bool isDead = data.IsDead;
                if (PlayerDead && !isDead)
                {
                    this.ChangePosToLogicPos(data);
                    this.PlayerDead = isDead;
                    lerpPos = false;
                }
                this.PlayerDead = isDead;

                //判断是否休息时间
                bool isRestRound = KernalCache.Instance.Scene.mGameMode.IsRestRound();
                if (IsRestRound && !isRestRound)
                {
                    this.ChangePosToLogicPos(data);
                    this.IsRestRound = isRestRound;
                    lerpPos = false;
                }
                this.IsRestRound = isRestRound;
            }

            if (lerpPos)
            {
                Lerp(data, t);
            }

            // Attach handling runs after smoothing, so attach placement and the second-target
            // stretch override anything Lerp wrote this frame.
            UpdateAttach(data);
            Angle3D = data.Angle3D;
            if (CtrlEffects != null)
            {
                for (var i = 0; i < CtrlEffects.Count; i++)
                {
                    var effect = CtrlEffects[i];
                    if (effect == null)
                    {
                        continue;
                    }
                    effect.UpdateSelf();
                }
            }
        }

        //将模型的坐标刷新到数据的最新位置(死亡、复活时避免出现突兀移动感)
        private void ChangePosToLogicPos(ViewEntityModel model)
        {
            // Keeps the current shown height and takes only x and z from the model.
            var oldPos = Entity.mTransform.position;
            var oldHeigth = oldPos.y;
            oldPos = model.Position;
            oldPos.y = oldHeigth;
            Entity.mTransform.position = oldPos;
        }

        /// <summary>
        /// Feeds the shown position into dead reckoning to advance the logic position, and
        /// StepAhead then blends toward it with speed passed as zero. Scale and yaw each close 35%
        /// of the remaining gap per call whatever the frame time, so a 10 degree gap shrinks to 6.5
        /// after one frame.
        /// </summary>
        private void Lerp(ViewEntityModel data, float t)
        {
            Transform transform = this.mTransform;
            Vector3 destPos = transform.position;
            float heigth = destPos.y;


            //需要叠加经过时间
            mReckoningInfo.Calculate(data, ref destPos, t, data);

            float speed = 0f;

            mReckoningInfo.StepAhead(t, ref destPos, speed);
            if (this.LerpPos)
            {
                if (!this.LerpY)
                {
                    // With LerpY off, the height measured before reckoning is restored after the
                    // blend.
                    destPos.y = heigth;
                }
                transform.position = destPos;
            }

            if (this.LerpScale)
            {
                Vector3 x = transform.localScale;
                Vector3 y = data.Scale;
                MathX.Lerp(ref x, ref x, ref y, 0.35f);
                transform.localScale = x;
            }

            if (this.LerpRot)
            {
                float angle = transform.rotation.eulerAngles.y;
                // LerpAngle takes the short way round, so 350 toward 10 moves to 357 rather than
                // swinging back through 180.
                angle = Mathf.LerpAngle(angle, data.AngleY, 0.35f);
                transform.rotation = Quaternion.Euler(0f, angle, 0f);
            }
        }

        /// <summary>
        /// A change in either attach record reruns Start and skips the rest of this frame. The
        /// point-follow and follow-without-Y modes are placed again in world space every frame.
        /// Locally attached entities follow their parent through the transform hierarchy instead.
        /// </summary>
        private void UpdateAttach(ViewEntityModel data)
        {
            if (!this.AttachData.Equals(data.AttachData))
            {
                this.Start(data);
                return;
            }

            if (!this.AttachData2.Equals(data.AttachData2))
            {
                this.Start(data);
                return;
            }

            //拉直线的情况
            if (this.AttachData.AttachType == AttachInfo.FOLLOW_POINT_WIDOUT_ROT)
            {
                ViewEntity viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(this.AttachData.AttachEntityID);
                if (viewEntity != null)
                {
                    // Falls back to the entity's root transform when the named attach point is
                    // absent.
                    Transform attachPoint = viewEntity.Desc.GetAttachPoint2(this.AttachData.AttachID);
                    if (attachPoint == null)
                    {
                        attachPoint = viewEntity.mTransform;
                    }
                    Entity.mTransform.SetParent(null);
                    Entity.mTransform.position = attachPoint.position + attachPoint.rotation * this.AttachData.Pos;
                    Entity.mTransform.rotation = Quaternion.identity;
                }
            }
            else if (this.AttachData.AttachType == AttachInfo.CREATE_FOLLOW_WIDOUT_Y)
            {
                ViewEntity viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(this.AttachData.AttachEntityID);
                if (viewEntity != null)
                {
                    Transform attachPoint = viewEntity.Desc.GetAttachPoint2(this.AttachData.AttachID);
                    if (attachPoint == null)
                    {
                        attachPoint = viewEntity.mTransform;
                    }
                    this.Attach(this.AttachData, attachPoint, true);
                }
            }

            //是否有目标位置
            if (this.AttachData2 != null)
            {
                // When the second target's entity is found, this entity is turned to face the
                // target point and stretched along z by the distance, so a unit-length model spans
                // the gap; a target 4 units away gives a z scale of 4.
                ViewEntity viewEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(this.AttachData2.AttachEntityID);
                if (viewEntity != null)
                {
                    Transform attachPoint = viewEntity.Desc.GetAttachPoint2(this.AttachData2.AttachID);
                    if (attachPoint == null)
                    {
                        attachPoint = viewEntity.mTransform;
                    }

                    Vector3 pos = attachPoint.position + attachPoint.rotation * this.AttachData2.Pos;
                    this.mTransform.LookAt(pos);
                    //计算z轴的大小
                    this.mTransform.localScale = new Vector3(1f, 1f, Vector3.Distance(this.mTransform.position, pos));
                }
            }
        }
        //在VMView利用孩子实体调父实体的时机,因父实体VTransCtrl的update在孩子的前面，导致坐标不对。
        public override void FlushImmediately()
        {
            // Runs the same guards as Update, then places the entity again from its attach data
            // and resyncs the reckoning state. Calculate never writes to its position argument, so
            // only the internal logic position changes here.
            if (mDisposed)
            {
                return;
            }

            if (!this.Enabled)
            {
                return;
            }

            if (null == this.mTransform)
            {
                return;
            }

            if (this.Entity == null)
            {
                return;
            }

            var data = this.Entity.Model;
            if (data == null)
            {
                return;
            }

            this.PutApplicablePosition(data);
            var destPos = data.Position;
            mReckoningInfo.Calculate(data, ref destPos, Time.deltaTime, data);
        }

        /// <summary>
        /// With no attach entity, the transform is set straight to the model's position, scale and
        /// yaw, and every axis is smoothed; rotation is the exception when an animation controller
        /// exists.
        /// </summary>
        private void PutApplicablePosition(ViewEntityModel data)
        {
            ViewEntity AttachEntity = null;
            AttachEntity = SimpleSingleton<VMCache>.Instance.ViewData.GetViewEntity(this.AttachData.AttachEntityID);

            if (AttachEntity == null)
            {
                this.SetToLogicPos(data);
                this.LerpPos = true;
                this.LerpY = true;
                this.LerpRot = (Entity.mVAnimCtrl == null);
                this.LerpScale = true;
                return;
            }

            // Returns without touching the flags, so the previous smoothing settings stay until a
            // later Start finds the Desc.
            if (AttachEntity.Desc == null)
            {    //可能还没加载好
                return;
            }

            Transform attach = AttachEntity.Desc.GetAttachPoint2(this.AttachData.AttachID);
            if (attach == null)
            {
                attach = AttachEntity.mTransform;
            }
            // Each attach type places the entity and chooses which axes Lerp may smooth; scale
            // stays smoothed in every case, and an unknown type changes nothing.
            switch (this.AttachData.AttachType)
            {
                case AttachInfo.ATTACH_TO_PARENT:
                    this.Attach(this.AttachData, attach, false);
                    this.LerpPos = false;
                    this.LerpY = false;
                    this.LerpRot = false;
                    this.LerpScale = true;
                    break;

                case AttachInfo.ATTACH_TO_PARENT_FOLLOW:
                    this.Attach(this.AttachData, attach, false);
                    this.LerpPos = false;
                    this.LerpY = true;
                    this.LerpRot = true;
                    this.LerpScale = true;
                    break;

                // Placed once in world space at the attach point; position then keeps smoothing
                // toward the logic position from there.
                case AttachInfo.CREATE_FOLLOW:
                    this.Attach(this.AttachData, attach, true);
                    this.LerpPos = true;
                    this.LerpY = true;
                    this.LerpRot = (Entity.mVAnimCtrl == null);
                    this.LerpScale = true;
                    break;

                case AttachInfo.CREATE_NOT_FOLLOW:
                    this.Attach(this.AttachData, attach, true);
                    this.LerpPos = false;
                    this.LerpY = false;
                    this.LerpRot = false;
                    this.LerpScale = true;
                    break;

                case AttachInfo.FOLLOW_POINT_WIDOUT_ROT:
                    Entity.mTransform.SetParent(null);
                    Entity.mTransform.position = attach.position + attach.rotation * this.AttachData.Pos;
                    Entity.mTransform.rotation = Quaternion.identity;
                    this.LerpPos = false;
                    this.LerpY = false;
                    this.LerpRot = false;
                    this.LerpScale = true;
                    break;

                // Placed at the attach point, after which the yaw is overwritten with the model's
                // angle and the height is no longer smoothed.
                case AttachInfo.CREATE_FOLLOW_TARGET:
                    this.Attach(this.AttachData, attach, true);
                    Entity.mTransform.rotation = Quaternion.Euler(0f, data.AngleY, 0f);
                    this.LerpPos = true;
                    this.LerpY = false;
                    this.LerpRot = (Entity.mVAnimCtrl == null);
                    this.LerpScale = true;
                    break;

                case AttachInfo.CREATE_FOLLOW_WIDOUT_Y:
                    {
                        this.Attach(this.AttachData, attach, true);
                        this.LerpPos = false;
                        this.LerpY = false;
                        this.LerpRot = false;
                        this.LerpScale = true;
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Sets position, scale and yaw directly from the model, without any smoothing.
        /// </summary>
        private void SetToLogicPos(ViewEntityModel data)
        {
            Transform transform = this.mTransform;

            Vector3 pos = data.Position;
            transform.position = pos;

            Vector3 scale = data.Scale;
            transform.localScale = scale;

            Quaternion rotation = Quaternion.Euler(0f, data.AngleY, 0f);
            transform.rotation = rotation;
        }

        /// <summary>
        /// Returns the controller to its pre-Start state, so the first Update after reuse runs
        /// Start again; the movement tool is reset and dropped, which lets normal movement resume.
        /// </summary>
        public override void Reset()
        {
            this.mStarted = false;
            this.AttachData.Reset();
            this.AttachData2.Reset();
            this.LerpPos = true;
            this.LerpY = true;
            this.LerpRot = true;
            this.LerpScale = true;
            CtrlEffects.Clear();

            this.mStepper = null;

            if (mReckoningInfo != null)
            {
                mReckoningInfo.Reset();
            }

            if (mEffectMoveTool != null)
            {
                mEffectMoveTool.Reset();
                mEffectMoveTool = null;
            }
        }

        /// <summary>
        /// Releases the effect components before Reset clears the list, then puts this controller
        /// back into the shared pool.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (CtrlEffects != null)
            {
                for (var i = 0; i < CtrlEffects.Count; i++)
                {
                    var effect = CtrlEffects[i];
                    if (effect == null)
                    {
                        continue;
                    }
                    effect.Release();
                }
                CtrlEffects.Clear();
            }
            this.Reset();
            Cache.VTransCtrlPool.Put(this);
        }

    }


    /// <summary>
    /// Components on the entity's object that VTransCtrl finds in Start, updates every frame after
    /// placement, and releases along with the controller; overriding InitCtrl is optional.
    /// </summary>
    public abstract class VTransCtrlEffect : MonoBehaviour
    {
        public abstract void UpdateSelf();

        public abstract void Release();

        public virtual void InitCtrl(VTransCtrl ctrl)
        {
        }

    }

    /// <summary>
    /// Holds a logic position that advances by the model's speed in fixed frame steps between
    /// authoritative updates, and blends the shown position toward it.
    /// </summary>
    public sealed class VDeadReckoningInfo : IResetable
    {
        public const float ESTIMATE_TIME = 1.0f;

        public Vector3 mStartPos;

        public Vector3 mLogicPos;

        public Vector3 mEstimatePos;

        //从开始到现在的时间
        public float mElapsedTime;

        //强制停下
        public bool mStopped;

        public float mAccumulativeTime;

        private VTimeStepper mStepper;

        //过渡坐标
        private Vector3 mTempPos = Vector3.zero;

        private VDeadReckoningInfo()
        {
        }

        public static VDeadReckoningInfo Create()
        {
            return new VDeadReckoningInfo();
        }

        /// <summary>
        /// Resyncs mLogicPos to the model position when the stepper is paused, preliminary display
        /// is off, the angle info reports no movement, the stepper is flushing, or the model is
        /// stopped. Otherwise it moves x and z by speed times FrameTime for each whole step in the
        /// accumulator and carries the remainder. Example: with FrameTime 0.05 and an accumulator
        /// of 0.12, two steps run and 0.02 remains. Because the test is strictly greater, a
        /// remainder exactly equal to FrameTime waits for the next call.
        /// </summary>
        public void Calculate(ViewEntityModel data, ref Vector3 startPos, float t, ViewEntityModel model)
        {
            if (mStepper == null)
            {
                mStepper = VTimeStepper.Current;
            }
            if (mStepper.KernalPaused || !VMConfig.PreliminaryDisplay)
            {
                mLogicPos = data.Position;
                return;
            }

            if (model.AngleInfo != null && !model.AngleInfo.Moving)
            {
                mLogicPos = data.Position;
                return;
            }

            mAccumulativeTime += t;

            // A flush sets the accumulator to this frame's time rather than zero.
            if (mStepper.mFlush)
            {
                mAccumulativeTime = t;
                mLogicPos = data.Position;
                return;
            }

            if (!data.Stopped)
            {
                while ((mAccumulativeTime > GameConfig.FrameTime))
                {
                    mLogicPos.x += data.SpeedX * GameConfig.FrameTime;
                    mLogicPos.z += data.SpeedZ * GameConfig.FrameTime;
                    mAccumulativeTime -= GameConfig.FrameTime;
                }
            }
            else
            {
                mAccumulativeTime = 0;
                mLogicPos = data.Position;
            }
        }

        /// <summary>
        /// While not stopped, the height moves 35% toward the logic height. The x and z values
        /// become 80% shown plus 20% logic, plus a nudge of r1 toward the logic point. Example:
        /// shown x 0, logic x 1 and deltaTime 0.1 give r1 of about 0.047 and a new x of about
        /// 0.247.
        /// </summary>
        public void StepAhead(float deltaTime, ref Vector3 destPos, float speed)
        {
            //只有未停止时,会用过度坐标
            if (!mStopped)
            {
                //他们的Y轴没有累加的效果,逻辑Y轴会有累加效果,需要时间才能修正(双方的平滑过渡,采用一定比例的平均值)
                destPos.y = Mathf.Lerp(destPos.y, mLogicPos.y, 0.35f);

                //本帧时长(deltaTime)对应的修正距离
                float r1 = 0.46956524f * deltaTime;

                //逻辑方向与展示方向的差
                Vector3 direction = mLogicPos - destPos;
                direction.y = 0;

                //误差距离
                float sqrMag1 = direction.sqrMagnitude;
                //标准化
                direction = direction.normalized;

                //让展示坐标在权重里成为大头
                mTempPos.x = destPos.x * 0.8f + 0.2f * mLogicPos.x + r1 * direction.x;
                mTempPos.z = destPos.z * 0.8f + 0.2f * mLogicPos.z + r1 * direction.z;

                mTempPos.y = destPos.y;

                //误差距离
                float sqrMag = (mTempPos - destPos).sqrMagnitude;

                // If the blended step is longer than the current gap (comparing squared lengths,
                // with no height difference in either), the position snaps to the logic point
                // instead of overshooting it.
                if (sqrMag > sqrMag1)
                {
                    destPos = mLogicPos;
                }
                else
                {
                    destPos = mTempPos;
                }
            }
            else
            {
                // When stopped, x and z move halfway to the logic position each call.
                MathX.LerpXZ(ref destPos, ref destPos, ref mLogicPos, 0.5f);
            }
        }

        public void Reset()
        {
            this.mStartPos.x = this.mStartPos.y = this.mStartPos.z = 0;
            this.mLogicPos.x = this.mLogicPos.y = this.mLogicPos.z = 0;

            this.mEstimatePos.x = this.mEstimatePos.y = this.mEstimatePos.z = 0;
            this.mElapsedTime = 0;
        }

    }
}
