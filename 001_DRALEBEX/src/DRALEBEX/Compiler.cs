using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 编译器
    /// </summary>
    public class Compiler
    {
        /// <summary>
        /// 程序员
        /// </summary>
        public const string CODER = "coder";

        /// <summary>
        /// 美术
        /// </summary>
        public const string ARTIST = "artist";

        /// <summary>
        /// 策划
        /// </summary>
        public const string DESIGNER = "designer";
    }
}
