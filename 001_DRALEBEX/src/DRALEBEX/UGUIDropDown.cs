namespace DRALEBEX
{
	/// <summary>
	/// A drop-down list whose options are text ids or texts (see UGUIDropDownBase).
	/// </summary>
	public class UGUIDropDown : UGUIDropDownBase<UGUIDropDown.OptionDataExtern>
	{
		public class OptionDataExtern
		{
			public int itemLabelid;
			public string itemLabeltext;

			public string Text
			{
				get { return string.IsNullOrEmpty(itemLabeltext) ? itemLabelid.GetStringById() : itemLabeltext; }
			}
		}

		protected override string GetText(OptionDataExtern option)
		{
			return option.Text;
		}
	}
}
