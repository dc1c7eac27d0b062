// Stand-in for the game's server: every account, found by uid or by its login account (type and name).
using System.Collections.Generic;

namespace GameServer
{
	public class Accounts
	{
		readonly Dictionary<ulong, Account> mByUid = new Dictionary<ulong, Account>();
		readonly Dictionary<string, Account> mByLogin = new Dictionary<string, Account>();
		ulong mNextUid = 100001;

		static string Key(uint type, string account)
		{
			return type + ":" + account;
		}

		public Account Create(uint type, string account)
		{
			Account a = new Account(mNextUid++);
			a.AccountType = type;
			a.Login = account;
			a.Name = "Player" + a.Uid;
			mByUid[a.Uid] = a;
			mByLogin[Key(type, account)] = a;
			return a;
		}

		public Account ByLogin(uint type, string account)
		{
			Account a;
			mByLogin.TryGetValue(Key(type, account), out a);
			return a;
		}

		public Account ByUid(ulong uid)
		{
			Account a;
			mByUid.TryGetValue(uid, out a);
			return a;
		}

		public Account BySid(ushort sid)
		{
			foreach (Account a in mByUid.Values)
			{
				if (a.Sid == sid)
					return a;
			}
			return null;
		}

		public bool NameTaken(string name, Account except)
		{
			foreach (Account a in mByUid.Values)
			{
				if (a != except && a.NameSet && a.Name == name)
					return true;
			}
			return false;
		}

		public List<Account> ByRank()
		{
			List<Account> list = new List<Account>(mByUid.Values);
			list.Sort((x, y) => y.RankScore != x.RankScore ? y.RankScore.CompareTo(x.RankScore) : x.Uid.CompareTo(y.Uid));
			return list;
		}

		public IEnumerable<Account> All
		{
			get { return mByUid.Values; }
		}
	}
}
