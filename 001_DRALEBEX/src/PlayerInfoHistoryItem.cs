/*
 * Component holding the widget references for one match history row. The history view fills these
 * per record and uses mDetailBtn as its game id key. Dispose releases each reference once, and
 * Unity's OnDestroy calls it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class PlayerInfoHistoryItem : MonoBehaviour, IDisposable
{
    public GameObject mMvpObj;
    public GameObject mDetailObj;
    public Image mHeroHead;
    public Image mCardIcon;
    public Image mTalentIcon;
    public Text mResultText;
    public Image mCardIconFrame;
    public GameObject mDetailBtn;
    public Text mKillText;
    public Text mDateText;
    public Text mModeText;
    public Text mMvpText;
    public Text mTalentLevel;
    private bool mDisposed;
    
    public virtual void Dispose()
    {
        // The flag makes a second call, such as the one from OnDestroy after an explicit Dispose,
        // return at once.
        if (mDisposed) { return; }
        mDisposed = true;

        mMvpObj = mMvpObj.TryDispose();
        mDetailObj = mDetailObj.TryDispose();
        mHeroHead = mHeroHead.TryDispose();
        mCardIcon = mCardIcon.TryDispose();
        mTalentIcon = mTalentIcon.TryDispose();
        mResultText = mResultText.TryDispose();
        mCardIconFrame = mCardIconFrame.TryDispose();
        mDetailBtn = mDetailBtn.TryDispose();

        mKillText = mKillText.TryDispose();
        mDateText = mDateText.TryDispose();
        mModeText = mModeText.TryDispose();
        mMvpText = mMvpText.TryDispose();
    }

    private void OnDestroy()
    {
        // Destroying the row's GameObject triggers Dispose, so references are released even
        // without an explicit call.
        Dispose();
    }
}
