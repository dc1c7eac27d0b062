/*
 * Holds the imagexuanzhong and imageweixuanzhong image references for a tab; it has no behaviour
 * of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class BattleCardTabItem : MonoBehaviour
	{
		public Image imagexuanzhong;
		public Image imageweixuanzhong;

		private void Awake()
		{
			
		}
	}
}
