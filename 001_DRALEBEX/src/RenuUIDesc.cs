/*
 * Holds public UI references for rune displays and rune chest entries. RenuUIDesc releases its
 * references once, either on Dispose or when Unity destroys its object.
 */
using DRALEBEX;
using UnityEngine;
using UnityEngine.UI;

public class RenuUIDesc : MonoBehaviour, System.IDisposable
{

    public Image mRuneImg;
    public Text mRuneNum;
    public Text mRuneName;
    public Text mRuneDesc;
    public Text mRuneValue;

    private bool mIsDisposed;

    public virtual void Dispose()
    {
        // This flag makes an explicit Dispose and the later OnDestroy call release the references
        // only once.
        if (mIsDisposed)
        {
            return;
        }

        mIsDisposed = true;
        mRuneImg = mRuneImg.TryDispose();
        mRuneNum = mRuneNum.TryDispose();
        mRuneName = mRuneName.TryDispose();
        mRuneDesc = mRuneDesc.TryDispose();
        mRuneValue = mRuneValue.TryDispose();
    }
    void OnDestroy()
    {
        this.Dispose();
    }
}

public class RuneChestDesc : MonoBehaviour
{
    public GameObject mNormalBg;
    public GameObject mSelectBg;
    public GameObject mRefreshObj;
    public GameObject mBlackObj;

    public Text mRefreshText;

    public Text mChestName;

    public Text mPrice;
    public Image mChestImage;
    public Image mPriceImg;
}
