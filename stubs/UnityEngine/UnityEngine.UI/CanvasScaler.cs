// Stand-in of the Unity engine's UI (UnityEngine.UI): scales the canvas from a reference resolution to the screen, matching width, height or a blend.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(Canvas))]
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField]
		protected Vector2 m_ReferenceResolution = new Vector2(800, 600);

		[Range(0, 1)]
		[SerializeField]
		protected float m_MatchWidthOrHeight = 0;

		protected CanvasScaler()
		{
		}

		public Vector2 referenceResolution
		{
			get { return m_ReferenceResolution; }
			set { m_ReferenceResolution = value; }
		}

		public float matchWidthOrHeight
		{
			get { return m_MatchWidthOrHeight; }
			set { m_MatchWidthOrHeight = value; }
		}

		protected virtual void Update()
		{
			Canvas canvas = GetComponent<Canvas>();
			if (canvas == null)
			{
				return;
			}
			canvas.scaleFactor = ScaleFactor(new Vector2(Screen.width, Screen.height));
		}

		// The scale from the reference resolution to the screen: widths and heights are matched in log space, blended by matchWidthOrHeight.
		internal float ScaleFactor(Vector2 screenSize)
		{
			if (m_ReferenceResolution.x <= 0f || m_ReferenceResolution.y <= 0f || screenSize.x <= 0f || screenSize.y <= 0f)
			{
				return 1f;
			}
			float logWidth = Mathf.Log(screenSize.x / m_ReferenceResolution.x, 2);
			float logHeight = Mathf.Log(screenSize.y / m_ReferenceResolution.y, 2);
			float logWeightedAverage = Mathf.Lerp(logWidth, logHeight, m_MatchWidthOrHeight);
			return Mathf.Pow(2, logWeightedAverage);
		}
	}
}
