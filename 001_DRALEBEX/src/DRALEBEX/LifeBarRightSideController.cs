/*
 * Creates and drives the widget shown on the right side of an entity's life bar, chosen from the
 * entity's skills. Init asks GetUIPath for the first skill whose X_Skill row has show_power_bar
 * set and a right_side_ui_path that passes Filled. It skips two specific energy paths, takes an
 * instance of the chosen path from VMCache's pool, parents it under root at zero offset and unit
 * scale, and passes the skill's list index to its LifeBarRightSideBase component. Update forwards
 * each tick to that component, and Dispose releases it once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace DRALEBEX
{
    public class LifeBarRightSideController : IDisposable
    {
        LifeBarRightSideBase mBehavior;
        bool mDisposed;

        public LifeBarRightSideController()
        {

        }

        public void Init(ViewEntity entity, GameObject root)
        {
            //界面路径        
            string path;
            int skillIndex;
            if (!GetUIPath(entity, out path, out skillIndex))
            {
                return;
            }
            // For these two paths nothing is created, so mBehavior stays null and Update does
            // nothing.
            if (path.Equals("UI/LifeBarEx/EnergyRightSide_Seris") || path.Equals("UI/LifeBarEx/EnergyRightSide_HML"))
            {
                return;
            }
            //实例化
            GameObject go = VMCache.Instance.GetFromPool(path);
            if (go != null)
            {
                go.transform.SetParent(root.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.SetActive2(true);
                // If the pooled object has no LifeBarRightSideBase, it stays parented and active
                // but Update has nothing to forward to.
                mBehavior = go.GetComponent<LifeBarRightSideBase>();
                if (mBehavior != null)
                {
                    mBehavior.Init(entity, skillIndex);
                }
            }
        }

        bool GetUIPath(ViewEntity entity, out string path, out int skillIndex)
        {
            path = string.Empty;
            skillIndex = -1;
            List<VSkillInfo> skillInfo = entity.Model.UiInfo.SkillsInfo;
            if (skillInfo == null || skillInfo.Count == 0)
            {
                return false;
            }
            // skillIndex is the position in SkillsInfo, counting null entries, so widgets can
            // index the same list later.
            for (int i = 0, count = skillInfo.Count; i < count; i++)
            {
                VSkillInfo info = skillInfo[i];
                if (info == null)
                {
                    continue;
                }
                TBL.X_Skill.Data.Values metaData = null;

                if (!TBL.X_Skill.Data.map.TryGetValue(info.SkillID, out metaData))
                {
                    continue;
                }
                if (metaData.show_power_bar == 0)
                {
                    continue;
                }
                path = metaData.right_side_ui_path;
                if (path.Filled())
                {
                    path = UIPanelPrefabPathConfig.ReplaceToSteamStr(path);
                    skillIndex = i;
                    return true;
                }
            }
            return false;
        }

        public void Update(ViewEntity entity)
        {
            if (mBehavior != null)
            {
                mBehavior.UpdateSelf(entity);
            }
        }

        public void Dispose()
        {
            if (mDisposed) { return; }
            mDisposed = true;
            mBehavior = mBehavior.TryDispose();
        }
    }
}
