using System;
using System.Collections.Generic;

namespace LBehaviorTree
{
    /// <summary>
    /// 行为树：节点表、根节点和变量表。存档时整棵树用BinaryFormatter序列化。
    /// Tick runs the root; once the root has finished (not Running) the next Tick starts a fresh
    /// run by resetting the nodes. Reset also clears every variable that is not Hard.
    /// </summary>
    [Serializable]
    public class BTree : IDisposable
    {
        /// <summary>
        /// 根节点ID
        /// </summary>
        public int RootID;
        /// <summary>
        /// 全部节点，按ID
        /// </summary>
        public Dictionary<int, BTAction> mActions = new Dictionary<int, BTAction>();
        /// <summary>
        /// 变量表，按变量ID
        /// </summary>
        public Dictionary<int, BTVarible> mVaribles = new Dictionary<int, BTVarible>();
        /// <summary>
        /// 所有BTLinkTree节点的ID
        /// </summary>
        public List<int> mLinkActioList = new List<int>();
        /// <summary>
        /// 是否运行
        /// </summary>
        public bool Active = true;

        /// <summary>
        /// Not saved with the tree, so it must be set again after loading.
        /// </summary>
        [NonSerialized]
        public BTVaribleConsign VaribleConsign;

        /// <summary>
        /// Not saved, so a loaded tree starts from BTResult's default value.
        /// </summary>
        [NonSerialized]
        private BTResult mLastResult;

        public BTree()
        { }

        /// <summary>
        /// 加入节点，第一个加入的节点为根节点
        /// </summary>
        public void AddAction(BTAction action)
        {
            // The root is simply the first node added, so a different add order changes the root.
            // Replacing a node under the same ID keeps RootID.
            if (mActions.Count == 0)
            {
                RootID = action.ID;
            }
            mActions[action.ID] = action;
            if (action is BTLinkTree)
            {
                // Adding a BTLinkTree again under the same ID lists that ID twice.
                mLinkActioList.Add(action.ID);
            }
        }

        public BTAction GetAction(int id)
        {
            BTAction action;
            mActions.TryGetValue(id, out action);
            return action;
        }

        public BTResult Tick()
        {
            if (!Active)
            {
                // An inactive tree returns Invalid without touching any node.
                return BTResult.Invalid;
            }
            var root = GetAction(RootID);
            if (root == null)
            {
                return BTResult.Failure;
            }
            // The nodes are reset only after a finished run. Running continues the current run,
            // and Invalid means a Reset has just happened.
            if (mLastResult != BTResult.Running && mLastResult != BTResult.Invalid)
            {
                root.Reset(this);
            }
            mLastResult = root.Tick(this);
            return mLastResult;
        }

        public void Reset()
        {
            var root = GetAction(RootID);
            if (root != null)
            {
                root.Reset(this);
            }
            // Hard variables survive Reset; only Dispose clears them.
            foreach (var varible in mVaribles.Values)
            {
                if (!varible.Hard)
                {
                    varible.Reset();
                }
            }
            // Invalid makes the next Tick skip the root reset that was just done.
            mLastResult = BTResult.Invalid;
        }

        private BTVarible FindVarible(int id)
        {
            // An active consigned variable wins over the tree's own variable with the same id.
            if (VaribleConsign != null)
            {
                var consigned = VaribleConsign.GetValue(id);
                if (consigned != null)
                {
                    return consigned;
                }
            }
            BTVarible varible;
            mVaribles.TryGetValue(id, out varible);
            return varible;
        }

        /// <summary>
        /// 取变量，没有该变量或类型不符时返回null
        /// </summary>
        public BTVarible<T> GetValue<T>(int id)
        {
            // A variable of the wrong type reads as null even though the id exists.
            return FindVarible(id) as BTVarible<T>;
        }

        /// <summary>
        /// 取变量，没有时以默认值建立
        /// </summary>
        public BTVarible<T> GetValue_NoNull<T>(int id)
        {
            // On a type clash, GetValue returns null and the old entry is overwritten with a
            // default. If a consigned variable matches, that one is returned and nothing is
            // stored.
            var varible = GetValue<T>(id);
            if (varible == null)
            {
                varible = new BTVarible<T>(default(T));
                mVaribles[id] = varible;
            }
            return varible;
        }

        /// <summary>
        /// 取列表变量，没有时建立空列表
        /// </summary>
        public List<T> GetValueList<T>(int id)
        {
            var varible = GetValue<List<T>>(id);
            if (varible == null)
            {
                // BTVaribleList<T> must be a BTVarible<List<T>> for this assignment to compile.
                varible = new BTVaribleList<T>();
                mVaribles[id] = varible;
            }
            if (varible.value == null)
            {
                varible.value = new List<T>();
            }
            return varible.value;
        }

        /// <summary>
        /// 变量是否存在、有值且为类型T
        /// </summary>
        public bool ValueType<T>(int id)
        {
            var varible = GetValue<T>(id);
            // For a non-nullable T the null test always passes, so only existence, type and Active
            // decide the result.
            return varible != null && varible.Active && varible.value != null;
        }

        public BTVarible<T> SetVarible<T>(int id, T value)
        {
            BTVarible varible;
            BTVarible<T> varibleT;
            // This writes only to the tree's own table; an active consigned variable with this id
            // still shadows it on read.
            if (mVaribles.TryGetValue(id, out varible) && varible is BTVarible<T>)
            {
                varibleT = varible as BTVarible<T>;
                varibleT.value = value;
                varibleT.Active = true;
            }
            else
            {
                varibleT = new BTVarible<T>(value);
                mVaribles[id] = varibleT;
            }
            return varibleT;
        }

        /// <summary>
        /// 给ID为actionId的节点发送消息
        /// </summary>
        public void SendMessage(BT_ActionMessage msg, int actionId)
        {
            var action = GetAction(actionId);
            if (action == null)
            {
                // A missing target is logged and the message is dropped; nothing is thrown.
                LogMessage.LogError("BTree SendMessage, no action " + actionId);
                return;
            }
            action.ReceiveMessage(this, msg);
        }

        public void Dispose()
        {
            // Reset runs first so the nodes and linked trees are reset before the tables are
            // emptied.
            Reset();
            mActions.Clear();
            mVaribles.Clear();
            VaribleConsign = null;
        }
    }
}
