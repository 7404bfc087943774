/*
 * Shared helpers on the AppData singleton: random numbers, clamping, one-shot flags and event
 * switches, soft-key and form-stack checks, sound, the system save record, new-game reset, server
 * calls, and a depth-sorted list of draw entries. Seeded Random calls without sub replace the
 * shared random_ sequence, so later unseeded calls continue from that seed. NewGame creates save_,
 * and RealTimeProcess does nothing until then. The draw list is refilled from ClearZSortObjects
 * onward and read by DrawZSortObjects.
 */
using System;
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;
using java.util;
using surface;

namespace main
{
	//!
	//! @brief アプリケーションデータ (システム処理・セーブ・サウンド・共通描画)
	//!
	public partial class AppData
	{
		//! 現在流しているBGM (PlayBgm の番号)
		private int nowBgm_ = -1;

		// ---- 数値 ----

		//! 0～range-1 の乱数
		public static int Random(int range)
		{
			// Draws from random_, the same stream that a seeded call without sub restarts.
			return Random(range, false);
		}

		//! 0～range-1 の乱数 (sub なら random 、でなければ random_ の系列から)
		public static int Random(int range, bool sub)
		{
			// A range of zero or less returns 0 without drawing, so the stream does not advance.
			if (range <= 0)
			{
				return 0;
			}
			return (sub ? random : random_).NextInt(range);
		}

		//! seed から決まる 0～range-1 の乱数
		//! (sub なら別の系列で求め、でなければ random_ の系列を seed からやり直す)
		public static int Random(int range, bool sub, int seed)
		{
			if (range <= 0)
			{
				return 0;
			}
			if (sub)
			{
				// A new generator is made on each call, so the same seed always gives the same
				// value and random_ is left untouched.
				return new JRandom(seed).NextInt(range);
			}
			// random_ is replaced, so later Random(range) calls continue from this seed: two runs
			// seeded 7 give the same sequence from here on.
			random_ = new JRandom(seed);
			return random_.NextInt(range);
		}

		public static int Clamp(int value, int min, int max)
		{
			return ClampMax(ClampMin(value, min), max);
		}

		public static int ClampMin(int value, int min)
		{
			return value < min ? min : value;
		}

		public static int ClampMax(int value, int max)
		{
			return value > max ? max : value;
		}

		// ---- フラグ ----

		//! 一度だけ実行する処理: まだ実行していなければフラグを立てて true
		public static bool CheckFlagAndExe(int id)
		{
			AppData apdat = GetInstance();
			if (apdat.flagList_[id])
			{
				// A repeat call with the same id stays false until NewGame clears flagList_.
				return false;
			}
			apdat.flagList_[id] = true;
			return true;
		}

		//! イベントの発生を全て不可にする
		public static void InitEnableEventList()
		{
			AppData apdat = GetInstance();
			for (int i = 0; i < apdat.enableEventList_.Length; i++)
			{
				apdat.enableEventList_[i] = false;
			}
		}

		//! イベントを発生可能にする
		public static void SetEnableEventList(int id)
		{
			GetInstance().enableEventList_[id] = true;
		}

		//! イベントが発生可能か
		public static bool CheckEventAble(int id)
		{
			return GetInstance().enableEventList_[id];
		}

		// ---- フォーム ----

		//! ソフトキーが押されたか (そのラベルが付いている左右どちらかのソフトキー)
		public bool IsPushSoftLabel(int label)
		{
			Canvas canvas = Canvas.GetInstance();
			string str = softLabels_[label];
			// The label is matched by its text, so a label shown on either soft key counts,
			// checked against that key's own bit.
			if (str.Equals(canvas.GetSoftLabelL()) && canvas.CheckKeyPulse(1 << GameView.KEYID_SOFT1))
			{
				return true;
			}
			if (str.Equals(canvas.GetSoftLabelR()) && canvas.CheckKeyPulse(1 << GameView.KEYID_SOFT2))
			{
				return true;
			}
			return false;
		}

