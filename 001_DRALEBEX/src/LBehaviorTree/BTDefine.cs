/*
 * Behavior-tree definitions: node results with Invalid as the zero default, target sorting
 * criteria, and an interface for binary self-serialization, where Decode must read fields in
 * Encode's order.
 */
using System;
using System.IO;

namespace LBehaviorTree
{
    [Serializable]
    public enum BTResult
    {
        Invalid = 0,
        Success = 1,
        Failure = 2,
        Running = 3,
    }

    [Serializable]
    public enum E_BTTargetSortGist
    {
        Distance = 0,
        Hp_Percent = 1,
        Hp_AbsValue = 2,
    }

    public interface IEncodable
    {
        void Encode(BinaryWriter Out);
        void Decode(BinaryReader In);
    }
}
