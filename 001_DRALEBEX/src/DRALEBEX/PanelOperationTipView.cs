using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using proto;
using UnityEngine.UI;
using DG.Tweening;

namespace DRALEBEX
{
    public class PanelOperationTipView : BasePanelAdapter
    {
        #region Controls
        private UnityEngine.UI.Text mTitle;
        private UnityEngine.UI.Text mNote;
        private UnityEngine.UI.Image mIcon;
        private GameObject mBtnClose;
        private RectTransform mRectTitleBg;
        #endregion

        #region Data
        private int mCurIndex = 0;
        private int mCurActivityId = 0;
        private List<TipsInfo> mListOperationTipsInfo;
        private TipsInfo mCurTipData;
        private PanelOperationTipModel mTipData;
        #endregion

        #region init
        public PanelOperationTipView()
        {
            panelType = EPanelType.Content;
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_OPERATION_TIP);

            mTipData = SimpleSingleton<DataManager>.Instance.OperationTipData;
        }

        public override void Init()
        {
            mNote = GetChildUIScript<Text>("Bg/Note");
            mTitle = GetChildUIScript<Text>("Bg/TopText");
            mIcon = GetChildUIScript<Image>("Bg/Sprite");
            mBtnClose = FindChildObj("Bg/BtnClose");
            mRectTitleBg = FindChild("Bg/Image") as RectTransform;
            mNote.SetTextById(7009);

        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mBtnClose).onPointerClick += ShowNext;
            UGUIClickHandler.Get(mIcon.gameObject).onPointerClick += OpenURL;
        }

        public override void OnShow()
        {
            if (mTipData == null) return;
            mListOperationTipsInfo = mTipData.OperationTipsInfo;
            if (mListOperationTipsInfo != null)
            {
                ShowTips();
            }
        }

        public override void OnBack()
        {
            if (!UIPanelManager.IsOpen("PanelMainView"))
            {
                UIPanelManager.ShowPanel("PanelMainView", null);
            }
            OnShow();
        }

        public override void OnClose()
        {
            ShowNext(null, null);
        }
        #endregion

        #region private function
        private void OperationTipModeEnd()
        {
            if (mLogic != null)
            {
                (mLogic as PanelOperationTipLogic).RemoveAllDownImgCoroutine();
            }
            if (mTipData != null)
            {
                mTipData.HaveShowOperationTips = true;
                mTipData.Clear();
            }
        }

        private void ShowTips()
        {
            mCurTipData = GetCurTipData();
            if (mTipData.IsActiveTip(mCurTipData))
            {
                UpdateView();
            }
            else
            {
                ShowNext(null, null);
            }
        }

        private bool ShowNext(GameObject obj, PointerEventData data)
        {
            mCurTipData = GetNextUsefullTipData();
            UpdateView();
            return true;
        }

        private void UpdateView()
        {
            if (mCurTipData != null)
            {
                mCurActivityId = mCurTipData.activity_id;

                mTitle.SetText(mCurTipData.title);
                mRectTitleBg.sizeDelta = new Vector2(mTitle.preferredWidth + 80, 66);
                UpdateSprite();
            }
            else
            {
                OperationTipModeEnd();
                UIPanelManager.HidePanelByNameFromStack(UI_PANEL_NAME.PANEL_OPERATION_TIP, false);
                //tips播放结束，播放下一个步骤
                SimpleSingleton<MainViewTipsLogic>.Instance.ExcuteNextStep();
            }
        }

        private bool OpenURL(GameObject obj, PointerEventData dat)
        {
            if (mCurTipData != null)
            {
                if (!string.IsNullOrEmpty(mCurTipData.link))
                {
                    Application.OpenURL(mCurTipData.link);
                }
                else
                {
                    OpenGamePanelView(mCurTipData.ui_related);
                }
            }
            return true;
        }

        private void OpenGamePanelView(string param)//ui_related包括两部分(Type_Tag),如 1001
        {
            if (string.IsNullOrEmpty(param)) return;

            string[] pageInfo = param.Split('#');

            int operationId = 0;//运营活动编号
            if (pageInfo.Length > 0 && int.TryParse(pageInfo[0], out operationId))
            {
                UIPanelManager.HidePanelByName("PanelMainView", true);
                int panelId = operationId / 100;//PanelId,101
                int pageId = operationId % 100;//页面tag 1,2,3

                //类型为0，只显示提示
                if (panelId == 0)
                {
                    UIPanelManager.ShowTipsWithText(ExtensionMethods.GetStringById(-50));//等待接口
                    return;
                }
                UIPanelManager.HidePanelByName("PanelMainView", true);
                int switchParam = 0;
                //Type_Tag#
                if (pageInfo.Length > 1)
                {
                    int.TryParse(pageInfo[1], out switchParam);
                }
                StateEnum.OperationViewOpenPanelParam opPanelParam = new StateEnum.OperationViewOpenPanelParam();
                opPanelParam.PageId = pageId;
                opPanelParam.Param = switchParam;//用于跳转标签页或打开指定界面
                UIPanelManager.OpenPanelByID(panelId, opPanelParam, null);
                UIPanelManager.HidePanelByNameFromStack(UI_PANEL_NAME.PANEL_OPERATION_TIP, true);
            }
        }    

        public void UpdateData()
        {

        }

        private TipsInfo GetNextUsefullTipData()
        {
            TipsInfo tipData = GetNextTipData();
            if (tipData != null && mTipData != null)
            {
                bool isActiveTip = mTipData.IsActiveTip(tipData);

                if (!isActiveTip)
                {
                    return GetNextUsefullTipData();
                }
            }
            return tipData;
        }

        private TipsInfo GetNextTipData()
        {
            TipsInfo tipData = null;
            if (mListOperationTipsInfo != null)
            {
                mCurIndex++;

                if (mCurIndex < mListOperationTipsInfo.Count)
                {
                    tipData = mListOperationTipsInfo[mCurIndex];
                }
            }
            return tipData;
        }

        private TipsInfo GetCurTipData()
        {
            TipsInfo tipData = null;
            if (mListOperationTipsInfo != null)
            {
                if (mCurIndex < mListOperationTipsInfo.Count)
                {
                    tipData = mListOperationTipsInfo[mCurIndex];
#if CARD_DEBUG
                    UnityEngine.Debug.LogError("[Tips]:GET TIPS ID=" + tipData.activity_id);
#endif
                }
            }
            return tipData;
        }

        public void UpdateSprite(int activityId)
        {
            if(activityId == mCurActivityId)
            {
                UpdateSprite();
            }
        }
        #endregion
        #region method called by owner
        public override void OnHide()
        {
        }
        #endregion

        #region utility
        private void UpdateSprite()
        {
            if (mTipData == null) return;
            Sprite sprite = mTipData.GetSpriteByActivityId(mCurActivityId);
            if(mIcon != null)
            {
                mIcon.gameObject.SetActive2(null != sprite);
                mIcon.sprite = sprite;
            }
        }
        #endregion
        #region panel id

        public override int GetPanelID()
        {
            return (int)(EPanelType.OperationTipView);
        }


        #endregion

        #region IDispose

        private bool mDisposed;

        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            base.Dispose();
            UGUIClickHandler.Get(mBtnClose).RemoveAllHandler(true);
            UGUIClickHandler.Get(mIcon.gameObject).RemoveAllHandler(true);

            mTitle = mTitle.TryDispose();
            mIcon = mIcon.TryDispose();
            mBtnClose = mBtnClose.TryDispose();

            mListOperationTipsInfo = mListOperationTipsInfo.TryDispose();

            mCurTipData = mCurTipData.TryDispose();
            

            mTipData = null;//Logic里的数据对象，不需要释放
        }
        #endregion
    }
}
