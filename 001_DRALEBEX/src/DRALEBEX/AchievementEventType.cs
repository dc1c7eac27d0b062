namespace TableConfig
{
	/// <summary>
	/// Mission kind, the mission id divided by 200000.
	/// </summary>
	public enum AchievementEventType
	{
		Achievement = 1,
	}
}
