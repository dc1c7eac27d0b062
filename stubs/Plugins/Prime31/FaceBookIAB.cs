// Stand-in for Prime31's FaceBookIAB (Facebook events and in-app purchases): no payment ever completes, so the paid-order lists stay empty; an event records one log line.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FaceBookIAB
	{
		/// <summary>
		/// Event data of first purchases made since the last ClearPayData.
		/// </summary>
		public static List<Dictionary<string, string>> FirstPayData = new List<Dictionary<string, string>>();

		/// <summary>
		/// Event data of purchases made since the last ClearPayData.
		/// </summary>
		public static List<Dictionary<string, string>> PayData = new List<Dictionary<string, string>>();

		public static void SendEventToFaceBook(string eventName, Dictionary<string, string> values)
		{
			string text = string.Empty;
			if (values != null)
			{
				foreach (KeyValuePair<string, string> kv in values)
					text += " " + kv.Key + "=" + kv.Value;
			}
			Console.WriteLine("[FaceBook] event " + eventName + text);
		}

		public static void ClearPayData()
		{
			FirstPayData.Clear();
			PayData.Clear();
		}
	}
}
