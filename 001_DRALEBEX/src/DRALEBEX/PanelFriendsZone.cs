/*
 * Friends-zone sub-page built on a root object. Init, InitEvent, OnDestroy and UpdateRedPointer
 * are empty, and show, hide and update only forward to the base page.
 */
namespace DRALEBEX
{
	using proto;
	using UnityEngine.UI;
	using UnityEngine;

	public class PanelFriendsZone : BasePanelSubPageView
	{
		public PanelFriendsZone(GameObject tran)
		{
			this.RootObj = tran;
			Init();
		}

		public override void Init()
		{}

		public override void InitEvent()
		{}

		public override void OnShow()
		{
			base.OnShow();
		}

		public override void OnHide()
		{
			base.OnHide();
		}

		public override void OnDestroy()
		{}

		public override void UpdateRedPointer()
		{}

		public override void Update()
		{
			base.Update();
		}
	}
}
