using bririlin.unity.ui;
using bririlin.unity.util;
using java.lang;

namespace Assets.Scripts.data
{
	/// <summary>
	/// 投資 (invest.txt の一行)。
	///
	/// invest.txt の列 (タブ区切り)
	///	0 : tag_		タグ
	///	1 : id_			投資ID
	///	2 : name_		名前
	///	3 : cost_		必要なお金
	///	4 : time_		完了までの時間 (ゲーム内の時間数)
	///	5 : effKind_	完了時の効果の種類 (BBSData.rewardKind_ と同じ)
	///	6 : effVal_		完了時の効果の値
	///	7 : charaId_	持ってくるキャラクター
	///	8 : caption_	説明
	///
	/// 進み具合は GameForm.investAvailable_[id] に持ちます。
	///	0		: まだ出ていない
	///	1		: 投資できる (GameForm.SetInvestAvailable_)
	///	3 以上	: 投資中 (値 - 3 が経過した時間、time_ に届けば完了)
	/// </summary>
	public class Invest : global::data.BaseData
	{
		public const int PROGRESS_START = 3;

		public string tag_;
		public string name_;
		public int cost_;
		public int time_;
		public int effKind_;
		public int effVal_;
		public int charaId_;
		public string caption_;

		public static int INVEST_ALL = 0;

		/// <summary>
		/// 読み込み済みの投資データ (AppData.investData_) から作る
		/// </summary>
		public Invest(int id)
		{
			main.AppData.investData_[id].Copy(this);
		}

		/// <summary>
		/// invest.txt の一行から作る
		/// </summary>
		public Invest(int no, string src)
		{
			tag_ = string.Empty;
			name_ = string.Empty;
			caption_ = string.Empty;
			id_ = no;
			Load(src);
		}

		public void Load(string src)
		{
			int cnt = 0;
			string[] datas = StringUtil.Split(src, "\t");

			tag_ = datas[cnt++];
			id_ = JInteger.ParseInt(datas[cnt++]);
			name_ = datas[cnt++];
			cost_ = JInteger.ParseInt(datas[cnt++]);
			time_ = JInteger.ParseInt(datas[cnt++]);
			effKind_ = JInteger.ParseInt(datas[cnt++]);
			effVal_ = JInteger.ParseInt(datas[cnt++]);
			charaId_ = JInteger.ParseInt(datas[cnt++]);
			caption_ = datas[cnt++];
		}

		public void Copy(Invest dis)
		{
			dis.id_ = id_;
			dis.tag_ = tag_;
			dis.name_ = name_;
			dis.cost_ = cost_;
			dis.time_ = time_;
			dis.effKind_ = effKind_;
			dis.effVal_ = effVal_;
			dis.charaId_ = charaId_;
			dis.caption_ = caption_;
		}

		public static string GetCaption(int id)
		{
			return main.AppData.investData_[id].caption_;
		}

		/// <summary>
		/// 投資を始める (経過時間 0 から)
		/// </summary>
		public void Act()
		{
			form.GameForm.investAvailable_[id_] = PROGRESS_START;
		}

		/// <summary>
		/// 投資を始めた時の支払い
		/// お金を払い、今月の投資額に足して、選んだ投資の NEW を消します
		/// </summary>
		public void CheckActCondition(int investId, int money)
		{
			if (apdat_.SubMoney(money))
			{
				apdat_.AddThisMonthInvestCost(money);
			}
			form.GameForm.DeleteNewInvest(investId);
		}

		/// <summary>
		/// 投資中の進み具合のゲージ
		/// </summary>
		public void DrawProgress(Graphics g, int x, int y, int id)
		{
			int now = form.GameForm.investAvailable_[id] - PROGRESS_START;
			int max = main.AppData.investData_[id].time_;
			if (max <= 0)
			{
				max = 1;
			}
			if (now > max)
			{
				now = max;
			}
			int w = 40;
			g.SetColor(60, 60, 60);
			g.FillRect(x - w / 2, y + 6, w, 6);
			g.SetColor(32, 200, 32);
			g.FillRect(x - w / 2 + 1, y + 7, (w - 2) * now / max, 4);
			g.SetColor(22, 22, 22);
			g.DrawString(now * 100 / max + "%", x + w / 2 + 23, y + 5, 4);
		}
	}
}
