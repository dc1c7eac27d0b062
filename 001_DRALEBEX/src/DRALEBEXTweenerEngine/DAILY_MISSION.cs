namespace DRALEBEXTweenerEngine
{
	/// <summary>
	/// State of a daily mission.
	/// </summary>
	public class DAILY_MISSION
	{
		public const int PROGRESS = 0;
		public const int COMPLETE = 1;
		public const int FINISH = 2;
	}
}
