/*
 * Collects the purchase event name strings in one place, alongside a shared static Notifier. The
 * UI_ names cover begin, success, failure, cancel, init failure, busy server, no support and price
 * refresh.
 */
namespace DRALEBEX
{
    public static class E_PurchaseEvent
    {
        public const string Buy = "Buy";
        public const string UI_PurchaseBegin = "UI_PurchaseBegin";
        public const string UI_PurchaseSucceed = "UI_PurchaseSucceed";
        public const string UI_PurchaseFailed = "UI_PurchaseFailed";
        public const string UI_PurchaseCancel = "UI_PurchaseCancel";
        public const string UI_PurchaseInitFailed = "UI_PurchaseInitFailed";
        public const string UI_PurchaseServerBusy = "UI_PurchaseServerBusy";
        public const string UI_PurchaseNoSupport = "UI_PurchaseNoSupport";

        public const string UI_RefreshPriceUI = "UI_RefreshPriceUI";

        /// <summary>
        /// Created once, when the class is first used, and shared by every caller.
        /// </summary>
        public static readonly Notifier sNotifier = new Notifier();
    }

}
