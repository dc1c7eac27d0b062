namespace DRALEBEXTweenerEngine
{
	/// <summary>
	/// State of a daily mission.
	/// </summary>
	public enum DAILY_MISSION
	{
		PROGRESS = 0,
		COMPLETE = 1,
		FINISH = 2,
	}
}
