using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// One selectable item of PanelBattleGuide: its view and its selection mark.
	/// </summary>
	public class BattleGuideItemLogic
	{
		private GameObject mView;
		private GameObject mSelected;
		private int mIndex;

		public BattleGuideItemLogic(GameObject view, int index)
		{
			mView = view;
			mIndex = index;
			mSelected = view.FindChildObj("Selected");
		}

		public GameObject GetView()
		{
			return mView;
		}

		public void SetSelected(bool selected)
		{
			if (mSelected != null)
				mSelected.SetActive(selected);
		}
	}
}