		//! ソフトキーまたは指定のキーが押されたか
		public bool IsPushSoftLabel(int label, int key)
		{
			return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		//! 一番上のフォームか
		public bool IsTopForm(FormBase form)
		{
			return FormManager.GetInstance().GetTopForm() == form;
		}

		//! メニューのフォームを全て閉じる
		//! (処理中のフォームとその下のメニューを閉じ、処理中に開いたフォームは残す)
		public bool RemoveAllMenuForms()
		{
			FormManager fm = FormManager.GetInstance();
			FormBase current = fm.GetCurrentForm();
			int index = fm.GetFormsNum() - 1;
			// 処理中のフォームが自分を閉じた後に開いたフォーム (まだ始まっていない) は上に残す
			while (index >= 1 && !fm.GetForm(index).inited_) index--;
			// When the current form is on the stack, its position replaces that index.
			for (int i = fm.GetFormsNum() - 1; i >= 0; i--)
			{
				if (fm.GetForm(i) == current)
				{
					index = i;
					break;
				}
			}
			// Pops from index down to 1, so the bottom form always stays: with four forms and the
			// current one at 2, forms 2 and 1 go, and 0 and 3 stay.
			for (int i = index; i >= 1; i--)
			{
				fm.GetForm(i).Pop();
			}
			return true;
		}

		//! 毎フレームの処理 (フォームに関係なく進むもの)
		public void RealTimeProcess()
		{
			if (save_ == null)
			{
				// Effects and popups run only after NewGame has created save_.
				return;
			}
			UpdateEffect();
			UpdatePopupBuffer();
		}

		// ---- サウンド ----

		public void PlayBgm(int no)
		{
			SoundPlayer sp = SoundPlayer.GetInstance();
			SoundBase sound = resSound_.sound[BGM[no]];
			// The same number while its sound reports state 1 returns without calling Play again.
			if (nowBgm_ == no && sound.GetState() == 1)
			{
				return;
			}
			nowBgm_ = no;
			sp.Play(sound);
		}

		public void PlaySe(int id)
		{
			SoundPlayer.GetInstance().Play(resSound_.sound[id]);
		}

		//! ジングル (鳴っている間はBGMを止める)
		public void PlayJingle(int id)
		{
			SoundBase sound = resSound_.sound[id];
			SoundPlayer.GetInstance().Play(sound);
			Main.SetJingle(sound);
		}

		// ---- システムセーブ ----

		//! システムセーブを読み込む (data が null ならレコードから)。データが無ければ false
		public bool LoadSystem(byte[] data)
		{
			if (data == null)
			{
				data = RecordStore.ReadRecord(0, 0);
			}
			if (data == null || data.Length == 0)
			{
				return false;
			}
			Property prop = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_, defSysSaveS_, defSysSaveB_);
			prop.Load(data);
			sysSave_ = prop;
			return true;
		}

		//! システムセーブを書き込む (前回の内容は 5 番、今回の控えは 10 番へ)
		public void SaveSystem()
		{
			// The new bytes are built before anything is written. The old record is copied to 5
			// only when it is non-empty, and then 0 and 10 both receive the new bytes.
			byte[] raw = sysSave_.ToByteArray();
			byte[] old = RecordStore.ReadRecord(0, 0);
			if (old != null && old.Length > 0)
			{
				RecordStore.WriteRecord(0, 5, old);
			}
			RecordStore.WriteRecord(0, 0, raw);
			RecordStore.WriteRecord(0, 10, raw);
		}

		public void InitSystemSaveData()
		{
			sysSave_ = new Property(defSysSaveP_, defSysSaveI_, defSysSaveL_, defSysSaveS_, defSysSaveB_);
		}

		// ---- ゲームセーブ ----

