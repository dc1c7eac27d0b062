/*
 * Decorator that reruns its one child until a count is reached, forever, or until a failure when
 * EndOnFailure is set. mCumulativeCount and lastChildResult carry progress between ticks, and
 * OnReset clears both. A child still Running is resumed rather than reset, and Immediately decides
 * whether several finished runs may happen in one Tick.
 */
using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 装饰器节点
    /// 根据配置，重复运行子节点
    /// </summary>
    [Serializable]
    [BehaviourNode("循环", "Decorator/Repeater", 0, 0, minChildNodeNum = 1, maxChildNodeNum = 1)]
    [BehaviourNodeDescription("根据配置，重复运行子节点")]
    public class BTRepeater : BTAction
    {
        /// <summary>
        /// 是否无限循环
        /// </summary>
        [BehaviourNodeVariable]
        public bool RepeatForever;
        /// <summary>
        /// 设置定次数循环
        /// </summary>
        [BehaviourNodeVariable]
        public int RepeatCount;
        /// <summary>
        /// 如果该节点返回失败，直接终止
        /// </summary>
        [BehaviourNodeVariable]
        public bool EndOnFailure;
        /// <summary>
        /// 是否立即执行第二次（子节点成功或失败后，循环会直接再运行一次，否则等待下一次Tick执行下一次）
        /// </summary>
        [BehaviourNodeVariable]
        public bool Immediately;
        /// <summary>
        /// 累计运行次数
        /// </summary>
        [NonSerialized]
        private int mCumulativeCount;
        /// <summary>
        /// 上一次子节点返回的结果
        /// </summary>
        [NonSerialized]
        private BTResult lastChildResult;

        public BTRepeater()
        { }
        public BTRepeater(bool RepeatForever, int RepeatCount, bool EndOnFailure, bool Immediately)
        {
            this.RepeatForever = RepeatForever;
            this.RepeatCount = RepeatCount;
            this.EndOnFailure = EndOnFailure;
            this.Immediately = Immediately;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // After OnReset the count is 0, so a RepeatCount of 0 or less without RepeatForever
            // takes this path and succeeds at once after logging.
            if (mCumulativeCount >= RepeatCount && !RepeatForever)
            {
                LogMessage.LogError("理论来说这行代码不会执行。 重复次数已经达到上限还进入Tick");
                return ChangeState(BTResult.Success);
            }

            while (true)
            {
                //取得子节点
                var child = tree.GetAction(ChildList[0]);
                //重置子节点
                if (lastChildResult != BTResult.Running)
                {
                    // Skipping the reset while the child last returned Running lets its
                    // in-progress state continue.
                    child.Reset(tree);
                }

                //获取结果暂时存储到上一次
                lastChildResult = child.Tick(tree);

                //子节点得到结果等于运行中立即返回
                if (lastChildResult == BTResult.Running)
                {
                    return ChangeState(BTResult.Running);
                }

                // Only finished runs are counted, and a failure is counted before EndOnFailure
                // ends the node.
                mCumulativeCount++;

                if (lastChildResult == BTResult.Failure && EndOnFailure)
                {
                    return ChangeState(BTResult.Failure);
                }
                // With RepeatForever each finished run returns Running at once, so Immediately has
                // no effect in that mode.
                if (RepeatForever)
                {
                    return ChangeState(BTResult.Running);
                }
                if (mCumulativeCount >= RepeatCount)
                {
                    return ChangeState(BTResult.Success);
                }
                // Example: RepeatCount 3 with a child that finishes on every tick. With
                // Immediately, the loop runs three times in one Tick and returns Success. Without
                // it, ticks one and two return Running and tick three returns Success.
                if (!Immediately)
                {
                    return ChangeState(BTResult.Running);
                }
            }
        }

        /// <summary>
        /// 重置节点
        /// </summary>
        /// <param name="tree"></param>
        protected override void OnReset(BTree tree)
        {
            //累计运行次数设置为0
            mCumulativeCount = 0;
            lastChildResult = BTResult.Invalid;
        }
    }
}
