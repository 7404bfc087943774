/*
 * Provides month-end grading, chip discovery and lock flags, the count of usable roads, the gather
 * map, two bottom-panel helpers and band arrivals. A grade is the number of ascending thresholds a
 * value reaches, from 0 to 4. The total grade averages three grades and caps the result at 4.
 * CulcGatherMap marks the cells covered by each base chip plus its margin. MakeComeBand summons
 * each member through the live game form and flags only those actually added.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using game;
using Assets.Scripts.data;
using AppData = main.AppData;

namespace form
{
	// GameForm: 月のまとめの評価、施設の発見とロック、採取マップ、バンドの来園
	public partial class GameForm : MyFormBase
	{
		//----------------------------------------------------------------
		// 今月のお客データ

		public static int GetMonthSatisfy()
		{
			return monthSatisfy_;
		}

		public static int GetMonthHeal()
		{
			return monthHeal_;
		}

		public static int GetMonthIncome()
		{
			return monthIncome_;
		}

		public static int GetMonthVisitor()
		{
			return monthVisitor_;
		}

		//月のまとめの評価 (0 〜 4、高いほど良い)
		public static int GetCheckMonthlySatisfyGrade(int sat)
		{
			// Example: 2500 reaches 300 and 1000 but not 3000, so the grade is 2.
			return GetMonthlyGrade(sat, new int[] { 300, 1000, 3000, 8000 });
		}

		public static int GetCheckMonthlyHealGrade(int hel)
		{
			return GetMonthlyGrade(hel, new int[] { 300, 1000, 3000, 8000 });
		}

		public static int GetCheckMonthlyIncomeGrade(int inc)
		{
			// Reaching a border exactly counts, so an income of 50000 is grade 2.
			return GetMonthlyGrade(inc, new int[] { 10000, 50000, 150000, 400000 });
		}

		//三つの評価の合計から総合の評価
		public static int GetCheckMonthlyTotalGrade(int gradeSum)
		{
			// Integer division: grades 4, 4 and 3 sum to 11, which gives 3.
			int ret = gradeSum / 3;
			if (ret > 4)
			{
				ret = 4;
			}
			return ret;
		}

		/// <summary>
		/// Keeps the last border reached plus one. With ascending borders, this is the count of
		/// borders at or below val; any value below the first border gives 0.
		/// </summary>
		static int GetMonthlyGrade(int val, int[] border)
		{
			int ret = 0;
			for (int i = 0; i < border.Length; i++)
			{
				if (val >= border[i])
				{
					ret = i + 1;
				}
			}
			return ret;
		}

		//----------------------------------------------------------------
		// 施設の発見・ロック

		//見つけた施設にする (初めてなら建設一覧に NEW を出す)
		public static void SetDiscoverChip(int id)
		{
			// Out-of-range ids are ignored without any error.
			if (id < 0 || id >= discoverChipList_.Length) return;
			// Only the first discovery raises the NEW flag and bumps the category counter, and
			// only for types 0 to 3; repeated calls change nothing.
			if (!discoverChipList_[id])
			{
				chipNewFlag_[id] = true;
				int type = AppData.chipData_[id].type_;
				if (type >= 0 && type < 4)
				{
					buildCategoryNew_[type]++;
				}
			}
			discoverChipList_[id] = true;
		}

		public static bool GetLockChip(int id)
		{
			// Out-of-range ids read as unlocked.
			if (id < 0 || id >= lockChipList_.Length) return false;
			return lockChipList_[id];
		}

		public static void SetLockChip(int id, bool val)
		{
			lockChipList_[id] = val;
		}

		//使える道の数
		public static int GetAvailRoadAmount()
		{
			// Counts the entries in haveRoad_ that are true.
			int ret = 0;
			for (int i = 0; i < haveRoad_.Length; i++)
			{
				if (haveRoad_[i]) ret++;
			}
			return ret;
		}

		//----------------------------------------------------------------
		// 採取マップ: 拠点の採集範囲 (施設の大きさ + aroundEffMass_ マス) の中で採取できる

		public static void CulcGatherMap()
		{
			// Runs before marking. The loop below only sets cells to true and never clears them.
			InitGatherMap();
			for (int i = 0; i < allChips_.Size(); i++)
			{
				Chip c = allChips_.ElementAt(i);
				if (!c.baseFlag_) continue;
				// Example: a chip at x 10, y 20, size 2×3, margin 1 gives left 9, right 12, top 17
				// and bottom 21. Here y_ is the footprint's bottom row.
				int mass = c.aroundEffMass_;
				int left = (int)c.x_ - mass;
				int right = (int)c.x_ + c.GetSizeW() - 1 + mass;
				int top = (int)c.y_ - c.GetSizeH() + 1 - mass;
				int bottom = (int)c.y_ + mass;
				for (int x = left; x <= right; x++)
				{
					for (int y = top; y <= bottom; y++)
					{
						// Cells beyond the map edge are skipped, so chips near the border mark a
						// clipped rectangle.
						if (!CheckInnerMap(x, y)) continue;
						gatherMap_[x][y] = true;
					}
				}
			}
		}

		//----------------------------------------------------------------
		// 下の情報欄

		//お客の情報 (DrawBottomHumanInfo) を下に出している間は、ポップアップをその分上げる
		public static int GetBottomHumanInfoOffY()
		{
			// Raises popups by 20 only while a touched human's info is shown, with no menu open
			// and nothing selected.
			if (touchHuman_ == null || menuMode_ != 0 || select_ >= 0)
			{
				return 0;
			}
			return -20;
		}

		//投資中の物の進み具合 (画面の右上に、投資中の物だけ並べる)
		public static void DrawInvestProgressGauge(Graphics g)
		{
			// Starts at y 4 and moves down 14 per drawn gauge. Skipped entries take no space, so
			// the shown gauges sit with no gaps.
			int y = 4;
			for (int i = 0; i < investAvailable_.Length; i++)
			{
				if (investAvailable_[i] < Invest.PROGRESS_START) continue;
				AppData.investData_[i].DrawProgress(g, 200, y, i);
				y += 14;
			}
		}

		//----------------------------------------------------------------
		// バンド

		//バンドの皆が来る (playChallenge でなければチャレンジには加わらない)
		public static void MakeComeBand(int bandKind, bool playChallenge)
		{
			GameForm gf = AppData.GetInstance().frmGame_;
			Band band = AppData.bandData_[bandKind];
			for (int i = 0; i < band.bandArray_.Length; i++)
			{
				int chara = band.bandArray_[i];
				// Negative entries are empty band slots.
				if (chara < 0) continue;
				int before = allHumans_.Size();
				gf.SummonChara(chara, -1, -1, true, true);
				// The size comparison detects whether SummonChara added anyone. The new member is
				// taken as the last element of the list.
				if (allHumans_.Size() > before)
				{
					Human h = allHumans_.LastElement();
					// Members who do not play the challenge are marked as already acted on.
					h.challengeActioned_ = !playChallenge;
				}
			}
		}
	}
}