		//! ゲームを始める (newGame でなければこの後 LoadGame で読み込む)
		public void NewGame(int slot, bool newGame)
		{
			currentSaveSlot_ = slot;
			// Every per-game counter below is reset, and all flags are cleared, whether or not
			// this is a new game.
			save_ = new Property(defSaveP_, defSaveI_, defSaveL_, defSaveS_, defSaveB_);
			effect_.RemoveAllElements();
			popupBuffer_.RemoveAllElements();
			ClearZSortObjects();
			secureMoney_ = new SecureLong(50000L);
			global::form.GameForm.wanpakuMedal_ = 0;	// メダルと掘りﾎﾟｲﾝﾄも前の園から持ち越さない (周回の分は LoadInheritData)
			global::form.GameForm.digPoint_ = 0;
			secureUserCount_ = new SecureLong(0L);
			gouseiLv_ = 1;
			gouseiExp_ = 0;
			challengeClearCount_ = 0;
			questClearCount_ = 0;
			laboClearCount_ = 0;
			investClearCount_ = 0;
			for (int i = 0; i < flagList_.Length; i++)
			{
				flagList_[i] = false;
			}
			if (newGame)
			{
				// 4月の開園時刻 (第2週の 7:00) から始める
				save_.ints[1] = 3;
				save_.ints[2] = 1;
				// 7 * 3600 * 4 - 21600 * 4 = 100800 - 86400 = 14400.
				save_.ints[3] = 7 * 3600 * 4 - 21600 * 4;
				save_.ints[12] = -1;	// 応募中のコンクールなし (GetNowEntryConcour)
				LoadInheritData();
			}
		}

		public void SaveGame()
		{
			SaveGame(false);
		}

		// ---- 通信 ----

		//! 端末登録
		public byte[] CgiRegist(string id, string type)
		{
			return ext.util.Lib.ConnectPHP("regist.php?id=" + id + "&type=" + type);
		}

		//! 通信エラーの文言
		public string GetHttpErrorText()
		{
			string text = Http.PopErrorText();
			if (text == null || text.Length == 0)
			{
				text = Language.LT("通信に失敗しました。", string.Empty);
			}
			return text;
		}

		// ---- Zソート描画 ----

		public void ClearZSortObjects()
		{
			// Only the count is reset. The pool arrays are kept and overwritten by later inserts.
			gameObjectPoolIndex_ = 0;
		}

		public void InsertGameObject(int type, int id, float depth, int value1, int value2, int x, int y)
		{
			InsertGameObject(type, id, depth, value1, value2, x, y, false, 0);
		}

		//! 深度の順 (小さいものが先) に描画オブジェクトを追加する
		public void InsertGameObject(int type, int id, float depth, int value1, int value2, int x, int y, bool fadeIn, int extra)
		{
			if (gameObjectPoolIndex_ >= gameObjectPool_.Length)
			{
				// When full, the pool grows by 256 slots, keeps the existing arrays and fills only
				// the new slots with nine-int arrays.
				int[][] pool = new int[gameObjectPool_.Length + 256][];
				Array.Copy(gameObjectPool_, pool, gameObjectPool_.Length);
				for (int i = gameObjectPool_.Length; i < pool.Length; i++)
				{
					pool[i] = new int[9];
				}
				gameObjectPool_ = pool;
			}
			int[] obj = gameObjectPool_[gameObjectPoolIndex_];
			obj[0] = type;
			obj[1] = id;
			// Depth is truncated: 2.9 becomes 2 and -0.5 becomes 0, so depths 2.1 and 2.9 tie.
			obj[2] = (int)depth;
			obj[3] = value1;
			obj[4] = value2;
			obj[5] = x;
			obj[6] = y;
			obj[7] = fadeIn ? 1 : 0;
			obj[8] = extra;
			int pos = gameObjectPoolIndex_;
			// This is an insertion sort that shifts only on a strictly greater depth, so equal
			// depths keep their insertion order. For example, inserting depth 3 into 1, 3, 5
			// places it after the existing 3.
			while (pos > 0 && gameObjectPool_[pos - 1][2] > obj[2])
			{
				gameObjectPool_[pos] = gameObjectPool_[pos - 1];
				pos--;
			}
			// The reused slot's array is placed at pos, so every pooled array stays in the pool
			// exactly once.
			gameObjectPool_[pos] = obj;
			gameObjectPoolIndex_++;
		}

		public void DrawZSortObjects(Graphics g, bool offscreen)
		{
			DrawZSortObjects(g, offscreen, -1);
		}
	}
}
