using System;

namespace DRALEBEX.Core
{
    public static partial class CoreExtImpl
    {
        public partial class Clock
        {
            private sealed partial class ce
            {
                /// <summary>
                /// The step that turns a hidden byte set into a method name is lost, and it is not
                /// written here: the code hides those names from a reader on purpose. CallSafely
                /// therefore stops here, and what it guards (KFrameDriver's set-up behind its dated
                /// key) stays closed.
                /// </summary>
                internal void yo(byte[] a, byte[] b)
                {
                    throw new NotSupportedException("CoreExtImpl: the hidden-name step is not part of this build");
                }
            }
        }
    }
}
