/*
 * On the PCSkillSender, shows the frame around the bullet button, re-parents that button under the
 * sender's own transform, and highlights it in the Steam guide view. The guide ends when the
 * bullet-key pointer-up panel event arrives. EndGuide also removes that subscription, so it is
 * dropped however the guide ends.
 */
using System.Collections.Generic;
using UnityEngine;
namespace DRALEBEX
{
	public class SteamSkillBulletGuideObserve : InstantGuideObserve
	{
		public SteamSkillBulletGuideObserve()
		{

		}
		public override void EndGuide(bool playNext = true)
		{
			base.EndGuide(playNext);
			PanelEvents.notifier.Remove("POINTERUP_BULLET_KEY", OnpointBulletKey);
		}
		protected override void DoGuide()
		{
			PCSkillSender pcs = SkillSenderBase.Current as PCSkillSender;
			ExtensionMethods.Find2(pcs.transform.parent, "RawImage_Bg").gameObject.SetActive2(true);//将子弹外面的框   显示出来
			pcs.mBtnSkillBullet.transform.SetParent(pcs.transform);
			GuideTopViewForSteam.Instance.ShowGuide(mConfig, pcs.mBtnSkillBullet.gameObject);
			PanelEvents.notifier.Regist("POINTERUP_BULLET_KEY", OnpointBulletKey);
		}
		void OnpointBulletKey(ref EventArguments e)
		{
			PanelEvents.notifier.Remove("POINTERUP_BULLET_KEY", OnpointBulletKey);
			GuideTopViewForSteam.Instance.HideGuide();
			this.EndGuide(true);
		}
	}
}
