using java.io;
using java.lang;
using bririlin.unity.util;

namespace data
{
	/// <summary>
	/// 決まったイベント (event.txt の一行)。
	/// ゲームの進行で一度だけ起きるイベント (id 10000 から) の中身で、
	/// moveScript_ の一行ずつが { 命令, 値 } の組になっています。
	///
	/// event.txt の列 (タブ区切り)
	///	0		: id_			イベントID (10000～、GameForm.ExEventFlag_[id - 10000] と対応)
	///	1		: name_			イベント名 (確認用)
	///	2, 3	: moveScript_[0]	命令, 値
	///	4, 5	: moveScript_[1]	命令, 値
	///	...		: 行の終わりまで 命令, 値 の組が続く
	///
	/// 命令
	///	0	: 会話 (値 = 会話ID)
	///	1	: お金 (値 = 金額)
	///	2	: メダル (値 = 枚数)
	///	3	: アイテム (値 = アイテムの種類)
	///	4	: ブロック (値 = ブロックの種類)
	///	7	: 投資の解禁 (値 = 投資ID)
	///	8	: 研究の解禁 (値 = 研究ID)
	///	12	: チャレンジの追加 (値 = チャレンジID)
	///	13	: コンクールの解禁 (値 = コンクールID)
	///	21	: 召喚できる動物 (値 = 動物の種類)
	///	31	: エリアの解禁 (値 = エリアのグループ)
	///	32	: 施設の解禁 (値 = 施設のグループ)
	///	40	: メニューの解禁 (値 = メニュー番号)
	/// </summary>
	public class FixEvent : BaseData
	{
		public const int CMD_TALK = 0;
		public const int CMD_MONEY = 1;
		public const int CMD_MEDAL = 2;
		public const int CMD_ITEM = 3;
		public const int CMD_BLOCK = 4;
		public const int CMD_INVEST = 7;
		public const int CMD_RESEARCH = 8;
		public const int CMD_CHALLENGE = 12;
		public const int CMD_CONCOUR = 13;
		public const int CMD_ANIMAL = 21;
		public const int CMD_AREA = 31;
		public const int CMD_CHIP = 32;
		public const int CMD_MENU = 40;

		public string name_;
		public int[][] moveScript_;		// { 命令, 値 } の並び
		public int exeCount_;			// 実行した行の数 (0 ならまだ一度も起きていない)

		public FixEvent()
		{
			name_ = string.Empty;
			moveScript_ = new int[0][];
			exeCount_ = 0;
		}

		/// <summary>
		/// event.txt の一行を読み込む (列はクラスの説明のとおり)
		/// </summary>
		public void DataLoad(string src)
		{
			int n = 0;
			string[] datas = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(datas[n++]);
			name_ = datas[n++];
			moveScript_ = new int[(datas.Length - n) / 2][];
			for (int i = 0; i < moveScript_.Length; i++)
			{
				moveScript_[i] = new int[2];
				moveScript_[i][0] = JInteger.ParseInt(datas[n++]);
				moveScript_[i][1] = JInteger.ParseInt(datas[n++]);
			}
			exeCount_ = 0;
		}

		/// <summary>
		/// イベントを実行する (全ての行)
		/// </summary>
		public void ExeEvent()
		{
			ExeEvent(false);
		}

		/// <summary>
		/// イベントを実行する
		/// oneLine が true なら次の一行だけを実行します (行の数だけ呼べば全体)。
		/// </summary>
		public void ExeEvent(bool oneLine)
		{
			if (moveScript_.Length == 0)
			{
				return;
			}
			int count = oneLine ? 1 : moveScript_.Length;
			for (int i = 0; i < count; i++)
			{
				int[] line = moveScript_[exeCount_ % moveScript_.Length];
				ExeLine(line[0], line[1]);
				exeCount_ = (exeCount_ + 1) % int.MaxValue;
			}
		}

		private void ExeLine(int cmd, int val)
		{
			switch (cmd)
			{
				case CMD_TALK:
					form.GameForm.MakeTalkForm2(val);
					break;
				case CMD_MONEY:
					apdat_.AddMoney(val);
					break;
				case CMD_MEDAL:
					form.GameForm.AddMedal(val);
					break;
				case CMD_ITEM:
					form.GameForm.AddHaveItem(val);
					break;
				case CMD_BLOCK:
					form.GameForm.AddHaveBlock(val);
					break;
				case CMD_INVEST:
					form.GameForm.SetInvestAvailable_(val);
					break;
				case CMD_RESEARCH:
					form.GameForm.SetResearchAvailable_(val);
					break;
				case CMD_CHALLENGE:
					form.GameForm.AddNewChallenge(val);
					break;
				case CMD_CONCOUR:
					form.GameForm.SetConcourOK(val);
					break;
				case CMD_ANIMAL:
					form.GameForm.SetSummonableAnimal(val);
					break;
				case CMD_AREA:
					form.GameForm.OpenAreaSet(val);
					break;
				case CMD_CHIP:
					form.GameForm.OpenChipSet(val);
					break;
				case CMD_MENU:
					form.GameForm.SetMenuEnableFlag(val, true);
					break;
				default:
					Log.Print("◆◆◆ FixEvent 未対応の命令 id : " + id_ + " cmd : " + cmd + " ◆◆◆");
					break;
			}
		}

		// セーブ (イベントの進み具合)
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteInt(os, exeCount_);
		}

		public void Deserialize(InputStream stream)
		{
			id_ = StreamUtil.ReadInt(stream);
			exeCount_ = StreamUtil.ReadInt(stream);
		}

		/// <summary>
		/// ロードした進み具合を event.txt から読んだイベントへ写す
		/// </summary>
		public void LoadAfterCopy(FixEvent dis)
		{
			dis.exeCount_ = exeCount_;
		}
	}
}
