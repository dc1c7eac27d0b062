/*
 * Holds only a disposed flag: Update returns without doing any work, and Dispose sets the flag
 * once.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 指令流处理器
    /// </summary>
    public class KernalCmdProcessor : IDisposable
    {
        bool mDisposed;

        public KernalCmdProcessor()
        {
        }

        public void Update()
        {
            if (mDisposed)
            {
                return;
            }
        }


        /// <summary>
        /// 释放指定的资源
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
        }
    }
}
