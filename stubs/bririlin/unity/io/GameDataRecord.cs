// Stands in for the maker's bririlin GameDataRecord (bririlin.unity.io): one player's game-data record
// on the game server (see BririlinService): the owner's friend id, the record's number, and named
// fields: numbers (v0, v1, is_alive, ...), strings (s0, country, ...) and data blocks (d0, d1, ...).
// Add(name, value) asks the server to set a field (a string "v1+1" on a number field adds to it);
// Add(name) asks for a field's value.
using System.Collections.Generic;

namespace bririlin.unity.io
{
	public class GameDataRecord
	{
		internal int friendId_;
		internal readonly int number_;
		internal readonly bool create_;
		internal readonly Dictionary<string, object> values_ = new Dictionary<string, object>();
		internal readonly List<string> sets_ = new List<string>();
		internal readonly List<string> gets_ = new List<string>();

		// A record of the logged-in player; create makes it when the server has none.
		public GameDataRecord(int number, bool create) : this(0, number, create)
		{
		}

		public GameDataRecord(int friendId, int number, bool create)
		{
			friendId_ = friendId;
			number_ = number;
			create_ = create;
		}

		public void Add(string name, long value)
		{
			Set(name, value);
		}

		public void Add(string name, string value)
		{
			Set(name, value);
		}

		public void Add(string name, byte[] value)
		{
			Set(name, value);
		}

		private void Set(string name, object value)
		{
			values_[name] = value;
			sets_.Add(name);
		}

		public void Add(string name)
		{
			gets_.Add(name);
		}

		public int GetFriendId()
		{
			return friendId_;
		}

		public int GetNumber()
		{
			return number_;
		}

		public long GetValue(string name)
		{
			object v;
			return values_.TryGetValue(name, out v) && v is long ? (long)v : 0L;
		}

		public string GetString(string name)
		{
			object v;
			return values_.TryGetValue(name, out v) ? v as string : null;
		}

		public byte[] GetData(string name)
		{
			object v;
			return values_.TryGetValue(name, out v) ? v as byte[] : null;
		}
	}
}
