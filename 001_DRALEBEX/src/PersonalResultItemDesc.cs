/*
 * Holds inspector-assigned references to the rank images, texts and MVP or normal background
 * objects of one personal result item.
 */
using UnityEngine;
using UnityEngine.UI;

public class PersonalResultItemDesc : MonoBehaviour
{
    public Image mRankSprit;
    public Image mRankTextImg;
    public Text mRankText;
    public Text mHonorName;
    public Text mDetailNum;
    public Text mAvaregeText;
    public Text mAvaregeNum;
    public GameObject mMvpDi;
    public GameObject mNormalDi;
}
