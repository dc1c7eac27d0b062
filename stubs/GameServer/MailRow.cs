// Stand-in for the game's server: one mail of X_Mail, its texts (text ids), when it is sent and its attachments.
using System.Collections.Generic;

namespace GameServer
{
	public class MailRow
	{
		public int id { get; set; }
		public int type { get; set; }
		public int title { get; set; }
		public int content { get; set; }
		public string begin_time_dt { get; set; }
		public string end_time_dt { get; set; }
		public List<int> attach_item_id { get; } = new List<int>();
		public List<int> attach_item_cnt { get; } = new List<int>();
	}
}
