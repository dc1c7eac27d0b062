/*
 * Shows a tip popup for guide type 3 and ends the guide when that popup closes. StartGuide calls
 * RealGuideStart directly, and RealGuideStart calls the base DoDelayTimeOut. DoGuide opens the
 * popup. On Steam builds it pops SteamGuideControlPopTips with the Steam description id. Elsewhere
 * it pops GuideBaseControlPopTips with the guide type, title id and description id.
 */
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 用于3号指引类型
    /// </summary>
    public class PopBaseControlTipsGuideObserve : BaseViewGuideObserve
    {
        public PopBaseControlTipsGuideObserve()
        {

        }

        public override void StartGuide()
        {
            this.RealGuideStart();
        }

        protected override void RealGuideStart()
        {
            this.DoDelayTimeOut();
        }
        protected override void DoGuide()
        {
            if (SystemSetModel.IsSteam)
            {
                SteamGuideControlPopTips panel = (UIPanelManager.PopPanel("SteamGuideControlPopTips") as SteamGuideControlPopTips);
                if (SystemSetModel.IsSteam)
                    panel.SetParam(this.mConfig.duration, this.mConfig.is_lock, this.mConfig.Steam_desc_id);
                else
                    panel.SetParam(this.mConfig.duration, this.mConfig.is_lock, this.mConfig.desc_id);
                // Closing the panel ends the guide: OnCloseTips calls EndGuide with playNext set
                // to true.
                panel.CloseCallBack = OnCloseTips;
            }
            else
            {
                GuideBaseControlPopTips panel = (UIPanelManager.PopPanel("GuideBaseControlPopTips") as GuideBaseControlPopTips);
                E_GuideType type = (E_GuideType)this.mConfig.type;	//取得指引类型
                if (SystemSetModel.IsSteam)
                {
                    panel.SetParam(type, this.mConfig.duration, this.mConfig.is_lock, this.mConfig.title_id, this.mConfig.Steam_desc_id, null);
                }
                else { panel.SetParam(type, this.mConfig.duration, this.mConfig.is_lock, this.mConfig.title_id, this.mConfig.desc_id, null); }
                // The non-Steam panel is ended the same way, through its close callback.
                panel.CloseCallBack = OnCloseTips;
            }
        }

        void OnCloseTips()
        {
            this.EndGuide(true);//关闭这个指引类型就算结束
        }
    }
}
