/*
 * Publishes itself in the skill's user status under SaveToVOKey and, when enabled, listens for the
 * round-finished message of the occupy-card mode. On that message it force-stops whatever action
 * is stored under StopActionKey. It finishes once it is force-stopped itself, and Reset undoes
 * both the publication and the subscription.
 */
using UnityEngine;
using TBL;
namespace DRALEBEX
{
public class KOpListenEventsAndStopAction : KBaseAction
{

    public ListenEventsAndStopActionActionInfo Model;
    public KOpListenEventsAndStopAction()
    {
        this.Model = new ListenEventsAndStopActionActionInfo();
        this.SetEditorInfo(this.Model);
    }

    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpListenEventsAndStopAction>(E_KActionType.KOpListenEventsAndStopAction, "监听特殊事件原子");
    }

    protected override void OnEditorInfoChange()
    {
        this.Model = this.EditorInfo as ListenEventsAndStopActionActionInfo;
    }

    protected override KActionResult UpdateSelf()
    {
        if (ForcedStoped)
        {
            return KActionResult.FINISHED;
        }
        return KActionResult.CONTINUE;
    }

    protected override void Start(KBaseAction parent)
    {
        base.Start(parent);
        var notifier = KernalCache.Instance.BattleNotifier;
        var UserStatus = SkillInfo.GetUserStatus();
        // Stored so other actions can find this one by key; a later instance under the same key
        // replaces it.
        UserStatus[Model.SaveToVOKey] = this;
        if (Model.OccupyCarRoundFinised)
        {
            notifier.Regist("OCCUPY_CARD_MODE_ROUND_FINISHED", this);
        }
    }

    public override void OnMessage(ref EventArgumentsF e)
    {
        switch (e.type)
        {
            case "OCCUPY_CARD_MODE_ROUND_FINISHED":
                StopActionByKey();
                break;
        }
    }

    void StopActionByKey()
    {
        var UserStatus = SkillInfo.GetUserStatus();
        // Nothing happens if the key holds no action.
        var a = UserStatus[Model.StopActionKey] as KBaseAction;
        if (a != null)
        {
            a.ForceStop();
        }
    }

    protected override void Reset()
    {
        base.Reset();
        var UserStatus = SkillInfo.GetUserStatus();
        var a = UserStatus[Model.SaveToVOKey] as KOpListenEventsAndStopAction;
        // Clears the slot only if it still points to this instance, so a newer instance stored
        // under the same key is kept.
        if (a == this)
        {
            UserStatus[Model.SaveToVOKey] = null;
        }
        var notifier = KernalCache.Instance.BattleNotifier;
        // Uses the same condition as the registration in Start, so each subscription made there is
        // removed.
        if (Model.OccupyCarRoundFinised)
        {
            notifier.Remove("OCCUPY_CARD_MODE_ROUND_FINISHED", this);
        }
    }

    protected override void OnBeforeReset()
    {
    }
}
}
