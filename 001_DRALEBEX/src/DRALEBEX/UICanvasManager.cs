using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// The UI canvases and their cameras. It takes the scene's objects of those names when the
	/// scene has them and makes them under one kept root otherwise.
	/// </summary>
	public class UICanvasManager
	{
		private static UICanvasManager sInstance;

		/// <summary>
		/// Width over height of the screen the UI was laid out for (1136 x 640).
		/// </summary>
		private const float DESIGN_ASPECT = 1136f / 640f;

		public GameObject Canvas;
		public GameObject Canvas2;
		public GameObject TopCanvas;
		public GameObject GuideCanvas;
		public GameObject MysterCanvas;
		public GameObject BlackCanvas;

		public Camera CameraCanvas;
		public Camera CameraCanvas2;
		public Camera CameraTopCanvas;
		public Camera CameraGuide;
		public Camera CameraMyster;
		public Camera CameraBlack;
		public Light MysterLight;

		private GameObject mRoot;

		public static UICanvasManager Instance
		{
			get
			{
				if (sInstance == null || sInstance.mRoot == null)
				{
					sInstance = new UICanvasManager();
					sInstance.Create();
				}
				return sInstance;
			}
		}

		/// <summary>
		/// The screen's aspect over the design aspect: above 1 on screens wider than the design.
		/// </summary>
		public float AdjustorAspect
		{
			get
			{
				if (Screen.height <= 0)
				{
					return 1f;
				}
				return ((float)Screen.width / Screen.height) / DESIGN_ASPECT;
			}
		}

		/// <summary>
		/// The factor a full-screen background scales by to cover the screen.
		/// </summary>
		public float AdjustorAspectBg
		{
			get
			{
				float a = AdjustorAspect;
				return a > 1f ? a : 1f / a;
			}
		}

		private void Create()
		{
			mRoot = GameObject.Find("UIRoot");
			if (mRoot == null)
			{
				mRoot = new GameObject("UIRoot");
			}
			Object.DontDestroyOnLoad(mRoot);

			CameraCanvas = GetCamera("CameraCanvas", 10f, true);
			CameraCanvas2 = GetCamera("CameraCanvas2", 20f, true);
			CameraTopCanvas = GetCamera("CameraTopCanvas", 30f, true);
			CameraGuide = GetCamera("CameraGuide", 40f, false);
			CameraMyster = GetCamera("CameraMyster", 15f, false);
			CameraBlack = GetCamera("CameraBlack", 25f, false);

			Canvas = GetCanvas("Canvas", 0);
			Canvas2 = GetCanvas("Canvas2", 100);
			MysterCanvas = GetCanvas("MysterCanvas", 50);
			BlackCanvas = GetCanvas("BlackCanvas", 150);
			TopCanvas = GetCanvas("TopCanvas", 200);
			GuideCanvas = GetCanvas("GuideCanvas", 300);

			Transform light = mRoot.transform.Find("MysterLight");
			if (light == null)
			{
				GameObject go = new GameObject("MysterLight");
				go.transform.SetParent(mRoot.transform, false);
				MysterLight = go.AddComponent<Light>();
				MysterLight.enabled = false;
			}
			else
			{
				MysterLight = light.GetComponent<Light>();
			}
		}

		private Camera GetCamera(string name, float depth, bool enabled)
		{
			Transform t = mRoot.transform.Find(name);
			if (t != null)
			{
				return t.GetComponent<Camera>();
			}
			GameObject go = new GameObject(name);
			go.transform.SetParent(mRoot.transform, false);
			Camera cam = go.AddComponent<Camera>();
			cam.depth = depth;
			cam.enabled = enabled;
			return cam;
		}

		private GameObject GetCanvas(string name, int order)
		{
			Transform t = mRoot.transform.Find(name);
			if (t != null)
			{
				return t.gameObject;
			}
			GameObject go = new GameObject(name);
			go.transform.SetParent(mRoot.transform, false);
			go.AddComponent<RectTransform>();
			Canvas canvas = go.AddComponent<Canvas>();
			canvas.sortingOrder = order;
			go.AddComponent<GraphicRaycaster>();
			return go;
		}

		public void EnableBlackCamera(bool enable)
		{
			CameraBlack.enabled = enable;
		}

		public void EnableGuideCamera(bool enable)
		{
			CameraGuide.enabled = enable;
		}

		public void EnableMysterCamera(bool enable)
		{
			CameraMyster.enabled = enable;
			MysterLight.enabled = enable;
		}

		/// <summary>
		/// In battle the pop-up cameras are off until a screen asks for them.
		/// </summary>
		public void OnEnterBattleScene()
		{
			EnableMysterCamera(false);
			EnableGuideCamera(false);
			EnableBlackCamera(false);
		}

		/// <summary>
		/// Hides the battle screens' canvases (a setting for recording battles without UI).
		/// </summary>
		public void DisableShowBattleUI()
		{
			CameraCanvas.enabled = false;
			CameraCanvas2.enabled = false;
		}
	}
}
