/*
 * Names the Steam payment success and failure events and provides a shared static Notifier.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class PurchaseEvents
    {
        public const string STEAM_PAY_SUCCESS = "STEAM_PAY_SUCCESS";
        public const string STEAM_PAY_Failed = "STEAM_PAY_Failed";
        public static Notifier notifier = new Notifier();
    }  

}
