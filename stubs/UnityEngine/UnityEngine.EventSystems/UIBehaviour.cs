// Stand-in of the Unity engine's UI event system (UnityEngine.EventSystems): the base of every UI component, with the engine's message methods as overridable members.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected UIBehaviour()
		{
		}

		protected virtual void Awake()
		{
		}

		protected virtual void OnEnable()
		{
		}

		protected virtual void Start()
		{
		}

		protected virtual void OnDisable()
		{
		}

		protected virtual void OnDestroy()
		{
		}

		public virtual bool IsActive()
		{
			return isActiveAndEnabled;
		}

		protected virtual void OnRectTransformDimensionsChange()
		{
		}

		protected virtual void OnTransformParentChanged()
		{
		}

		public bool IsDestroyed()
		{
			return this == null;
		}
	}
}
