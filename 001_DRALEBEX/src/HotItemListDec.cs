using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 热门商品的显示项
/// </summary>
public class HotItemListDec : MonoBehaviour
{
    /// <summary>
    /// Name text of the hot item; the fields below are bound in the prefab inspector.
    /// </summary>
    public Text mItemName;
    public Image mNewTag;
    public Image mItemPic;
    public Text GetWay;
    public GameObject BuyButton;
    /// <summary>
    /// Countdown text for a limited-time item.
    /// </summary>
    public Text mDayText;      //倒计时 显示
    public Text mGoldText;     //显示当前金币的价格
    public Text mDiaText;      //显示当前钻石的价格
    public Image mGoldImg;      //显示当前金币的Icon
    public Image mDiaImg;       //显示当前钻石的Icon

    public Text mInitGoldText;     //显示原价格
    public Text mInitDiamendText;  //显示原价格
    public Text mOneText;         //显示当前特权的价格
    public Image mOneImg;          //显示当前特权的Icon
    public Text mInitOneText;       //显示原价格
    public GameObject mOneObj;     //当前特权价格的   父节点， 需要隐藏
    public GameObject mTowObj;     //当前钻石价格的   父节点， 需要隐藏
    public GameObject mPricePanel; //当前界面的整个   价格的  父节点

    /// <summary>
    /// Separate from mNewTag, which also stands in for the selection frame in place of mOwner.
    /// </summary>
    public Image mNewTip;
    public GameObject mOwner;//修改选择框时用，暂使用mNewTag取代
}
