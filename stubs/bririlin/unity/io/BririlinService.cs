// Stands in for the maker's bririlin online service (bririlin.unity.io): a game-server stand-in with no
// network. Login succeeds locally and gives the player a friend id; the player's service flags are kept
// in service.dat in the save folder (see RecordStore). The server's own data, the uploaded game-data
// records and the users (nickname, play minutes, friends, applications), is gamedata.dat in the service
// folder: the setting GAME_SERVICE_DIR, else the save folder, so that players with their own save
// folders can share one server; a lock file keeps two processes from writing it at once. Searches and
// rankings filter and order those records by the fields asked for.
using System;
using System.Collections.Generic;
using System.IO;
using bririlin.common.cfg;
using bririlin.unity.util;
using java.io;
using java.lang;

namespace bririlin.unity.io
{
	public class BririlinService : BririlinBase
	{
		private const int STATUS_NOT_FOUND = 404;
		private const int STATUS_BAD_REQUEST = 400;

		// The number of a user's record: "name", "minute", and "friends" and "apply" (friend ids).
		private const int USER = -1;

		private static readonly object lock_ = new object();
		private static BririlinService instance_;

		private int friendId_;
		private long flags_;
		private bool login_;

		private BririlinService()
		{
			string path = GetPath("service.dat");
			if (System.IO.File.Exists(path))
			{
				ByteArrayInputStream stream = new ByteArrayInputStream(System.IO.File.ReadAllBytes(path));
				friendId_ = StreamUtil.ReadInt(stream);
				flags_ = StreamUtil.ReadLong(stream);
			}
		}

		public static BririlinService GetInstance()
		{
			lock (lock_)
			{
				if (instance_ == null)
				{
					instance_ = new BririlinService();
				}
				return instance_;
			}
		}

		private static string GetPath(string name)
		{
			return Path.Combine(RecordStore.GetSaveDir(), name);
		}

		// The folder of the server's data: GAME_SERVICE_DIR, else the save folder.
		private static string GetServicePath(string name)
		{
			string dir = Environment.GetEnvironmentVariable("GAME_SERVICE_DIR");
			dir = string.IsNullOrEmpty(dir) ? RecordStore.GetSaveDir() : dir;
			Directory.CreateDirectory(dir);
			return Path.Combine(dir, name);
		}

		// Holds gamedata.lock until disposed; another process waits for it.
		private static FileStream LockStore()
		{
			while (true)
			{
				try
				{
					return new FileStream(GetServicePath("gamedata.lock"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
				}
				catch (IOException)
				{
					System.Threading.Thread.Sleep(10);
				}
			}
		}

		public override void Save()
		{
			lock (lock_)
			{
				ByteArrayOutputStream os = new ByteArrayOutputStream();
				StreamUtil.WriteInt(os, friendId_);
				StreamUtil.WriteLong(os, flags_);
				RecordStore.CreateRecordStore();
				System.IO.File.WriteAllBytes(GetPath("service.dat"), os.ToByteArray());
			}
		}

		public bool Check(long flag)
		{
			return (flags_ & flag) != 0;
		}

		public void On(long flag)
		{
			flags_ |= flag;
		}

		public bool IsLogin()
		{
			return login_;
		}

		// Logs in; a player without a friend id gets the next free one (register) first.
		public void ConnectLogin(bool register, bool silent)
		{
			lock (lock_)
			{
				if (friendId_ == 0)
				{
					using (LockStore())
					{
						List<Stored> store = LoadStore();
						int max = 0;
						foreach (Stored s in store)
						{
							max = System.Math.Max(max, s.friendId_);
						}
						friendId_ = max + 1;
						store.Add(new Stored(friendId_, USER));
						SaveStore(store);
					}
					Save();
				}
				login_ = true;
			}
		}

		public string GetFriendId()
		{
			return JString.ValueOf(friendId_);
		}

		// The gifts waiting for this password; the local server holds none.
		public string[] ConnectGift(string password)
		{
			return new string[0];
		}

		public GameDataRecord ConnectGameData(GameDataRecord record)
		{
			return ConnectGameData(new GameDataRecord[] { record })[0];
		}

		// Sets the fields each record asks to set and answers the fields it asks for.
		public GameDataRecord[] ConnectGameData(GameDataRecord[] records)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				GameDataRecord[] results = new GameDataRecord[records.Length];
				for (int i = 0; i < records.Length; i++)
				{
					GameDataRecord rec = records[i];
					int friendId = rec.friendId_ == 0 ? friendId_ : rec.friendId_;
					Stored s = store.Find(x => x.friendId_ == friendId && x.number_ == rec.number_);
					if (s == null)
					{
						if (!rec.create_)
						{
							Http.SetError(null, STATUS_NOT_FOUND, Language.LT("データがありません。", null));
							throw new ConnectionException(STATUS_NOT_FOUND, "no game data " + friendId + "/" + rec.number_);
						}
						s = new Stored(friendId, rec.number_);
						s.values_["pid"] = (long)Config.PID;
						s.values_["ban"] = 0L;
						s.values_["reg_friend"] = 1L;
						string code = Language.GetLanguageCode();
						s.values_["country"] = code.Substring(code.IndexOf('-') + 1);
						store.Add(s);
					}
					foreach (string name in rec.sets_)
					{
						object v = rec.values_[name];
						string expr = v as string;
						if (expr != null && name.StartsWith("v"))
						{
							v = Evaluate(s, expr);
						}
						s.values_[name] = v;
					}
					GameDataRecord result = new GameDataRecord(friendId, rec.number_, false);
					foreach (string name in rec.gets_)
					{
						object v;
						if (s.Get(store, name, out v))
						{
							result.values_[name] = v;
						}
					}
					results[i] = result;
				}
				SaveStore(store);
				return results;
			}
		}

