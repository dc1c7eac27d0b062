/*
 * Exposes one static, read-only Notifier instance shared by every caller.
 */
using UnityEngine;

namespace DRALEBEX
{
    public sealed class E_UIEvent
    {
        public static readonly Notifier sNotifier = new Notifier();
    }
}
