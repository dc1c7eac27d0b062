/*
 * Shows a notice dialog whose title and button text come from a PanelTipsWithBtn.TipParams passed
 * as the first show parameter, and whose body text is downloaded. NoteContent is a URL prefix: the
 * current language and ".txt" are appended, and a coroutine fetches the file and fills the body
 * once it loads without error. Hiding invokes CloseCallback and releases the coroutine handle, and
 * Dispose runs once.
 */
namespace DRALEBEX {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using UnityEngine;
  using UnityEngine.UI;
  using UnityEngine.EventSystems;

  public class PanelNotice : BasePanel {
    private IDisposable curCorountine;

    Text mTopTitle;
    Text mNote;
    Text mBtnTip;

    GameObject mBtnOk;

    public Action CloseCallback;

    private GameObject mRightTopIcon;

    private bool mDisposed = false;

    public PanelNotice() {
      panelType = EPanelType.ContentTips;
      SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_NOTICE);
    }

    public override void Init() {
      mTopTitle = GetChildUIScript<Text>("Bg/root/Title");
      mNote = GetChildUIScript<Text>("Bg/Content/Mask/Text");
      mBtnOk = FindChildObj("Bg/BtnOk");
      mBtnTip = GetChildUIScript<Text>("Bg/BtnOk/Text");
    }

    public override void InitEvent() {
      UGUIClickHandler.Get(mBtnOk).onPointerClick += Close;
    }

    public override void OnShow() {
      string showContent = string.Empty;
      // With no parameters, or a first parameter of another type, nothing is changed and the
      // previous texts stay.
      if (m_params != null && m_params.Length > 0) {
        var param = m_params[0] as PanelTipsWithBtn.TipParams;
        if (param != null) {
          mTopTitle.SetText(param.Title);
          mBtnTip.SetText(param.BtnTips);

          if (param.NoteContent.Filled()) {
            ReqContentByURL(param.NoteContent);
          }
        }
      }
    }

    private void ReqContentByURL(string url) {
      string language = MultiLansMgr.Ins.Language;
      // For example, a prefix ending in "notice_" with language "en" gives a request ending in
      // "notice_en.txt".
      string realRequest = url + language+ ".txt";

      curCorountine = CommonCoroutine.RunCorountine(DownNotice(realRequest));
    }
    
    /// <summary>
    /// Yields true each frame while the request is pending; on error the body text is left as it
    /// was, and the request is disposed either way.
    /// </summary>
    public IEnumerator<bool> DownNotice(string path) {
      WWW www = new WWW(path);
      while (!www.isDone) {
        yield return true;
      }

      if (www.error == null) {
        mNote.SetText(www.text);
      }
      www.Dispose();
    }

    private bool Close(GameObject obj, PointerEventData data) {
      UIPanelManager.HidePanelByTypeFromStack(this);
      return true;
    }

    public override void OnBack() { }

    public override void OnDestroy() {
      UGUIClickHandler.Get(mBtnOk).RemoveAllHandler();
    }

    public override void OnHide() {
      // The callback fires on every hide, before the coroutine handle is released.
      if (CloseCallback != null) {
        CloseCallback();
      }

      curCorountine = curCorountine.TryDispose();
    }

    public override int GetPanelID() {
      return 42;
    }

    public override void Update() { }

    public override void Dispose() {
      if (mDisposed){
        return;
      }
      mDisposed = true;
      
      base.Dispose();
      UGUIClickHandler.Get(mBtnOk).RemoveAllHandler();

      mTopTitle = mTopTitle.TryDispose();
      mNote = mNote.TryDispose();
      mBtnOk = mBtnOk.TryDispose();

      CloseCallback = CloseCallback.TryDispose();

      curCorountine = curCorountine.TryDispose();
    }
  }
}
