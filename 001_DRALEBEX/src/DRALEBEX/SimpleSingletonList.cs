/*
 * Holds registered singletons and tears them all down in one CleanUp pass, then forgets every
 * entry.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX {
    public static class SimpleSingletonList
    {
        public static readonly List<ISingleton> sList = new List<ISingleton>();

        // 不能使用delegate动态调用CleanInstance，delegate不能进入裁剪过程
        public static void CleanUp()
        {
            if (sList.Count > 0)
            {
                for (int i = 0, imax = sList.Count; i < imax; ++i)
                {
                    ISingleton single_ = sList[i];
                    // Suspended entries get no disposal or CleanInstance, yet Clear still drops
                    // them from the list.
                    if (single_.Suspended)
                        continue;

                    // Dispose runs before CleanInstance for singletons that implement IDisposable.
                    if (single_ is IDisposable)
                    {
                        var dispose_ = single_ as IDisposable;
                        dispose_.Dispose();
                    }

                    single_.CleanInstance();
                }
                sList.Clear();
            }
        }
    }

}
