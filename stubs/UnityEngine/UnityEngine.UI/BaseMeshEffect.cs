// Stand-in of the Unity engine's UI (UnityEngine.UI): the base of components that edit the mesh of the Graphic on their object.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class BaseMeshEffect : UIBehaviour, IMeshModifier
	{
		private Graphic m_Graphic;

		protected BaseMeshEffect()
		{
		}

		protected Graphic graphic
		{
			get
			{
				if (m_Graphic == null)
				{
					m_Graphic = GetComponent<Graphic>();
				}
				return m_Graphic;
			}
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (graphic != null)
			{
				graphic.SetVerticesDirty();
			}
		}

		protected override void OnDisable()
		{
			if (graphic != null)
			{
				graphic.SetVerticesDirty();
			}
			base.OnDisable();
		}

		public abstract void ModifyMesh(VertexHelper vh);
	}
}
