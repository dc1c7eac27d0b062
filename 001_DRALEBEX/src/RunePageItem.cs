/*
 * Holds the public UI references of one rune page entry: name and free texts, lock and unlock
 * panels, selection backgrounds, and the edit, unlock and attribute buttons with their texts.
 * Dispose calls TryDispose on every reference once, whether it is called directly or from Unity's
 * OnDestroy.
 */
using DRALEBEX;
using UnityEngine;
using UnityEngine.UI;

public class RunePageItem : MonoBehaviour, System.IDisposable
{

    public Text mInputName;
    public Text mFreeText;

    public GameObject mUnLockPanel;
    public GameObject mLockPanel;

    public GameObject mSelectBg;
    public GameObject mUnSelectBg;
    //编辑页面
    public GameObject BtnEditorPage;
    //编辑文字
    public GameObject BtnEditor;
    //解锁页面
    public GameObject BtnUnLock;
    //属性展开
    public GameObject BtnShowAttribute;

    //解锁消耗
    public Text mlockText;
    //解锁页面名字
    public Text mLockName;
    //编辑页面文字
    public Text mEditorText;
    //编辑中的文字
    public Text mInEditorText;
    private bool mIsDisposed;

    public virtual void Dispose()
    {
        // Repeated calls, such as Dispose followed by object destruction, return here without
        // touching the fields again.
        if (mIsDisposed)
        {
            return;
        }
        mIsDisposed = true;
        mInputName = mInputName.TryDispose();
        mFreeText = mFreeText.TryDispose();
        mUnLockPanel = mUnLockPanel.TryDispose();
        mLockPanel = mLockPanel.TryDispose();
        mSelectBg = mSelectBg.TryDispose();
        mUnSelectBg = mUnSelectBg.TryDispose();
        BtnEditorPage = BtnEditorPage.TryDispose();
        BtnEditor = BtnEditor.TryDispose();
        BtnUnLock = BtnUnLock.TryDispose();
        BtnShowAttribute = BtnShowAttribute.TryDispose();
        mlockText = mlockText.TryDispose();
        mLockName = mLockName.TryDispose();
        mEditorText = mEditorText.TryDispose();
        mInEditorText = mInEditorText.TryDispose();
    }
    /// <summary>
    /// Unity calls this when the object is destroyed, so the references are released even without
    /// an explicit Dispose.
    /// </summary>
    void OnDestroy()
    {
        this.Dispose();
    }
}
