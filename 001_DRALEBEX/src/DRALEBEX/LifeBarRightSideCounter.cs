/*
 * Shows how many stacks of BuffId an entity carries as a number. Init stores the skill index and
 * hides the object; each UpdateSelf reads the count from UiInfo and shows the label with it when
 * above zero, hiding the object otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LifeBarRightSideCounter : LifeBarRightSideBase
    {
        public Text mLabel;

        bool mDisposed;

        public int BuffId = 0;
        int mSkillIndex = -1;

        public LifeBarRightSideCounter()
        {

        }

        void SetValue(int value)
        {
            if (mLabel != null)
            {
                mLabel.text = value.ToString();
            }
        }

        #region implement of abstract methods
        public override void Init(ViewEntity entity, int skillIndex)
        {
            mSkillIndex = skillIndex;
            gameObject.SetActive2(false);
        }

        public override void UpdateSelf(ViewEntity entity)
        {
            // With a real skill index only player entities update; with -1 any entity does.
            if (mSkillIndex >= 0 && !entity.Model.IsPlayer())
            {
                return;
            }
            // BuffId 0 means no buff is set, so the object keeps the hidden state from Init.
            if (BuffId == 0)
            {
                return;
            }
            int count = entity.Model.UiInfo.GetBuffOverlyingCount(BuffId);
            if (count > 0)
            {
                SetValue(count);
                gameObject.SetActive2(true);
            }
            else
            {
                gameObject.SetActive2(false);
            }
        }

        #endregion

        #region IDisposable
        public override void Dispose()
        {
            if (mDisposed) { return; }
            mDisposed = true;
            mLabel = mLabel.TryDispose();
        }
        #endregion
    }
}
