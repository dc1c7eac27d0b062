/*
 * Moves an effect's transform in a straight line from the attacker's BODY_1 attach point to a
 * target position over a given time, and recycles instances through a nested list-backed pool.
 * Init sets up the tool from a VTransCtrl and a TransCtrlModel, and Tick then advances it by each
 * frame's elapsed seconds. Reset releases the tool the parent holds in mEffectMoveTool and clears
 * all state. Get records the pool in mPool, and ReleaseFromPool puts the tool back and clears that
 * link.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
public class EffectMovementTool
{
    public class Pool : List<EffectMovementTool>, IPool
    {
        public bool RemoveWhenAutoCleanup
        {
            get
            {
                return false;
            }
        }

        public void Clear()
        {
            base.Clear();
        }

        public object GetX()
        {
            return Get();
        }

        public void MakeReserveItems(int count)
        {
            for (int i = 0; i < count; i++)
            {
                base.Add(new EffectMovementTool());
            }
        }

        public void PutX(object item)
        {
            var point = item as EffectMovementTool;
            base.Add(point);
        }

        /// <summary>
        /// Takes from the end so RemoveAt shifts nothing; an empty pool allocates a new tool
        /// instead of failing.
        /// </summary>
        public EffectMovementTool Get()
        {
            EffectMovementTool frameActionNode = null;
            int countLeft = this.Count;
            if (countLeft > 0)
            {
                frameActionNode = this[countLeft - 1];
                this.RemoveAt(countLeft - 1);
            }
            else
            {
                frameActionNode = new EffectMovementTool();
            }

            frameActionNode.mPool = this;
            return frameActionNode;
        }

        public IPool SetRemoveWhenAutoCleanup()
        {
            return this;
        }
    }


    public IPool mPool;
    public VTransCtrl mParent;
    private Vector3 mFrom;
    private Vector3 mTo;
    private Vector3 mDir;
    private float mElapsedTime;
    private float mDuration;
    private Transform mTransform;
    private float mSpeed;
    private bool mBFinish;
    /// <summary>
    /// mPool is cleared after the put, so a second call does nothing and the same tool is not added
    /// twice.
    /// </summary>
    public void ReleaseFromPool()
    {
        if (mPool != null)
        {
            mPool.PutX(this);
            mPool = null;
        }
    }

    public static EffectMovementTool GetFromPool()
    {
        return VMCache.Instance.EffectMovementTool_Pool.Get();
    }


    /// <summary>
    /// DuringTime must be above zero, because the distance is divided by it. Example: an attacker
    /// at (0,0,0), a target at (6,0,8) and 2 seconds give a speed of 5 units per second.
    /// </summary>
    public void Init(VTransCtrl ctrl , TransCtrlModel model)
    {
        mParent = ctrl;
        mTransform = ctrl.mTransform;

        int attackeEntityID = model.AttackerEntityID;
        ViewEntity att = VMCache.Instance.ViewData.GetViewEntity(attackeEntityID);
        DescInfo d = att.Desc;
        //position
        Transform attachPoint = d.GetAttachPoint2((byte)E_AttachPoint.BODY_1);
        Vector3 attackerPos = attachPoint.position;

        Vector3 targetPos = model.TargetPos;
        //prepare params
        mDir = (targetPos - attackerPos).normalized;

        //reset
        mTransform.position = attackerPos;
        mFrom = attackerPos;
        mTo = targetPos;
        mElapsedTime = 0;
        mDuration = model.DuringTime;

        mTransform.forward = mDir;
        mSpeed = (targetPos - attackerPos).magnitude / mDuration;//每秒速度
        Vector3 needRotPos = targetPos - attackerPos;
        needRotPos.y = 0;

        mBFinish = false;
    }

    /// <summary>
    /// Each call moves speed × t along mDir. Once the summed time reaches mDuration, the position
    /// is set to mTo, so frame steps cannot leave it short of or past the target, and later calls
    /// hold it there.
    /// </summary>
    public void Tick(float t)
    {
        if (mBFinish == false)
        {
            if (null == mTransform)
            {
                return;
            }
            mElapsedTime += t;
            Vector3 p = mTransform.position;
            p = p + mDir * t * mSpeed;
            mTransform.position = p;
            if (mElapsedTime >= mDuration)
            {
                mTransform.position = mTo;
                mBFinish = true;
            }
        }
        else
        {
            mTransform.position = mTo;
        }
    }

    public void Reset()
    {
        // The parent's tool is released through the parent's field before that field and mParent
        // are cleared.
        if (mParent != null)
        {
            mParent.mEffectMoveTool.ReleaseFromPool();
            mParent.mEffectMoveTool = null;
            mParent = null;
        }
        mFrom = Vector3.zero;
        mTo = Vector3.zero;
        mDir = Vector3.zero;
        mElapsedTime = 0;
        mDuration = 0;
        mBFinish = false;
        mTransform = null;
        mSpeed = 0;
    }
}
}
