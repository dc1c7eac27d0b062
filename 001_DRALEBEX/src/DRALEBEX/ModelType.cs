namespace TableConfig
{
	/// <summary>
	/// Module ids that the achievement screen gives its affiliated views.
	/// </summary>
	public enum ModelType
	{
		TopView = 59,
		UGUIModel = 18,
	}
}
