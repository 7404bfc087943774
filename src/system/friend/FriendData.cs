/*
 * Keeps the player's friend state in one lazily made instance. The constructor loads record 20
 * (the four friSave_ ints, the nickname, friendList_, then newFriendList_) and hooks Save to
 * OnSaveAll. Save writes that same layout after refreshing the play minutes. Regist, Update,
 * Search, Apply and Answer log in to BririlinService first. Update sends the nickname, total
 * minutes and park, then replaces friendList_ and applyList_ from the server. applyList_ is never
 * saved, so it is empty until Update has run.
 */
using System;
using bririlin.unity.io;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.lang;
using java.util;
using system.friend.ui;

namespace system.friend {
	// フレンドの一覧と申請 (オンラインサービスとのやり取り)、プレイ時間とボーナス、フレンドデータの保存
	public class FriendData : MyFriend
	{
		// セーブのレコード番号
		const int FRIEND_RECORD = 20;

		public int FRIEND_MAX = 5;
		public int PLAY_BONUS_INTERVAL_MINUTE = 10;
		public int PLAY_BONUS_MAX = 10;
		public int PLAY_NEW_FRIEND_BONUS = 3;
		public string INTRODUCTION_SUBJECT = BririlinText.LT("一緒に公園を作ろう");
		public string INTRODUCTION_TEXT = BririlinText.LT("ﾌﾚﾝﾄﾞになってね!私のﾌﾚﾝﾄﾞIDは<0>です。");
		public string INTRODUCTION_APPLY_SUBJECT = BririlinText.LT("ﾌﾚﾝﾄﾞ申請しました");
		public string INTRODUCTION_APPLY_TEXT = BririlinText.LT("ﾌﾚﾝﾄﾞ申請をしたので承認してね!");

		public Vector<Friend> friendList_ = new Vector<Friend>();
		public Vector<Friend> applyList_ = new Vector<Friend>();
		public Vector<Friend> newFriendList_ = new Vector<Friend>();
		public bool alreadyCheckPlayTimeBonus_;
		public bool alreadyCheckNewFriendBonus_;

		static FriendData instance_;
		/// <summary>
		/// Start of this run; UpdatePlayTime measures this session's minutes from here.
		/// </summary>
		readonly long start_ = JSystem.CurrentTimeMillis();
		/// <summary>
		/// Total minutes as loaded, kept apart so repeated UpdatePlayTime calls do not add this run
		/// twice. With total_ 100, it gives 125 at 25 minutes and 130 at 30 minutes, not 155.
		/// </summary>
		readonly int total_;

		public static new FriendData GetInstance() {
			if(instance_ == null) {
				instance_ = new FriendData();
			}
			return instance_;
		}

		FriendData() {
			byte[] data;
			try {
				data = RecordStore.ReadRecord(0, FRIEND_RECORD);
			} catch(System.IO.IOException) {
				// With no record, friSave_ keeps its defaults: all ints zero and an empty
				// nickname.
				data = null;	// まだ保存していない
			}
			if(data != null) {
				ByteArrayInputStream stream = new ByteArrayInputStream(data);
				for(int i = 0; i < friSave_.ints.Length; i++) {
					friSave_.ints[i] = new SecureInt(StreamUtil.ReadInt(stream));
				}
				friSave_.strs[0] = new SecureString(StreamUtil.ReadString(stream));
				ReadList(stream, friendList_);
				ReadList(stream, newFriendList_);
			}
			// This must come after the load, or a saved total would be replaced by zero.
			total_ = friSave_.ints[2].Get();
			BririlinBase.OnSaveAll += Save;
		}

		public void Save() {
			UpdatePlayTime();
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			for(int i = 0; i < friSave_.ints.Length; i++) {
				StreamUtil.WriteInt(os, friSave_.ints[i].Get());
			}
			StreamUtil.WriteString(os, friSave_.strs[0].ToString());
			WriteList(os, friendList_);
			WriteList(os, newFriendList_);
			RecordStore.WriteRecord(0, FRIEND_RECORD, os.ToByteArray());
		}

		static void ReadList(InputStream stream, Vector<Friend> list) {
			int n = StreamUtil.ReadInt(stream);
			for(int i = 0; i < n; i++) {
				list.AddElement(Friend.Deserialize(stream));
			}
		}

		static void WriteList(OutputStream os, Vector<Friend> list) {
			StreamUtil.WriteInt(os, list.Size());
			for(int i = 0; i < list.Size(); i++) {
				list.ElementAt(i).Serialize(os);
			}
		}

		// 今回起動してからの分と累計の分
		void UpdatePlayTime() {
			// Integer division drops part minutes, so 119,999 ms counts as 1 minute.
			int minute = (int)((JSystem.CurrentTimeMillis() - start_) / 60000);
			friSave_.ints[1] = new SecureInt(minute);
			friSave_.ints[2] = new SecureInt(total_ + minute);
		}

