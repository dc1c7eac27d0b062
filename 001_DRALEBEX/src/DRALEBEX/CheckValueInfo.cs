/*
 * Compares two values A and B. Timing 1 fires for A > B, timing 2 for A == B and timing 3 for A <
 * B. Each side has an int field, an LFixed field and an E_ValueReadType choosing how it is read,
 * and both forms are passed on as parameters 1 to 4.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class CheckValueInfo : EditorInfoNew
    {
        public CheckValueInfo()
        {
            mId = 2097;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机id:",
                    "    id = 1 : A > B",
                    "    id = 2 : A == B",
                    "    id = 3 : A < B",
                    "参数id:",
                    "    id = 1 : A(int)",
                    "    id = 2 : B(int)",
                    "    id = 3 : A(LFixed)",
                    "    id = 4 : B(LFixed)",
                };
                return explain;
            }
        }

        /// <summary>
        /// Int form of A, passed as parameter 1; the LFixed form below is parameter 3.
        /// </summary>
        [Action("A", "coder")]
        public int AValue { get; set; }

        [Action("A(LFixed)", "coder")]
        public LFixed ALValue { get; set; }

        /// <summary>
        /// Read type for A, chosen from an enum in the editor. It has no constructor default.
        /// </summary>
        [Action("A的读取方式", "coder", E_EditType.ENUM)]
        public E_ValueReadType AValueType { get; set; }

        /// <summary>
        /// Int form of B, passed as parameter 2; the LFixed form below is parameter 4.
        /// </summary>
        [Action("B", "coder")]
        public int BValue { get; set; }

        [Action("B(LFixed)", "coder")]
        public LFixed BLValue { get; set; }

        [Action("B的读取方式", "coder", E_EditType.ENUM)]
        public E_ValueReadType BValueType { get; set; }

    }
}
