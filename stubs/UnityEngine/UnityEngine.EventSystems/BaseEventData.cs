// Stand-in of the Unity engine's UI event system (UnityEngine.EventSystems): the data every UI event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		private readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem)
		{
			m_EventSystem = eventSystem;
		}

		public bool used { get; private set; }

		public void Use()
		{
			used = true;
		}

		public void Reset()
		{
			used = false;
		}

		public GameObject selectedObject
		{
			get { return m_EventSystem != null ? m_EventSystem.currentSelectedGameObject : null; }
			set
			{
				if (m_EventSystem != null)
				{
					m_EventSystem.SetSelectedGameObject(value, this);
				}
			}
		}
	}
}
