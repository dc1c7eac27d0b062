/*
 * Holds inspector-assigned references to one mystery box item's background variants, count display
 * and icon, with no behaviour of its own.
 */
using proto;
using UnityEngine;
using UnityEngine.UI;

public class MysterBoxItemDesc : MonoBehaviour
{
    public GameObject mHighBg;
    public GameObject mMiddleBg;
    public GameObject mLowBg;
    public GameObject mAlredyBg;

    public GameObject mNumAlredyBg;
    public GameObject mNumView;
    public Text mNumText;
    public Image mItemImage;


}