		// A number field set by an expression: "<field>+<n>", "<field>-<n>", or a plain number.
		private static long Evaluate(Stored s, string expr)
		{
			int op = expr.IndexOfAny(new char[] { '+', '-' }, 1);
			if (op < 0)
			{
				return JLong.ParseLong(expr.Trim());
			}
			long n = JLong.ParseLong(expr.Substring(op + 1).Trim());
			long value = s.GetNumber(expr.Substring(0, op).Trim());
			return expr[op] == '+' ? value + n : value - n;
		}

		// The records matching where, ordered by column: up to counts[0] nearest at or below low and up
		// to counts[1] nearest above high, each side skipping offset records first. kind: the maker's
		// kind of search; the local server has only this one.
		public GameDataRecord[] ConnectGameDataSearch(string select, string where, string order, string column,
			long low, long high, long offset, string counts, int kind)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				List<Stored> found = Filter(store, where);
				string[] n = StringUtil.Split(counts, ",");
				List<Stored> below = found.FindAll(s => s.GetNumber(column) <= low);
				below.Sort((a, b) => b.GetNumber(column).CompareTo(a.GetNumber(column)));
				List<Stored> above = found.FindAll(s => s.GetNumber(column) > high);
				above.Sort((a, b) => a.GetNumber(column).CompareTo(b.GetNumber(column)));
				List<GameDataRecord> results = new List<GameDataRecord>();
				Take(below, (int)offset, JInteger.ParseInt(n[0].Trim()), select, store, results);
				Take(above, (int)offset, JInteger.ParseInt(n[1].Trim()), select, store, results);
				return results.ToArray();
			}
		}

		private static void Take(List<Stored> list, int skip, int count, string select, List<Stored> store,
			List<GameDataRecord> results)
		{
			for (int i = skip; i < list.Count && i < skip + count; i++)
			{
				results.Add(list[i].Select(select, store));
			}
		}

		// [0]: the top limit records by column (highest first when descending); [1]: the records of
		// friendId. Each has its place in "_rank" (equal values share a place). option: the maker's
		// ranking option; the local server has none.
		public GameDataRecord[][] ConnectGameDataRanking(string friendId, string select, string where, string column,
			string limit, bool descending, string option)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				List<Stored> found = Filter(store, where);
				found.Sort((a, b) => descending ? b.GetNumber(column).CompareTo(a.GetNumber(column))
					: a.GetNumber(column).CompareTo(b.GetNumber(column)));
				int id = JInteger.ParseInt(friendId);
				List<GameDataRecord> top = new List<GameDataRecord>();
				List<GameDataRecord> mine = new List<GameDataRecord>();
				int max = JInteger.ParseInt(limit);
				for (int i = 0; i < found.Count; i++)
				{
					int rank = i + 1;
					while (rank > 1 && found[rank - 2].GetNumber(column) == found[i].GetNumber(column))
					{
						rank--;
					}
					if (i < max)
					{
						top.Add(found[i].Select(select, store, rank));
					}
					if (found[i].friendId_ == id)
					{
						mine.Add(found[i].Select(select, store, rank));
					}
				}
				return new GameDataRecord[][] { top.ToArray(), mine.ToArray() };
			}
		}

		// Sets the logged-in player's nickname and play minutes.
		public void ConnectUser(string name, long minute)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				Stored u = User(store, friendId_);
				if (u == null)
				{
					store.Add(u = new Stored(friendId_, USER));
				}
				u.values_["name"] = name;
				u.values_["minute"] = minute;
				SaveStore(store);
			}
		}

		// The nickname and play minutes of the user with this friend id.
		public GameDataRecord ConnectUserSearch(string friendId)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				return Found(User(store, ParseId(friendId)), friendId).Select("name,minute", store);
			}
		}

		// Applies to become the friend of the user with this friend id.
		public void ConnectFriendApply(string friendId)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				Stored u = Found(User(store, ParseId(friendId)), friendId);
				if (u.friendId_ == friendId_ || Ids(u, "friends").Contains(friendId_))
				{
					Http.SetError(null, STATUS_BAD_REQUEST, Language.LT("このIDには申請できません。", null));
					throw new ConnectionException(STATUS_BAD_REQUEST, "cannot apply to " + friendId);
				}
				List<int> apply = Ids(u, "apply");
				apply.Remove(friendId_);
				apply.Add(friendId_);
				u.values_["apply"] = string.Join(",", apply);
				SaveStore(store);
			}
		}

		// Answers the application of friendId (approve: both become friends), or ends a friendship.
		public void ConnectFriendAnswer(string friendId, bool approve)
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				Stored me = User(store, friendId_);
				Stored other = Found(User(store, ParseId(friendId)), friendId);
				Stored[] pair = { me, other };
				for (int i = 0; i < 2; i++)
				{
					List<int> friends = Ids(pair[i], "friends");
					friends.Remove(pair[1 - i].friendId_);
					if (approve)
					{
						friends.Add(pair[1 - i].friendId_);
					}
					pair[i].values_["friends"] = string.Join(",", friends);
					List<int> apply = Ids(pair[i], "apply");
					apply.Remove(pair[1 - i].friendId_);
					pair[i].values_["apply"] = string.Join(",", apply);
				}
				SaveStore(store);
			}
		}

		// [0]: the logged-in player's friends; [1]: the users who applied to them; each with name and minute.
		public GameDataRecord[][] ConnectFriendList()
		{
			lock (lock_)
			using (LockStore())
			{
				List<Stored> store = LoadStore();
				Stored me = Found(User(store, friendId_), GetFriendId());
				GameDataRecord[][] lists = new GameDataRecord[2][];
				string[] fields = { "friends", "apply" };
				for (int i = 0; i < 2; i++)
				{
					List<GameDataRecord> list = new List<GameDataRecord>();
					foreach (int id in Ids(me, fields[i]))
					{
						Stored u = User(store, id);
						if (u != null)
						{
							list.Add(u.Select("name,minute", store));
						}
					}
					lists[i] = list.ToArray();
				}
				return lists;
			}
		}

		private static Stored User(List<Stored> store, int friendId)
		{
			return store.Find(x => x.friendId_ == friendId && x.number_ == USER);
		}

		private static int ParseId(string friendId)
		{
			int id;
			return int.TryParse(friendId.Trim(), out id) ? id : 0;
		}

		// The user, or the "not found" failure.
		private static Stored Found(Stored user, string friendId)
		{
			if (user == null)
			{
				Http.SetError(null, STATUS_NOT_FOUND, Language.LT("IDが見つかりませんでした。", null));
				throw new ConnectionException(STATUS_NOT_FOUND, "no user " + friendId);
			}
			return user;
		}

		// The friend ids of a user's field (comma-separated).
		private static List<int> Ids(Stored user, string field)
		{
			List<int> ids = new List<int>();
			foreach (string id in StringUtil.Split(user.GetText(field) ?? "", ",", true, true, false))
			{
				ids.Add(JInteger.ParseInt(id));
			}
			return ids;
		}

		// The records whose fields equal every "name=value" of where (comma-separated).
		private static List<Stored> Filter(List<Stored> store, string where)
		{
			List<Stored> found = new List<Stored>();
			string[] terms = StringUtil.Split(where, ",", true, true, false);
			foreach (Stored s in store)
			{
				bool match = true;
				foreach (string term in terms)
				{
					int eq = term.IndexOf('=');
					if (!(s.GetText(term.Substring(0, eq).Trim()) == term.Substring(eq + 1).Trim()))
					{
						match = false;
						break;
					}
				}
				if (match)
				{
					found.Add(s);
				}
			}
			return found;
		}

		private static List<Stored> LoadStore()
		{
			List<Stored> store = new List<Stored>();
			string path = GetServicePath("gamedata.dat");
			if (!System.IO.File.Exists(path))
			{
				return store;
			}
			ByteArrayInputStream stream = new ByteArrayInputStream(System.IO.File.ReadAllBytes(path));
			int count = StreamUtil.ReadInt(stream);
			for (int i = 0; i < count; i++)
			{
				Stored s = new Stored(StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream));
				int fields = StreamUtil.ReadInt(stream);
				for (int j = 0; j < fields; j++)
				{
					string name = StreamUtil.ReadString(stream);
					int type = StreamUtil.ReadByte(stream);
					if (type == 0)
					{
						s.values_[name] = StreamUtil.ReadLong(stream);
					}
					else if (type == 1)
					{
						s.values_[name] = StreamUtil.ReadString(stream);
					}
					else
					{
						s.values_[name] = StreamUtil.Read(stream, true);
					}
				}
				store.Add(s);
			}
			return store;
		}

		private static void SaveStore(List<Stored> store)
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			StreamUtil.WriteInt(os, store.Count);
			foreach (Stored s in store)
			{
				StreamUtil.WriteInt(os, s.friendId_);
				StreamUtil.WriteInt(os, s.number_);
				StreamUtil.WriteInt(os, s.values_.Count);
				foreach (KeyValuePair<string, object> kv in s.values_)
				{
					StreamUtil.WriteString(os, kv.Key);
					if (kv.Value is long)
					{
						StreamUtil.WriteByte(os, 0);
						StreamUtil.WriteLong(os, (long)kv.Value);
					}
					else if (kv.Value is string)
					{
						StreamUtil.WriteByte(os, 1);
						StreamUtil.WriteString(os, (string)kv.Value);
					}
					else
					{
						StreamUtil.WriteByte(os, 2);
						StreamUtil.Write(os, (byte[])kv.Value, true);
					}
				}
			}
			System.IO.File.WriteAllBytes(GetServicePath("gamedata.dat"), os.ToByteArray());
		}

		// A record as the server keeps it.
		private class Stored
		{
			internal readonly int friendId_;
			internal readonly int number_;
			internal readonly Dictionary<string, object> values_ = new Dictionary<string, object>();

			internal Stored(int friendId, int number)
			{
				friendId_ = friendId;
				number_ = number;
			}

			internal long GetNumber(string name)
			{
				object v;
				return values_.TryGetValue(name, out v) && v is long ? (long)v : 0L;
			}

			// A field as text, for comparing with a where term; friendid and number are fields too.
			internal string GetText(string name)
			{
				if (name == "friendid")
				{
					return JString.ValueOf(friendId_);
				}
				if (name == "number")
				{
					return JString.ValueOf(number_);
				}
				object v;
				return values_.TryGetValue(name, out v) ? Convert.ToString(v) : null;
			}

			// A field; "t_user.<field>" is a field of the owner's user record.
			internal bool Get(List<Stored> store, string name, out object v)
			{
				if (name.StartsWith("t_user."))
				{
					Stored u = store.Find(x => x.friendId_ == friendId_ && x.number_ == USER);
					v = null;
					return u != null && u.values_.TryGetValue(name.Substring(7), out v);
				}
				return values_.TryGetValue(name, out v);
			}

			// A copy with the fields of select (comma-separated), and the rank when one is given.
			internal GameDataRecord Select(string select, List<Stored> store, int rank = 0)
			{
				GameDataRecord r = new GameDataRecord(friendId_, number_, false);
				foreach (string name in StringUtil.Split(select, ",", true, true, false))
				{
					object v;
					if (Get(store, name, out v))
					{
						r.values_[name] = v;
					}
				}
				if (rank > 0)
				{
					r.values_["_rank"] = (long)rank;
				}
				return r;
			}
		}
	}
}
