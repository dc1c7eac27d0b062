/*
 * Visibility rules between view entities. CanSee returns false when either entity or its model is
 * missing and true for any pair on the same team. For an enemy pair it applies the viewer's smoke
 * state and the target's hide info, and uses the fog-of-war result too when that system is
 * enabled. IsHide reports whether an entity is in grass or has hide entries, without considering
 * who is looking.
 */
using UnityEngine;

namespace DRALEBEX
{
    public static class ViewEntityExtends
    {
        /// <summary>
        /// 判断entity能否看到other
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="other"></param>
        /// <param name="checkBuilding"></param>
        /// <returns></returns>
        public static bool CanSee(this ViewEntity entity, ViewEntity other, bool checkBuilding = true)
        {
            // Checks run in a fixed order and the first one that matches decides the result.
            if (entity != null && other != null)
            {
                ViewEntityModel model = entity.Model;
                ViewEntityModel otherModel = other.Model;
                if (model != null && otherModel != null)
                {
                    if (model.TeamId != otherModel.TeamId)
                    {
                        if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
                        {
                            // Under fog of war, a smoked viewer sees nothing. A target hidden by
                            // fog is still seen when it carries a lock-target buff or has the
                            // viewer in its lock list. A target the fog reveals is shown if
                            // anti-hide is on, hidden if it has any hide entries, and shown
                            // otherwise.
                            bool fogCanSee = KFogOfWarLogic.Instance.EntityCanSeeEntity(entity, other);
                            if (model.UiInfo != null && model.UiInfo.IsSmokeState)
                            {
                                return false;
                            }
                            KVHideInfo hideInfo = otherModel.HideInfo;

                            if (hideInfo != null)
                            {
                                if (!fogCanSee)
                                {
                                    bool isTagTar = hideInfo.HasLockTargetBuff || hideInfo.LockTargetByList.Contains(entity.Uid);
                                    if (isTagTar)
                                    {
                                        return true;
                                    }
                                }
                                if (fogCanSee && hideInfo.IsAntiHide)
                                {
                                    return true;
                                }
                                if (fogCanSee && hideInfo.HideListCount > 0)
                                {
                                    return false;
                                }
                            }
                            return fogCanSee;
                        }
                        else
                        {
                            // Without fog, smoke blinds the viewer first, then lock marks reveal,
                            // then grass hides, then anti-hide reveals, and finally any hide entry
                            // hides. A locked target in grass is therefore seen, while an
                            // anti-hide target in grass is not.
                            if (model.UiInfo != null && model.UiInfo.IsSmokeState)
                            {
                                return false;
                            }
                            KVHideInfo hideInfo = otherModel.HideInfo;
                            if (hideInfo != null)
                            {
                                bool isTagTar = hideInfo.HasLockTargetBuff || hideInfo.LockTargetByList.Contains(entity.Uid);
                                if (isTagTar)
                                {
                                    return true;
                                }
                                if (hideInfo.IsHidingInGrass)
                                {
                                    return false;
                                }
                                if (hideInfo.IsAntiHide)
                                {
                                    return true;
                                }
                                if (hideInfo.HideListCount > 0)
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    // Reached by teammates and, without fog, by an enemy that passed every check
                    // above.
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The viewer plays no part here; VisibleCtrl uses the result to decide whether the hide
        /// alpha applies.
        /// </summary>
        public static bool IsHide(this ViewEntity entity)
        {
            if (entity != null && entity.Model != null)
            {
                KVHideInfo hideInfo = entity.Model.HideInfo;
                if (hideInfo != null)
                {
                    if (hideInfo.IsInGrass)
                    {
                        return true;
                    }
                    if (hideInfo.HideListCount > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
