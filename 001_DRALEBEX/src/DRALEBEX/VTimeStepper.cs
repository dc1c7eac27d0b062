/*
 * Keeps one time stepper per VMCache, holding the configured frame time, a flush flag and a
 * kernal-paused flag. The private constructor makes Create the only way to build one, and Create
 * reuses the existing instance. Current returns null until Create has run.
 */
using UnityEngine;


namespace DRALEBEX
{
    public sealed class VTimeStepper
    {
        
        public readonly float FrameTime;
        public bool mFlush;
        public bool KernalPaused;

        private VTimeStepper() {
            FrameTime = GameConfig.FrameTime;
            mFlush = false;
        }

        public void SetKernalPaused(bool val) {
            this.KernalPaused = val;
        }

        public static VTimeStepper Current {
            get {
                var instance = VMCache.Instance;
                return instance.TimeStepper;
            }
        }

        public static VTimeStepper Create() {
            var vm = VMCache.Instance;
            var ts = vm.TimeStepper;
            if (ts == null)
            {
                ts = new VTimeStepper();
                vm.SetTimeStepper(ts);
            }
            return ts;
        }
    }
}
