/*
 * Two static send delegates taking a byte array, an int and two flags; Reset sets both to null.
 */
using System;

namespace DRALEBEX
{
    public static class VMSender
    {
        public static void Reset()
        {
            SendToKernal = null;
            SendEventToKernal = null;
        }

        public static Action<byte[], int, bool, bool> SendToKernal;        
        public static Action<byte[], int, bool, bool> SendEventToKernal;        
    }
}
