/*
 * Defines Helpshift event handlers on a MonoBehaviour. Each handler writes its string argument to
 * the Debugger log and changes no state. registrationSucceededEvent also passes the registration
 * id to HelpshiftLog.e.
 */
using UnityEngine;

public class HelpShiftCallBack : MonoBehaviour
{
    public void helpshiftSessionBegan(string message)
    {
        Debugger.Log("Session Began ************************************************************ = "+ message);
    }

	/// <summary>
	/// Declared without public, unlike the other handlers. It logs through both Debugger and
	/// HelpshiftLog.e with the tag Helpshift-HS.
	/// </summary>
	void  registrationSucceededEvent(string registrationId)
	{
		Debugger.Log("registrationSucceededEvent: " + registrationId);
        Helpshift.HelpshiftLog.e("Helpshift-HS", registrationId);
	}

    public void helpshiftSessionEnded(string message)
    {
        Debugger.Log("Session ended ************************************************************ = " + message);
    }

    public void alertToRateAppAction(string result) {
        Debugger.Log("User action on alert :====================" + result);
    }

    public void didReceiveNotificationCount(string count) {
        Debugger.Log("Notification async count :======================= "  + count);
    }

    public void didReceiveNotification(string message) {
        Debugger.Log("+++++++++++++++Notification message: "  + message);
    }

    public void didReceiveInAppNotificationCount(string count) {
        Debugger.Log("In-app Notification count : " + count);
    }

    public void newConversationStarted(string newConversationMessage) {
		Debugger.Log("newConversationStarted : " + newConversationMessage);
    }

    /// <summary>
    /// The only handler without an argument; it logs a fixed line.
    /// </summary>
    public void conversationEnded() {
        Debugger.Log("Helpshift conversation ended.");
    }
}
