/*
 * Node that keeps running its child for a period of repeatTime and succeeds when the period is
 * used up. timer accumulates GameConfig.FTime on each Tick. A child failure restarts the period,
 * or ends the node with Failure when endOnFailure is set.
 */
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 装饰器节点
    /// 在repeatTime时间内重复运行子节点。到时间后返回成功，否则返回Running
    /// 如果子节点返回失败,当勾选endOnFailure时，该节点立即返回失败，否则返回Running并且重新开始计时
    /// 周期重复
    /// </summary>
    [Serializable]
    [BehaviourNode("计时循环", "Decorator/TimeRepeater", 0, 0, minChildNodeNum = 1, maxChildNodeNum = 1)]
    [BehaviourNodeDescription("在repeatTime时间内重复运行子节点。到时间后返回成功，否则返回Running\n如果子节点返回失败,当勾选endOnFailure时,该节点立即返回失败,否则返回Running并且重新开始计时")]
    public class BTTimeRepeater : BTLeaf
    {
        /// <summary>
        /// 重复时间
        /// </summary>
        [BehaviourNodeVariable]
        private LFixed repeatTime;
        /// <summary>
        /// 如果该节点返回失败，直接终止
        /// </summary>
        [BehaviourNodeVariable]
        private bool endOnFailure;
        /// <summary>
        /// 计时器
        /// </summary>
        [NonSerialized]
        private LFixed timer;
        /// <summary>
        /// 上一次子节点返回的结果
        /// </summary>
        [NonSerialized]
        private BTResult lastChildResult;

        public BTTimeRepeater()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            timer += GameConfig.FTime;
            // Example: with a step of 0.25 and repeatTime 1, the fourth Tick reaches 1 and returns
            // Success, so the child ran on the first three ticks only.
            if (timer >= repeatTime)
            {
                Reset(tree);
                return ChangeState(BTResult.Success);
            }

            //取得子节点
            BTAction child = tree.GetAction(ChildList[0]);
            //重置子节点
            if (lastChildResult != BTResult.Running)
            {
                child.Reset(tree);
            }

            //获取结果暂时存储到上一次
            lastChildResult = child.Tick(tree);

            // Only Failure restarts the timer. A child Success just continues the period, and the
            // child is reset before its next run.
            if (lastChildResult == BTResult.Failure)
            {
                timer = LFixed.zero;
                if (endOnFailure)
                {
                    return ChangeState(BTResult.Failure);
                }
            }

            return ChangeState(BTResult.Running);
        }
        /// <summary>
        /// 重置节点
        /// </summary>
        /// <param name="tree"></param>
        protected override void OnReset(BTree tree)
        {
            //累计运行时间设置为0
            timer = LFixed.zero;
            // Setting lastChildResult to Invalid makes the next Tick reset the child before
            // running it.
            lastChildResult = BTResult.Invalid;
        }
    }
}
