/*
 * Static notification hooks for frame readiness, calculation start and finish, game over and
 * pushed data; they take a data size or a byte buffer with a finished flag and return nothing.
 */
using UnityEngine;

namespace DRALEBEX
{
    public static class MediatorImpl
    {
        public static void OnFrameReady(int dataSize)
        {
        }

        public static void OnCalculationFinshed(int dataSize)
        {
        }

        public static void OnStartCalculation()
        {

        }

        public static void OnFinishedCalculation()
        {
        }

        public static void OnGameOver()
        {
        }

        public static void OnPushData(byte[] dataCache, bool dataFinished)
        {
        }
    }
}
