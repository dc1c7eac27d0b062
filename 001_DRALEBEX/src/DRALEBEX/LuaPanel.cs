/*
 * Wraps a GameObject as a content panel that, when hidden, asks the panel manager to close the Lua
 * panel under its name.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class LuaPanel : BasePanelAdapter
	{
        private string panelName;
        public LuaPanel(GameObject go, string name)
		{
			m_go = go;

			if (go != null)
			{
				m_tran = go.GetComponent<RectTransform>();
			}

			panelType = EPanelType.Content;

            panelName = name;
		}
        public override void OnHide()
        {
            UIPanelManager.CloseLuaPanel(panelName);
        }
	}
}
