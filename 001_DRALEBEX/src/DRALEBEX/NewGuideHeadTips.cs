using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    /// <summary>
    /// The guide's tip over the player's head: one bubble on the guide canvas (the
    /// UI_HEAD_GUIDE_TIPS prefab), made the first time a tip shows, hidden until the next.
    /// </summary>
    public static class NewGuideHeadTips
    {
        private static GameObject sContent;
        private static Text sText;

        public static void ShowTips(int textId)
        {
            ShowTips(textId.GetStringById());
        }

        public static void ShowTips(string tips)
        {
            if (sContent == null)
            {
                ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.UI_HEAD_GUIDE_TIPS, false);
                sContent = Object.Instantiate(loader.mMainAsset) as GameObject;
                sText = sContent.GetChildUIScript<Text>("Text");
                GameObject canvas = UICanvasManager.Instance.GuideCanvas;
                if (canvas != null)
                {
                    (sContent.transform as RectTransform).SetUILocation(canvas.transform, 0, 0);
                }
            }
            sText.text = tips;
            sContent.transform.SetAsLastSibling();
            sContent.SetActive2(true);
        }

        public static void Hide()
        {
            if (sContent != null)
            {
                sContent.SetActive2(false);
            }
        }
    }
}
