namespace DRALEBEX
{
	/// <summary>
	/// A BasePanel whose lifecycle methods all have empty defaults, for screens that override
	/// only some of them.
	/// </summary>
	public class BasePanelAdapter : BasePanel
	{
		public override void Init()
		{
		}

		public override void InitEvent()
		{
		}

		public override void OnShow()
		{
		}

		public override void OnHide()
		{
		}

		public override void OnBack()
		{
		}

		public override void OnDestroy()
		{
		}

		public override void Update()
		{
		}
	}
}