		public string GetFriendID() {
			return JString.ValueOf(friSave_.ints[0].Get());
		}

		public bool IsRegist() {
			return friSave_.ints[0].Get() != 0;
		}

		// フレンドのプレイ時間から受け取れるチケット (PLAY_BONUS_INTERVAL_MINUTE分毎に1枚、最大PLAY_BONUS_MAX枚)
		public int GetPlayBonus() {
			// For example, 57 stored minutes / 10 gives 5 tickets, while 250 minutes gives 25,
			// which is capped to 10.
			return System.Math.Min(friSave_.ints[3].Get() / PLAY_BONUS_INTERVAL_MINUTE, PLAY_BONUS_MAX);
		}

		public static void ActionSendMail(string subject, string text) {
			FriendMail.Open(subject, text);
		}

		/// <summary>
		/// Connects only when there is no login yet and returns the shared service either way.
		/// </summary>
		static BririlinService Login() {
			BririlinService service = BririlinService.GetInstance();
			if(!service.IsLogin()) {
				service.ConnectLogin(true, false);
			}
			return service;
		}

		// ニックネームの登録と変更 (初めてならフレンドIDをもらう)
		public void Regist(string name) {
			BririlinService service = Login();
			friSave_.ints[0] = new SecureInt(JInteger.ParseInt(service.GetFriendId()));
			friSave_.strs[0] = new SecureString(name);
			// Update sends the new nickname to the server and saves.
			Update();
		}

		// 自分のプレイ時間と公園を送り、フレンドと申請の一覧を取り直す。
		// フレンドのプレイ時間の増えた分はボーナスの分に足し、新しいフレンドは newFriendList_ へ
		public void Update() {
			BririlinService service = Login();
			UpdatePlayTime();
			service.ConnectUser(friSave_.strs[0].ToString(), friSave_.ints[2].Get());
			UploadPark(service);
			GameDataRecord[][] lists = service.ConnectFriendList();
			Vector<Friend> friends = new Vector<Friend>();
			int gain = 0;
			foreach(GameDataRecord r in lists[0]) {
				Friend f = new Friend(r.GetFriendId(), r.GetString("name"), (int)r.GetValue("minute"), Friend.STATE_FRIEND);
				// The match is against the previous friendList_, which is replaced only at the
				// end. Unknown IDs are appended to newFriendList_, which is not cleared here.
				Friend old = Find(friendList_, f.friendId_);
				if(old == null) {
					newFriendList_.AddElement(f);
				} else {
					// Only growth counts: old 30 and new 45 add 15, and a drop adds 0.
					gain += System.Math.Max(0, f.minute_.Get() - old.minute_.Get());
				}
				friends.AddElement(f);
			}
			Vector<Friend> applies = new Vector<Friend>();
			foreach(GameDataRecord r in lists[1]) {
				applies.AddElement(new Friend(r.GetFriendId(), r.GetString("name"), (int)r.GetValue("minute"), Friend.STATE_APPLY));
			}
			friendList_ = friends;
			applyList_ = applies;
			// Gains add up across calls in ints[3], and Save stores them.
			friSave_.ints[3] = new SecureInt(friSave_.ints[3].Get() + gain);
			Save();
		}

		// 自分の公園の記録 (番号0): 公園名 s0 と来園者数 v0。ハイスコア (MatchForm) に並ぶ
		static void UploadPark(BririlinService service) {
			main.AppData apdat = main.AppData.GetInstance();
			GameDataRecord park = new GameDataRecord(0, true);
			park.Add("s0", apdat.save_.strs[0]);
			park.Add("v0", apdat.secureUserCount_.Get());
			park.Add("is_alive", 1L);
			service.ConnectGameData(park);
		}

		static Friend Find(Vector<Friend> list, int friendId) {
			for(int i = 0; i < list.Size(); i++) {
				if(list.ElementAt(i).friendId_ == friendId) {
					return list.ElementAt(i);
				}
			}
			return null;
		}

		// IDで探す (見つからなければ ConnectionException)
		public Friend Search(string friendId) {
			GameDataRecord r = Login().ConnectUserSearch(friendId);
			return new Friend(r.GetFriendId(), r.GetString("name"), (int)r.GetValue("minute"), Friend.STATE_SEARCH);
		}

		public void Apply(Friend friend) {
			Login().ConnectFriendApply(JString.ValueOf(friend.friendId_));
		}

		// 申請の承認と拒否、フレンドの削除
		public void Answer(Friend friend, bool approve) {
			Login().ConnectFriendAnswer(JString.ValueOf(friend.friendId_), approve);
			// Refreshes both lists so the answered request leaves applyList_.
			Update();
		}
	}
}
