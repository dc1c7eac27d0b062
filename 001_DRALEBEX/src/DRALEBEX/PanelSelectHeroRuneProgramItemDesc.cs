/*
 * Holds Inspector-assigned references to one rune plan entry's UI: name and note text, per-rune
 * texts and backgrounds, a use button, a lock icon and three coloured backgrounds.
 */
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// 符文方案预制的脚本
	/// </summary>
	public class PanelSelectHeroRuneProgramItemDesc : MonoBehaviour
	{
		public UnityEngine.UI.Text Name;
		public UnityEngine.UI.Text[] RuneItem;
		public UnityEngine.UI.Image[] BgItem;
		public GameObject BtnUse;
		public GameObject LockIcon;
		public UnityEngine.UI.Text Note;
		public UnityEngine.UI.Image ItemBg;


		public UnityEngine.UI.Image RedBg;
		public UnityEngine.UI.Image GreenBg;
		public UnityEngine.UI.Image BlueBg;
	}
}
