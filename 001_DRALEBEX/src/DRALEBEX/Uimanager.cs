using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// The battle HUD layer: the life bars over the units, their shield bars and the floating
	/// numbers, each under its own parent on the main canvas.
	/// </summary>
	public class Uimanager : MonoBehaviour
	{
		private static Uimanager sIns;

		public Transform lifeBarParent;
		public Transform NumberTextParent;

		/// <summary>
		/// How many summoned units the battle has reserved life bars for.
		/// </summary>
		public int iCountOfSummon = 0;

		private List<LifeBar> mLifeBars = new List<LifeBar>();
		private Dictionary<DescInfo, SkillLifeBar> mSkillLifeBars = new Dictionary<DescInfo, SkillLifeBar>();

		public static Uimanager Ins
		{
			get
			{
				if (sIns == null)
				{
					GameObject go = new GameObject("Uimanager");
					go.AddComponent<RectTransform>();
					go.transform.SetParent(UICanvasManager.Instance.Canvas.transform, false);
					go.transform.SetAsFirstSibling();
					sIns = go.AddComponent<Uimanager>();
				}
				return sIns;
			}
		}

		void Awake()
		{
			sIns = this;
			lifeBarParent = CreateLayer("LifeBarParent");
			NumberTextParent = CreateLayer("NumberTextParent");
		}

		private Transform CreateLayer(string name)
		{
			Transform t = transform.Find(name);
			if (t == null)
			{
				GameObject go = new GameObject(name);
				go.AddComponent<RectTransform>();
				t = go.transform;
				t.SetParent(transform, false);
			}
			return t;
		}

		/// <summary>
		/// Loads the HUD prefabs ahead of the battle.
		/// </summary>
		public void LoadUIRes()
		{
			ResManager res = SimpleSingleton<ResManager>.Instance;
			res.Load(UIPanelPrefabPathConfig.UI_LIFEBAR_RES, true);
			res.Load(UIPanelPrefabPathConfig.SHIELD_SKILL_LIFEBAR, true);
			res.Load(UIPanelPrefabPathConfig.UI_NUM_RES, true);
		}

		/// <summary>
		/// Makes the life bar of a unit from its prefab; desc keeps it as mLifeBar.
		/// </summary>
		public LifeBar AddLifeBar(DescInfo desc)
		{
			LifeBar bar = Create<LifeBar>(UIPanelPrefabPathConfig.UI_LIFEBAR_RES);
			if (bar != null)
			{
				desc.mLifeBar = bar;
				mLifeBars.Add(bar);
			}
			return bar;
		}

		public SkillLifeBar AddSkillLifeBar(DescInfo desc)
		{
			RemoveSkillLifeBar(desc);
			SkillLifeBar bar = Create<SkillLifeBar>(UIPanelPrefabPathConfig.SHIELD_SKILL_LIFEBAR);
			if (bar != null)
			{
				desc.mSkillLifeBar = bar;
				mSkillLifeBars[desc] = bar;
			}
			return bar;
		}

		public void RemoveSkillLifeBar(DescInfo desc)
		{
			SkillLifeBar bar;
			if (mSkillLifeBars.TryGetValue(desc, out bar))
			{
				mSkillLifeBars.Remove(desc);
				if (desc.mSkillLifeBar == bar)
				{
					desc.mSkillLifeBar = null;
				}
				if (bar != null)
				{
					bar.Dispose();
					Destroy(bar.gameObject);
				}
			}
		}

		/// <summary>
		/// Destroys every life bar and shield bar (the battle is over).
		/// </summary>
		public void DestoryLifeBar()
		{
			for (int i = 0; i < mLifeBars.Count; i++)
			{
				if (mLifeBars[i] != null)
				{
					Destroy(mLifeBars[i].gameObject);
				}
			}
			mLifeBars.Clear();
			foreach (SkillLifeBar bar in mSkillLifeBars.Values)
			{
				if (bar != null)
				{
					Destroy(bar.gameObject);
				}
			}
			mSkillLifeBars.Clear();
		}

		/// <summary>
		/// Destroys the floating numbers still shown.
		/// </summary>
		public void DestoryBattleNumItem()
		{
			for (int i = NumberTextParent.childCount - 1; i >= 0; i--)
			{
				Destroy(NumberTextParent.GetChild(i).gameObject);
			}
		}

		/// <summary>
		/// Draws front above back: of the objects that hold them under one parent, the one that
		/// holds front is moved behind the one that holds back in the sibling order.
		/// </summary>
		public void ExChangePanelIndex(Transform front, Transform back)
		{
			for (Transform f = front; f != null; f = f.parent)
			{
				for (Transform b = back; b != null; b = b.parent)
				{
					if (f != b && f.parent != null && f.parent == b.parent)
					{
						int frontIndex = f.GetSiblingIndex();
						int backIndex = b.GetSiblingIndex();
						if (frontIndex < backIndex)
						{
							f.SetSiblingIndex(backIndex);
						}
						return;
					}
				}
			}
		}

		private T Create<T>(string path) where T : Component
		{
			ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(path, true);
			if (loader == null || loader.mMainAsset == null)
			{
				return null;
			}
			GameObject go = Instantiate(loader.mMainAsset) as GameObject;
			if (go == null)
			{
				return null;
			}
			go.transform.SetParent(lifeBarParent, false);
			return go.AddOrGetComponent<T>();
		}
	}
}
