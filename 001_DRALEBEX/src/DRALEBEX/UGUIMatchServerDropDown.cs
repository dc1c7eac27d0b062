using System.Collections.Generic;

namespace DRALEBEX
{
	/// <summary>
	/// The match-server drop-down: a drop-down (see UGUIDropDownBase) whose options are zones with their delay.
	/// </summary>
	public class UGUIMatchServerDropDown : UGUIDropDownBase<UGUIMatchServerDropDown.OptionDataExtern>
	{
		public class OptionDataExtern
		{
			public string Name;
			public int NetDelay;
			public int ZoneId;

			public OptionDataExtern(string name, int netDelay, int zoneId)
			{
				Name = name;
				NetDelay = netDelay;
				ZoneId = zoneId;
			}

			public string Text
			{
				get { return Name + " " + NetDelay + "ms"; }
			}
		}

		protected override string GetText(OptionDataExtern option)
		{
			return option.Text;
		}

		/// <summary>
		/// Replaces the options with the ones given (new delays) and builds the list again.
		/// </summary>
		public void UpdateDate(List<OptionDataExtern> options)
		{
			mOptions.Clear();
			mOptions.AddRange(options);
			Create();
		}
	}
}