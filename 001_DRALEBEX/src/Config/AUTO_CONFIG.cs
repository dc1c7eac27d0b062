namespace Config
{
	/// <summary>
	/// Animation ids of the hero show model.
	/// </summary>
	public class AUTO_CONFIG
	{
		public enum ACT_ANIMATIONS
		{
			E_ACT_QUE_DAI = 0,
		}
	}
}
