using System;
using System.Collections.Generic;

namespace LBehaviorTree
{
    /// <summary>
    /// 行为树节点基类
    /// A node refers to its children by id; the tree holds every node and hands them out through
    /// GetAction. Reset clears the node's state and then resets its children.
    /// </summary>
    [Serializable]
    public abstract class BTAction
    {
        /// <summary>
        /// 节点ID，在所属的行为树中唯一
        /// </summary>
        public int ID;
        /// <summary>
        /// 子节点ID列表，按执行顺序
        /// </summary>
        public List<int> ChildList = new List<int>();

        [NonSerialized]
        private BTResult mState;

        public BTResult State
        {
            get { return mState; }
        }

        /// <summary>
        /// Marks the node as running; a node sets its final result through ChangeState.
        /// </summary>
        public virtual BTResult Tick(BTree tree)
        {
            mState = BTResult.Running;
            return mState;
        }

        protected BTResult ChangeState(BTResult state)
        {
            mState = state;
            return state;
        }

        /// <summary>
        /// 重置节点及其子节点
        /// </summary>
        public virtual void Reset(BTree tree)
        {
            OnReset(tree);
            mState = BTResult.Invalid;
            for (int i = 0, c = ChildList.Count; i < c; i++)
            {
                var child = tree.GetAction(ChildList[i]);
                if (child != null)
                {
                    child.Reset(tree);
                }
            }
        }

        protected virtual void OnReset(BTree tree)
        {
        }

        /// <summary>
        /// 接收其他节点发来的消息
        /// </summary>
        public virtual void ReceiveMessage(BTree tree, BT_ActionMessage msg)
        {
        }
    }
}
