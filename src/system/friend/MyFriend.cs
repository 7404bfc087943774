/*
 * Base of FriendData that holds the saved friend fields in friSave_. GetInstance returns the
 * FriendData instance, so every caller shares one state.
 */
using bririlin.unity.util;
using form;

namespace system.friend {
	// 自分のフレンド情報 (friSave_): ints [0]フレンドID [1]今回起動してからの分 [2]累計の分
	// [3]フレンドのプレイで得た分 (まだボーナスにしていない)、strs [0]ニックネーム
	public class MyFriend
	{
		public class Save
		{
			/// <summary>
			/// All start at zero, so a fresh save has friend ID 0, which IsRegist reads as not
			/// registered.
			/// </summary>
			public SecureInt[] ints = { new SecureInt(0), new SecureInt(0), new SecureInt(0), new SecureInt(0) };
			public SecureString[] strs = { new SecureString(string.Empty) };
		}

		public Save friSave_ = new Save();

		public static MyFriend GetInstance() {
			return FriendData.GetInstance();
		}

		// ボーナスのチケット: この公園のわんぱくメダルとして受け取る
		public void PlayBonus(int tickets) {
			GameForm.AddMedal(tickets);
		}
	}
}
