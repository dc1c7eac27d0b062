/*
 * Static entry point that starts and stops the kernel cache and the VM cache as a pair. SetUp runs
 * once until shutdown begins: it links two pairs of pipes as mutual duals, resets frame info,
 * enables the VM thread, and gives one end of each pair to each cache. StartToShutDown kills the
 * thread and leaves a persistent helper object, which clears the VM cache on its next Update after
 * ShutDown has run. If ShutDown already ran, the cache is cleared at once.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public static class KVFacade
    {
        static bool sShutDown;

        static KVFacadeWaitForDestroy sWaitToDestroy;

        static bool sInited;

        public static void SetUp(int seed)
        {
            if (!sInited)
            {
                // Set before the try block, so a failed setup is only logged and SetUp stays
                // blocked until StartToShutDown clears the flag.
                sInited = true;
            }
            else
            {
                return;
            }

            sShutDown = false;
            try
            {
                const int clientFrameDelayPipeSize = 0;
                const int frameDelayPipeSize = 500;

                AsyncEventPipe_Frame vmCachClientPipe = new AsyncEventPipe_Frame(clientFrameDelayPipeSize);
                AsyncEventPipe_Frame vmCacheGamePipe = new AsyncEventPipe_Frame(frameDelayPipeSize);
                // Each pipe in a pair is the other's dual. KernalCache gets one end of each pair
                // and VMCache gets the other, which connects the two caches.
                vmCachClientPipe.SetDual(vmCacheGamePipe);
                vmCacheGamePipe.SetDual(vmCachClientPipe);

                AsyncEventPipe otherGamePipe = new AsyncEventPipe(frameDelayPipeSize);
                AsyncEventPipe vmCacheOtherPipe = new AsyncEventPipe(frameDelayPipeSize);
                otherGamePipe.SetDual(vmCacheOtherPipe);
                vmCacheOtherPipe.SetDual(otherGamePipe);

                // Frame info is reset and the thread enabled before either cache is set up.
                FrameInfo.Reset();
                VMConfig.EnabledThread();

                KernalCache.CreateInstance();

                KernalCache.Instance.SetUp(seed, vmCachClientPipe, otherGamePipe);

                SimpleSingleton<VMCache>.Instance.SetUp(seed, vmCacheGamePipe, vmCacheOtherPipe);
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        public static void StartToShutDown()
        {
            if (sInited)
            {
                sInited = false;
            }
            else
            {
                return;
            }

            if (!sShutDown)
            {
                // The helper survives scene loads and holds off ClearVmCache until ShutDown sets
                // CanDestroy.
                sWaitToDestroy = new GameObject()
                {
                    name = "WAIT_TO_DESTROY",
                }.AddComponent<KVFacadeWaitForDestroy>();

                VMConfig.KillThread();
            }
            else
            {
                // ShutDown has already run, so no helper is needed and the cache is cleared now.
                ClearVmCache();
            }
        }

        public static void ShutDown()
        {
            if (!sShutDown)
            {
                sShutDown = true;
            }
            else
            {
                return;
            }

            if (KernalCache.HasInstance())
            {
                // Guarded by HasInstance, so ShutDown still completes when the instance was never
                // created.
                KernalCache.Instance.Dispose();
            }

            if (sWaitToDestroy != null)
            {
                sWaitToDestroy.CanDestroy = true;
                sWaitToDestroy = null;
            }
        }

        static public void ClearVmCache()
        {
            SimpleSingleton<VMCache>.Instance.CleanUp();
            VMBridge.ResetCallback();
            VMConfig.Reset();
        }
    }

    public class KVFacadeWaitForDestroy : MonoBehaviour
    {
        private void Awake()
        {
            // Keeps the helper alive across scene loads until it has cleared the cache.
            DontDestroyOnLoad(gameObject);
        }

        public bool CanDestroy;

        private void Update()
        {
            if (CanDestroy)
            {
                KVFacade.ClearVmCache();
                Destroy(gameObject);
            }
        }
    }
}
