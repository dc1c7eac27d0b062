// Stand-in of the Unity engine: Behaviour (a component that can be enabled and disabled).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if ((object)mGameObject != null && mGameObject.activeInHierarchy) OnEnabledChanged(value);
			}
		}

		public bool isActiveAndEnabled
		{
			get { return mEnabled && IsLive && mGameObject.activeInHierarchy; }
		}

		internal virtual void OnEnabledChanged(bool value) { }

		internal virtual void OnHierarchyActive(bool active) { }
	}
}
