/*
 * Trims the caster's summons to Model.MaxCount during Start by removing the first counted summon
 * in list order, one at a time. CalculateCount and RemoveEarliestSummon apply the same tag filter,
 * so what is counted is exactly what may be removed. Changing one filter without the other can
 * make the loop run until its guard stops it. Each removal raises event 1, with the removed summon
 * and its position available through GetParentActionParam.
 */
using System.Collections.Generic;
using TBL;
using UnityEngine;
namespace DRALEBEX
{
public class KOpLimitSummonCount : KBaseAction
{
    public LimitSummonCountActionInfo Model;
    KernalEntity mTarget;
    Vec3 mPosBeforeRemove;
    public KOpLimitSummonCount()
    {
        this.Model = new LimitSummonCountActionInfo();
        this.SetEditorInfo(this.Model);
    }
    public static void SetUp(KActionReflector R)
    {
        R.Regist<KOpLimitSummonCount>(E_KActionType.KOpLimitSummonCount, "超过最大数量则移除最早的实例");
    }
    protected override void OnEditorInfoChange()
    {
        this.Model = this.EditorInfo as LimitSummonCountActionInfo;
    }

    protected override void Start(KBaseAction prevNode)
    {
        base.Start(prevNode);
        InitParam(prevNode);
    }
    void InitParam(KBaseAction parent)
    {
        CheckLogic();
    }

    void CheckLogic()
    {
        var L = this.SkillInfo.Parent.SummonInfo.GetSummonList();
        if (L == null)
        {
            return;
        }
        // The loop runs at most as many times as there were summons at the start, so it ends even
        // when a removal fails. For example, a MaxCount of 2 with four counted summons removes
        // two.
        int tryCount = 0;
        int totalCount = L.Count;
        while (CalculateCount(L) > Model.MaxCount)
        {
            RemoveEarliestSummon(L);
            tryCount++;
            if (tryCount >= totalCount)
            {
                break;
            }
        }
    }

    /// <summary>
    /// With FiltTag set, summons whose tag equals TagValue are left out. Otherwise, with MatchTag
    /// set, summons whose tag differs from MatchTagValue are left out. A summon with no IntValue
    /// under the tag is counted. FiltTag takes precedence when both are set.
    /// </summary>
    int CalculateCount(List<KernalEntity> L)
    {
        int count = 0;
        for (int i = 0, max = L.Count; i < max; ++i)
        {
            KernalEntity e = L[i];
            if (Model.FiltTag.Filled())
            {
                var curTagValue = e.Model.SkillStatusInfo.GetVO()[Model.FiltTag] as IntValue;
                if (curTagValue != null && curTagValue.value == Model.TagValue)
                {
                    continue;
                }
            }
            else if (Model.MatchTag.Filled())
            {
                var curTagValue = e.Model.SkillStatusInfo.GetVO()[Model.MatchTag] as IntValue;
                if (curTagValue != null && curTagValue.value != Model.MatchTagValue)
                {
                    continue;
                }
            }
            count++;
        }
        return count;
    }

    /// <summary>
    /// Uses the same filter as CalculateCount and picks the first summon that passes it.
    /// </summary>
    void RemoveEarliestSummon(List<KernalEntity> L)
    {
        KernalEntity target = null;

        for (int i = 0, max = L.Count; i < max; ++i)
        {
            KernalEntity item = L[i];
            if (Model.FiltTag.Filled())
            {
                var curTagValue = item.Model.SkillStatusInfo.GetVO()[Model.FiltTag] as IntValue;
                if (curTagValue != null && curTagValue.value == Model.TagValue)
                {
                    continue;
                }
            }
            else if (Model.MatchTag.Filled())
            {
                var curTagValue = item.Model.SkillStatusInfo.GetVO()[Model.MatchTag] as IntValue;
                if (curTagValue != null && curTagValue.value != Model.MatchTagValue)
                {
                    continue;
                }
            }
            target = item;
            break;
        }
        if (target != null)
        {
            // The summon is notified and reset before removal. If RemoveSummon fails, no event is
            // raised and mTarget keeps the summon.
            target.KNotifier.DispatchCmd("3");
            target.Reset();
            SetDescInfo(target);
            if (!this.SkillInfo.Parent.SummonInfo.RemoveSummon(target))
            {
                return;
            }
            // mTarget is cleared right after the event, so the params report the summon only until
            // then.
            EventTiming(1);
            this.mTarget = null;
        }
    }

    void SetDescInfo(KernalEntity se)
    {
        this.mTarget = se;
        this.mPosBeforeRemove = this.mTarget.Transform.position;
    }

    /// <summary>
    /// Ids 1 and 4 return the removed summon, and ids 2 and 3 its position captured before removal.
    /// With no current target, the default param is returned.
    /// </summary>
    public override CommonActionParam GetParentActionParam(int id)
    {
        CommonActionParam p = default(CommonActionParam);
        if (this.mTarget == null)
        {
            return p;
        }
        switch (id)
        {
            case 1:
                p.O = this.mTarget;
                break;
            case 3:
                p = mPosBeforeRemove;
                break;
            case 2:
                p = mPosBeforeRemove;
                break;
            case 4:
                p.O = this.mTarget;
                break;
            default:
                break;
        }
        return p;
    }

    protected override void Reset()
    {
        base.Reset();
        this.mTarget = null;
    }

    /// <summary>
    /// All work is done in Start; the action never finishes on its own.
    /// </summary>
    protected override KActionResult UpdateSelf()
    {
        return KActionResult.CONTINUE;
    }

}
}
