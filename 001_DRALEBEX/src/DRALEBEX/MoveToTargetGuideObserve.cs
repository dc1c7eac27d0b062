/*
 * Makes the player walk to a marked area while a trail of arrows points to it, and ends when the
 * player is inside. FindGuideTarget shows the task tip, reveals the area's first child, and takes
 * its position and half its BoxCollider's x size as the arrival radius. It then creates the arrow
 * helper and adds a per-update check. Each update redraws the arrows; once the player is within
 * the radius, the step ends at once or after delay_time. EndGuide hides the area, disposes the
 * arrows, cancels the delay and removes the check, so it can run at any stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary> 移动到某个地点 </summary>
    public class MoveToTargetGuideObserve : InstantGuideObserve
    {
        private GameObject guideItem = null;
        private Vector3 targetPos;
        /// <summary>
        /// Arrival radius; it stays 0 if the area has no BoxCollider, and then only a distance of 0
        /// counts.
        /// </summary>
        private float checkSize;
        private TimeoutInfo mWaitEndTimeout = null;
        private GameObject mItemEffect = null;
        private MoveToTargetGuideArrow mGuideArrowLogic = null;

        public MoveToTargetGuideObserve()
            : base()
        {
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            if (guideItem != null)
            {
                Transform tf = guideItem.transform.GetChild(0);
                if (tf != null)
                {
                    tf.gameObject.SetActive2(false);
                }
            }
            if (mGuideArrowLogic != null)
            {
                mGuideArrowLogic.Dispose();
                mGuideArrowLogic = null;
            }
            if (mItemEffect != null)
            {
                UnityEngine.Object.Destroy(mItemEffect);
                mItemEffect = null;
            }
            if (mWaitEndTimeout != null)
            {
                mWaitEndTimeout.Cancel();
                mWaitEndTimeout = null;
            }
            BattleTimer.TryRemoveLateTimerHandler(OnCheckMoveToTarget);
        }

        protected override void FindGuideTarget()
        {
            // 找指定区域
            guideItem = this.GetGuideItem();
            if (guideItem != null)
            {
                // 任务提示
                NewGuideTopView.Instance.ShowGuide(mConfig);
                Transform tf = guideItem.transform.GetChild(0);
                if (tf != null)
                {
                    tf.gameObject.SetActive2(true);
                    targetPos = tf.position;
                    BoxCollider boxCls = tf.GetComponent<BoxCollider>();
                    if (boxCls != null)
                    {
                        // Half the collider's local x size, e.g. size.x 6 gives a radius of 3; the
                        // transform's scale is not applied.
                        checkSize = boxCls.size.x / 2;
                    }
                }
                mGuideArrowLogic = new MoveToTargetGuideArrow();
                // The check runs on LateTimer until it returns true or EndGuide removes it.
                SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnCheckMoveToTarget);
            }
            else
            {
                // 没有找到区域关闭引导
                EndGuide();
            }
        }

        private bool OnCheckMoveToTarget(float t)
        {
            ViewEntity playerEntity = SimpleSingleton<VMCache>.Instance.GetPlayer();
            if(playerEntity == null || playerEntity.Model == null)
            {
                // A missing player or model ends the step.
                EndGuide();
                return true;
            }
            Vector3 pos = playerEntity.mTransform.position;
            // The target height is replaced by the player's, so only horizontal distance counts.
            targetPos.y = pos.y;
            float dis = Vector3.Distance(pos, targetPos);
            mGuideArrowLogic.Update(pos, targetPos);
            if (dis <= checkSize)
            {
                if (mConfig.delay_time > 0)
                {
                    // The delay uses the battle Timer, not the LateTimer that runs the check; the
                    // check returns true either way.
                    mWaitEndTimeout = SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(OnWaitEnd, mConfig.delay_time);
                }
                else
                {
                    EndGuide();
                }
                return true;
            }
            return false;
        }

        private void OnWaitEnd(TimeoutInfo t)
        {
            EndGuide();
        }
    }

    // 箭头逻辑
    class MoveToTargetGuideArrow
    {
        private const string RES_PATH = "UI/Guide/GuideArrow";
        private const float GAP = 2f;   // 箭头间隔2米
        private const int ARROW_MAX = 8;
        private Transform mParent = null;
        private Stack<GameObject> mPool = new Stack<GameObject>();
        /// <summary>
        /// Arrows currently placed; Release moves them back to mPool.
        /// </summary>
        private List<GameObject> mList = new List<GameObject>();

        public MoveToTargetGuideArrow()
        {
            GameObject parentObj = GameObject.Find("GuideArrowList");
            if (parentObj != null)
            {
                mParent = parentObj.transform;
            }
        }

        public void Update(Vector3 start, Vector3 end)
        {
            // Every call first returns all placed arrows to the pool, then places a fresh set.
            Release();
            float dis = Vector3.Distance(start, end);
            // Example: distance 9 gives floor(9/2)=4, minus one below leaves 3 arrows at 2, 4 and
            // 6 metres from the start. The cap of 8 allows at most 7 arrows, and under 4 metres
            // none are placed.
            int arrowCount = Mathf.FloorToInt(dis / GAP);
            Vector3 dir1 = end - start;
            dir1.Normalize();
            Vector3 dir2 = start - end;
            dir2.Normalize();
            // dir2 points from the target back to the start; its x and z set the yaw shared by
            // every arrow.
            int angle = Tr.Angle(dir2.x.ToFix(), dir2.z.ToFix());
            Quaternion rotation = Quaternion.Euler(0f, angle, 0); ;
            if (arrowCount > ARROW_MAX)
            {
                arrowCount = ARROW_MAX;
            }
            arrowCount -= 1;
            for (int i = 0; i < arrowCount; i++)
            {
                GameObject go = GetArrow();
                // mParent stays null if no GuideArrowList object existed at construction, and then
                // arrows sit at the scene root.
                go.transform.SetParent(mParent);
                go.transform.position = start + (dir1 * GAP * (i + 1));
                go.transform.rotation = rotation;
                mList.Add(go);
            }
        }

        private GameObject GetArrow()
        {
            GameObject go = null;
            if (mPool.Count > 0)
            {
                go = mPool.Pop();
            }
            // Also true for a pooled arrow that was destroyed, since Unity objects compare equal
            // to null after destruction; a fresh one is then instantiated.
            if (go == null)
            {
                ResLoader rl = SimpleSingleton<ResManager>.Instance.Load(RES_PATH);
                go = UnityEngine.Object.Instantiate(rl.mMainAsset) as GameObject;
            }
            go.SetActive2(true);
            return go;
        }

        private void Release()
        {
            foreach (GameObject go in mList)
            {
                go.SetActive2(false);
                mPool.Push(go);
            }
            mList.Clear();
        }

        public void Dispose()
        {
            // Placed arrows go back to the pool first, so destroying the pool removes every arrow
            // created.
            Release();
            while (mPool.Count > 0)
            {
                UnityEngine.Object.Destroy(mPool.Pop());
            }
        }
    }
}
