// Stand-in for the Helpshift support SDK's HelpshiftLog: writes one log line.
using System;

namespace Helpshift
{
	public static class HelpshiftLog
	{
		/// <summary>
		/// Error-level line, tagged.
		/// </summary>
		public static void e(string tag, string message)
		{
			Console.Error.WriteLine("[Helpshift] E/" + tag + ": " + message);
		}
	}
}
