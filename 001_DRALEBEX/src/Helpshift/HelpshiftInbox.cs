/*
 * Defines the kinds of action an inbox message can carry, with UNKNOWN as the zero default, and a
 * callback interface that receives the identifier of a clicked inbox push notification.
 */
namespace Helpshift
{
    public enum HelpshiftInboxMessageActionType
    {
        UNKNOWN = 0,
        OPEN_DEEP_LINK = 1,
        SHOW_FAQS = 2,
        SHOW_FAQ_SECTION = 3,
        SHOW_CONVERSATION = 4,
        SHOW_SINGLE_FAQ = 5,
        SHOW_ALERT_TO_RATE_APP = 6,
    }

    public interface IHelpshiftInboxPushNotificationDelegate
    {
        void OnInboxMessagePushNotificationClicked(string messageIdentifier);
    }
}
