/*
 * Holds one person from the friend service (friend ID, nickname, play minutes, state) and writes
 * it to a stream as int, string, int, int. Deserialize must read the fields back in exactly that
 * order.
 */
using bririlin.unity.util;
using java.io;

namespace system.friend {
	// フレンド、申請してきた人、検索で見つけた人: フレンドID、ニックネーム、プレイ時間(分)、状態
	public class Friend
	{
		public const int STATE_APPLY = 1;	// こちらに申請している
		public const int STATE_SEARCH = 2;	// 検索で見つけた (申請先)
		public const int STATE_FRIEND = 3;	// フレンド

		public int friendId_;
		public SecureString name_;
		public SecureInt minute_;
		public SecureInt state_;

		public Friend(int friendId, string name, int minute, int state) {
			friendId_ = friendId;
			// A null name is stored as an empty string, so name_ always has a value for Serialize
			// to write.
			name_ = new SecureString(name == null ? string.Empty : name);
			minute_ = new SecureInt(minute);
			state_ = new SecureInt(state);
		}

		public void Serialize(OutputStream os) {
			StreamUtil.WriteInt(os, friendId_);
			StreamUtil.WriteString(os, name_.ToString());
			StreamUtil.WriteInt(os, minute_.Get());
			StreamUtil.WriteInt(os, state_.Get());
		}

		public static Friend Deserialize(InputStream stream) {
			// C# evaluates arguments left to right, so these reads follow the field order that
			// Serialize writes.
			return new Friend(StreamUtil.ReadInt(stream), StreamUtil.ReadString(stream), StreamUtil.ReadInt(stream), StreamUtil.ReadInt(stream));
		}
	}
}
