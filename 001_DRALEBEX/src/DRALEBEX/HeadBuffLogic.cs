/*
 * Shows one entity's head buff: an icon chosen by buff id and a slider holding the fraction of the
 * buff's duration still left. SetData must be called before UpdateHeadbuffLogic, which reads the
 * entity model's UI info on every update. Show and Hide move the object between two stored
 * positions; Hide does not deactivate it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HeadBuffLogic:System.IDisposable
    {
        private GameObject mObj;
        private Image icon;
        private Slider bar;
        private ViewEntity entity;
        /// <summary>
        /// Icon id currently displayed; it becomes -1 on a hide, so the next valid id reloads the
        /// icon.
        /// </summary>
        private int CurShowBuffIcon;
        private bool bShow;

        private bool mDispose;

        public HeadBuffLogic(GameObject content)
        {
            mObj = content;
            icon = content.GetChildUIScript<Image> ("Icon");
            bar = content.GetChildUIScript<Slider> ("Bar");
        }

        public void SetData(ViewEntity target)
        {
            entity = target;
        }

        /// <summary>
        /// Guarded so that only the first call releases the objects.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDispose)
                mDispose = true;
            else
                return;

            mObj = mObj.TryDispose ();
            icon = icon.TryDispose ();
            bar = bar.TryDispose ();

            entity = null;
            bShow = false;
        }

        public void UpdateHeadbuffLogic()
        {
            if (entity.Model == null)
                return;
            HeroUiInfo info = entity.Model.UiInfo;
            // Entities with no buff duration configured return here, leaving the display as it
            // was.
            if (info.BuffDuring <= 0)//如果没配表
                return;
            int iconId = info.BuffIcon;
            if (iconId == -1)
            {
                CurShowBuffIcon = -1;
                Hide();
                return;
            }

            // The icon is reloaded and the object shown only when the id changes; the same id just
            // refreshes the progress.
            if (CurShowBuffIcon != iconId)
            {
                CurShowBuffIcon = iconId;
                Show();
                ResetIcon(CurShowBuffIcon);
                //显示新的头顶Buff
            }

            UpdateProgress();

        }

        void ResetIcon(int ShowIcon)
        {
            // If the buff icon asset fails to load, the previous sprite stays.
            ResLoader lResLoader = SimpleSingleton<ResManager>.Instance.Load (UIPanelPrefabPathConfig.BUFF_ICON_PATH, false);
            if (lResLoader.mMainAsset != null)
            {
                // The sprite is looked up by the icon id's decimal text among the loaded icons.
                Sprite lSprite = lResLoader.LoadAll().GetResFromVec<Sprite>(ShowIcon.ToString()); 
                icon.sprite = lSprite;
            }

        }

        void UpdateProgress()
        {
            #region 更新血条显示
            //activeSelf判断渲染是否所在activeInheirarchy层级是否活着
            if (mObj.activeSelf)
            {
                HeroUiInfo info = entity.Model.UiInfo;
                float TotalDuring = info.BuffDuring;
                // Fraction left = (duration − elapsed) / duration; for example, duration 10 and
                // elapsed 4 give 0.6. A zero duration shows 0 instead of dividing.
                float Duing = TotalDuring - info.ElapsedTime;
                if (TotalDuring != 0)
                    bar.value = Duing / TotalDuring;
                else
                    bar.value = 0;
            }
            #endregion
        }

        public void Show()
        {
            mObj.SetActive2(true);
            // The position is reset only on a change from hidden to shown, not on every call.
            if (!bShow)
            {
                mObj.transform.localPosition = GameConfig.DEFAULT_BUFF_POSITION;
                bShow = true;
            }
        }

        public void Hide()
        {
            if (bShow)
            {
                mObj.transform.localPosition = GameConfig.BATTLE_NUMBER_MOVE_POSITION;
                bShow = false;
            }
        }
    }
}
