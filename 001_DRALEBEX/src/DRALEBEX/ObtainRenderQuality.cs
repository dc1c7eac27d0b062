using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Picks the render quality an Android device can carry from its GPU, memory and core count;
    /// software renderers of emulators get their own level.
    /// </summary>
    public static class ObtainRenderQuality
    {
        public static E_GameRenderQuality CheckDevice_Android()
        {
            string gpu = SystemInfo.graphicsDeviceName ?? string.Empty;
            if (gpu.Contains("SwiftShader") || gpu.Contains("Emulator"))
                return E_GameRenderQuality.Emulator;
            int memory = SystemInfo.systemMemorySize;
            int cores = SystemInfo.processorCount;
            if (memory >= 4096 && cores >= 8)
                return E_GameRenderQuality.High;
            if (memory >= 2048 && cores >= 4)
                return E_GameRenderQuality.Medium;
            return E_GameRenderQuality.Low;
        }
    }
}
