/*
 * Typed storage for behavior tree variables. The abstract BTVarible holds the Hard and Active
 * flags and their binary encoding, BTVarible<T> holds one value, and BTVaribleList<T> holds a list
 * it reuses. Copy moves data between variables of matching type, Clone builds a new variable with
 * the same contents, and Reset clears the contents.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace LBehaviorTree
{
    /// <summary>行为树基本参数的存储容器，基本数据类型，以及基本数据类型的列表
    /// （节点的输入输出参数容器）
    /// </summary>
    [Serializable]
    public abstract class BTVarible : IEncodable
    {
        public bool Hard;

        public abstract void Reset();
        public abstract void Copy(BTVarible varible);
        public abstract BTVarible Clone();

        /// <summary>
        /// 是否存在，存档时获取到已存在的值
        /// </summary>
        public bool Active = true;

        protected BTVarible() { }

        /// <summary>
        /// Writes Hard then Active, and Decode must read them in that same order; overrides that
        /// add data keep the base fields first.
        /// </summary>
        public virtual void Encode(BinaryWriter Out)
        {
            Out.Write(Hard);
            Out.Write(Active);
        }

        public virtual void Decode(BinaryReader In)
        {
            Hard = In.ReadBoolean();
            Active = In.ReadBoolean();
        }
    }
    
    /// <summary>行为树参数的存储容器</summary>
    [Serializable]
    public class BTVarible<T> : BTVarible
    {
        /// <summary>
        /// 变量数值
        /// </summary>
        public T value;

        public BTVarible(T v) { value = v; }

        /// <summary>执行后重置</summary>
        public override void Reset()
        {
            value = default(T);
            Active = false;
        }

        public override string ToString()
        {
            return value.ToString();
        }
        public override void Copy(BTVarible varible)
        {
            // The source must be this closed generic type or a subclass of it; on a mismatch an
            // error is logged and this variable stays unchanged.
            if (varible is BTVarible<T>)
            {
                var varibleT = varible as BTVarible<T>;
                value = varibleT.value;
                Active = varibleT.Active;
            }
            else
            {
                LogMessage.LogError("BTVarible CopyTo, Type error!");
            }
        }

        public override BTVarible Clone()
        {
            // Clone copies value by assignment, so for a reference type T both variables share the
            // same object.
            return new BTVarible<T>(value) { Active = Active };
        }
    }

    /// <summary>行为树参数的存储容器</summary>
    [Serializable]
    public class BTVaribleList<T> : BTVarible<List<T>>
    {
        public BTVaribleList()
            : base(new List<T>())
        { }

        /// <summary>执行后重置</summary>
        public override void Reset()
        {
            // Clears in place, keeping the same List instance and leaving Active as it is.
            value.Clear();
        }

        public override void Copy(BTVarible varible)
        {
            // Without this check, the Clear below would empty the source before its elements are
            // copied.
            if (this == varible)
            {
                // 自己拷贝自己，不执行操作
                return;
            }
            // The list is cleared before the type check, so a mismatched source leaves this list
            // empty.
            value.Clear();

            if (varible is BTVaribleList<T>)
            {
                List<T> valueT = (varible as BTVaribleList<T>).value;
                for (int i = 0, imax = valueT.Count; i < imax; ++i)
                {
                    value.Add(valueT[i]);
                }
            }
            else
            {
                LogMessage.LogError("BTVarible CopyTo, Type error!");
            }
        }

        public override BTVarible Clone()
        {
            BTVaribleList<T> varible = new BTVaribleList<T>();
            varible.Copy(this);
            return varible;
        }
    }
}
