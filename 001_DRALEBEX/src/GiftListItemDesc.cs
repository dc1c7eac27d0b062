/*
 * Holds inspector-assigned widget references for one gift list entry; it has no behavior of its
 * own.
 */
using UnityEngine;
using UnityEngine.UI;
public class GiftListItemDesc : MonoBehaviour
	{
	public Image mHeroImg;
	public Text mItemName;
	public Image mHeroIcons; 
	public Text mOwnerText;
	public GameObject mItemView;
	public Image mItemImg;
	public GameObject mOwnerOgj;
	public Text mItemNum;
	public GameObject mNameBg;

}
