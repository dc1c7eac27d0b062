/*
 * Component that holds references to one store entry's images, texts and objects through public
 * fields, and releases them once, either on Dispose or when the GameObject is destroyed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DRALEBEX;

public class StoreDrawItemDesc : MonoBehaviour , IDisposable
{
    public Image ItemLeftBg;
    public Image ItemRightBg;
    public Image ItemIcon;
    public Text ItemName;
    public GameObject BlackBg;
    public GameObject mNumberView;
    public Text NumText;
    public GameObject RemoveTag;
    public GameObject mCanvasItem;
    public Image NormalIcon;
    /// <summary>
    /// Set by the first Dispose, so a later call, including the one from OnDestroy, does nothing.
    /// </summary>
    bool mIsDisposed = false;
    public void Dispose()
    {
        if (mIsDisposed){
            return;
        }
        mIsDisposed = true;
        ItemLeftBg = ItemLeftBg.TryDispose();
        ItemRightBg = ItemRightBg.TryDispose();
        ItemIcon = ItemIcon.TryDispose();
        ItemName = ItemName.TryDispose();
        BlackBg = BlackBg.TryDispose();
        mNumberView = mNumberView.TryDispose();
        NumText = NumText.TryDispose();
        RemoveTag = RemoveTag.TryDispose();
        mCanvasItem = mCanvasItem.TryDispose();
        NormalIcon = NormalIcon.TryDispose();
    }
    /// <summary>
    /// Unity calls this on destruction, so the references are released even without an explicit
    /// Dispose.
    /// </summary>
    void OnDestroy()
    {
        Dispose();
    }
}
