using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// A screen: its prefab instance, its lifecycle and the panels that open along with it.
	/// UIPanelManager creates it by name, instantiates the prefab at the path the constructor
	/// set, then calls Init, InitEvent and OnShow.
	/// </summary>
	public class BasePanel : System.IDisposable
	{
		public GameObject m_go;
		public Transform m_tran;
		public object[] m_params;
		public BasePanelLogic mLogic;
		public EPanelType panelType = EPanelType.ContentTips;
		public bool isRoot;
		public bool m_isMainCameraActive;
		public IconLoader mIconLoader = new IconLoader();

		protected string mPanelPrefabPath;
		protected string mPanelName;
		protected bool mIsOpen;
		protected string mAdditionalDesc;
		private List<AffiliatedPanelParam> mAffiliatedPanels = new List<AffiliatedPanelParam>();
		private bool mIsDisposed;
		public bool NeedShowPrePanel;

		public EPanelType PanelType
		{
			get { return panelType; }
			set { panelType = value; }
		}

		#region lifecycle
		public virtual void Init()
		{
		}

		public virtual void InitEvent()
		{
		}

		public virtual void OnShow()
		{
		}

		public virtual void OnHide()
		{
		}

		/// <summary>
		/// Runs when the panel above this one on the stack is closed and this one shows again.
		/// </summary>
		public virtual void OnBack()
		{
		}

		public virtual void OnDestroy()
		{
		}

		public virtual void Update()
		{
		}

		public virtual void Dispose()
		{
			if (mIsDisposed)
			{
				return;
			}
			mIsDisposed = true;
			mAffiliatedPanels.Clear();
			mIconLoader = mIconLoader.TryDispose();
			mLogic = null;
			m_params = null;
		}
		#endregion

		public virtual int GetPanelID()
		{
			return 0;
		}

		/// <summary>
		/// Runs when the panel is hidden with bOnClose set.
		/// </summary>
		public virtual void OnClose()
		{
		}

		/// <summary>
		/// Runs when the player closes the panel with its back button.
		/// </summary>
		public virtual void CloseManually()
		{
		}

		/// <summary>
		/// Puts the panel's canvas above the panels already shown in its canvas.
		/// </summary>
		protected virtual void SetUISenderOrder()
		{
			if (m_tran != null)
			{
				m_tran.SetAsLastSibling();
			}
		}

		public virtual string GetAdditionalDesc()
		{
			return mAdditionalDesc;
		}

		public void SetAdditionalDesc(string desc)
		{
			mAdditionalDesc = desc;
		}

		public void SetPanelPrefabPath(string path)
		{
			mPanelPrefabPath = path;
		}

		public string GetPanelPrefabPath()
		{
			return mPanelPrefabPath;
		}

		public void SetPanelName(string name)
		{
			mPanelName = name;
		}

		public string GetPanelName()
		{
			return mPanelName;
		}

		public GameObject GetGameObject()
		{
			return m_go;
		}

		public RectTransform GetRectTransform()
		{
			return m_tran as RectTransform;
		}

		public bool IsOpen()
		{
			return mIsOpen && m_go != null;
		}

		public GameObject FindChildObj(string path)
		{
			return m_go.FindChildObj(path);
		}

		public Transform FindChild(string path)
		{
			return m_tran == null ? null : m_tran.Find(path);
		}

		/// <summary>
		/// The component T of the child at path; null when there is no such child or T is not a
		/// component type.
		/// </summary>
		public T GetChildUIScript<T>(string path) where T : class
		{
			return GetChildUIScript<T>(path, m_go);
		}

		/// <summary>
		/// The component T of the child at path under parent.
		/// </summary>
		public T GetChildUIScript<T>(string path, GameObject parent) where T : class
		{
			GameObject child = parent.FindChildObj(path);
			if (child == null || !typeof(Component).IsAssignableFrom(typeof(T)))
			{
				return null;
			}
			return child.GetComponent<T>();
		}

		/// <summary>
		/// The panel's root transform, as a component's transform.
		/// </summary>
		public Transform transform
		{
			get { return m_tran; }
		}

		/// <summary>
		/// The names of the textures the panel's images show, so they can be kept when unused assets are
		/// unloaded.
		/// </summary>
		public List<string> GetAllTexturesUsedInPanel()
		{
			List<string> textures = new List<string>();
			if (m_go == null)
			{
				return textures;
			}
			Image[] images = m_go.GetComponentsInChildren<Image>(true);
			for (int i = 0; i < images.Length; i++)
			{
				if (images[i].sprite != null && images[i].sprite.texture != null && !textures.Contains(images[i].sprite.texture.name))
				{
					textures.Add(images[i].sprite.texture.name);
				}
			}
			RawImage[] raws = m_go.GetComponentsInChildren<RawImage>(true);
			for (int i = 0; i < raws.Length; i++)
			{
				if (raws[i].texture != null && !textures.Contains(raws[i].texture.name))
				{
					textures.Add(raws[i].texture.name);
				}
			}
			return textures;
		}

		/// <summary>
		/// A panel that opens and closes together with this one (the top bar, the bottom buttons).
		/// </summary>
		public void AddAffiliatedPanel(AffiliatedPanelParam param)
		{
			if (param != null && !mAffiliatedPanels.Contains(param))
			{
				mAffiliatedPanels.Add(param);
			}
		}

		/// <summary>
		/// Called by UIPanelManager once the panel is shown.
		/// </summary>
		internal void ShowAffiliatedPanels()
		{
			for (int i = 0; i < mAffiliatedPanels.Count; i++)
			{
				AffiliatedPanelParam p = mAffiliatedPanels[i];
				object[] args;
				if (p.IntParam != int.MinValue)
				{
					IntValue v = new IntValue();
					v.value = p.IntParam;
					args = new object[] { v };
				}
				else
				{
					args = new object[] { p.Params };
				}
				BasePanel panel = UIPanelManager.ShowPanelInParent(p.PanelName, m_go.transform.parent, false, args);
				OpenTopViewParam top = p.Params as OpenTopViewParam;
				if (panel != null && panel.m_tran != null && top != null && top.localUISibling == int.MaxValue)
				{
					panel.m_tran.SetAsLastSibling();
				}
			}
		}

		internal void HideAffiliatedPanels()
		{
			for (int i = 0; i < mAffiliatedPanels.Count; i++)
			{
				BasePanel panel = UIPanelManager.GetPanel(mAffiliatedPanels[i].PanelName);
				if (panel != null && panel != this)
				{
					panel.HidePanel(false);
				}
			}
		}

		/// <summary>
		/// Shows this panel under parent (the main canvas when null) through UIPanelManager,
		/// loading its prefab the first time.
		/// </summary>
		public void ShowPanel(object[] args, bool pushStack = false, Transform parent = null)
		{
			UIPanelManager.ShowPanelObject(this, args, pushStack, parent);
		}

		/// <summary>
		/// Called by UIPanelManager to show the panel's object and run OnShow.
		/// </summary>
		internal void Show()
		{
			mIsOpen = true;
			m_go.SetActive2(true);
			SetUISenderOrder();
			OnShow();
			ShowAffiliatedPanels();
		}

		/// <summary>
		/// Called by UIPanelManager.BackPanel on the panel that the closed one uncovers.
		/// </summary>
		internal void Back()
		{
			mIsOpen = true;
			m_go.SetActive2(true);
			OnBack();
			ShowAffiliatedPanels();
		}

		/// <summary>
		/// Hides the panel and its affiliated panels; bOnClose also runs OnClose. The panel stays
		/// loaded and on the stack.
		/// </summary>
		public void HidePanel(bool bOnClose = true)
		{
			if (!mIsOpen)
			{
				return;
			}
			mIsOpen = false;
			HideAffiliatedPanels();
			m_go.SetActive2(false);
			OnHide();
			if (bOnClose)
			{
				OnClose();
			}
			PanelEvents.notifier.DispatchCmd("PANEL_CLOSE_NOTIFY", this);
		}

		public void DestroyPanel()
		{
			UIPanelManager.DestroyPanel(mPanelName);
		}

		/// <summary>
		/// Drops the panel's sprites loaded for it so they can be unloaded.
		/// </summary>
		public void UnloadPanelImg()
		{
			if (mPanelPrefabPath != null)
			{
				SimpleSingleton<ResManager>.Instance.RemoveRes(mPanelPrefabPath);
			}
		}
	}
}
