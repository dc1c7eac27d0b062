using System;
using System.Collections.Generic;

namespace LBehaviorTree
{
    /// <summary>
    /// 托管变量：由树外（实体、技能）写入，一个实体的所有行为树共用。
    /// A tree reads a consigned variable in place of its own one with the same id.
    /// </summary>
    public class BTVaribleConsign
    {
        private Dictionary<int, BTVarible> mVaribles = new Dictionary<int, BTVarible>();

        public void SetValue<T>(int id, T value)
        {
            BTVarible varible;
            // The same id with a different type replaces the entry rather than changing its type.
            if (mVaribles.TryGetValue(id, out varible) && varible is BTVarible<T>)
            {
                var varibleT = varible as BTVarible<T>;
                varibleT.value = value;
                varibleT.Active = true;
            }
            else
            {
                mVaribles[id] = new BTVarible<T>(value);
            }
        }

        public BTVarible GetValue(int id)
        {
            BTVarible varible;
            // An inactive entry reads as absent, so the tree falls back to its own variable.
            if (mVaribles.TryGetValue(id, out varible) && varible.Active)
            {
                return varible;
            }
            return null;
        }

        /// <summary>
        /// Entries stay in the table. A later SetValue of the same type revives an entry by setting
        /// Active.
        /// </summary>
        public void Reset()
        {
            foreach (var varible in mVaribles.Values)
            {
                varible.Reset();
            }
        }
    }
}
