using System.Text.RegularExpressions;
using form;
using Xunit;

namespace Game.Tests
{
	// the park's first challenge and what it opens: research, investment and the concours
	[Collection("game")]
	public class BoardTests
	{
		// the top form of a screen
		private static string Top(string screen)
		{
			// The forms are listed before the "== soft keys" part, with the top one last. Its line
			// is what follows the last line break once trailing blanks are cut.
			string forms = screen.Substring(0, screen.LastIndexOf("== soft keys"));
			return forms.Substring(forms.TrimEnd().LastIndexOf('\n') + 1).Trim();
		}

		// the money shown last on the screens
		private static int Money(string screens)
		{
			// The money label is drawn at 234,8. With several screens joined, the last match is
			// the newest, and "45,000" reads as 45000. Screens with no label throw.
			MatchCollection m = Regex.Matches(screens, @"234,8 ([0-9,]+)Ｇ");
			return int.Parse(m[m.Count - 1].Groups[1].Value.Replace(",", ""));
		}

		// answers the talks (select) until the top form is until; returns the screens seen
		private static string Answer(string until)
		{
			string seen = string.Empty;
			// At most eight answers. When until never comes, the screens are still returned, and
			// the caller's asserts report it.
			for (int i = 0; i < 8; i++)
			{
				string screen = GameRun.Run("screen");
				seen += screen;
				if (Top(screen).Contains(until))
				{
					break;
				}
				GameRun.Run("key select", "wait 12");
			}
			return seen;
		}

		// lets time pass, answering the talks (select) that come, until the top form is until; returns the screens seen
		private static string WaitFor(string until, int step = 1000)
		{
			string seen = string.Empty;
			for (int i = 0; i < 200; i++)
			{
				string screen = GameRun.Run("screen");
				seen += screen;
				if (Top(screen).Contains(until))
				{
					break;
				}
				// On the park (GameForm id 2), time passes by a wait of step; any other top form
				// is a talk and is answered with select. There are two hundred rounds at most.
				GameRun.Run(Top(screen) == "GameForm id 2" ? "wait " + step : "key select", "wait 12");
			}
			return seen;
		}

		// a new park; the first challenge (held by itself in its seventh month) is taken, and fails for want of fish
		private static string FirstChallenge()
		{
			GameRun.NewPark("掲示公園");
			Assert.Contains("釣り大会", WaitFor("type 51"));
			// Once its talk, type 51, is on top, the challenge is taken with a tap at 120 150 and
			// then select.
			GameRun.Run("tap 120 150", "wait 12", "key select", "wait 12");
			return WaitFor("type 52") + Answer("GameForm");
		}

		// opens the 開発 menu and chooses its row (0 研究, 1 投資), then its first entry
		private static string Develop(int row)
		{
			// Rows are 34 apart from y 106, so row 0 is at 106 and row 1 at 140. Each row and
			// entry is tapped twice.
			return GameRun.Run("tap 5 100", "wait 12", "tap 150 " + (106 + 34 * row), "wait 5", "tap 150 " + (106 + 34 * row), "wait 12",
				"tap 100 110", "wait 2", "tap 100 110", "wait 12", "screen");
		}

		[Fact]
		public void TheFirstChallengeIsTakenAndMissed()
		{
			string screens = FirstChallenge();
			Assert.Contains("type 52", screens);
			Assert.Contains("釣り大会終了", screens);
			Assert.Contains("ﾁｬﾚﾝｼﾞ失敗", screens);
		}

		[Fact]
		public void ResearchIsClosedBeforeTheFirstChallenge()
		{
			GameRun.NewPark("掲示公園");
			string screen = Develop(0);
			Assert.Contains("type 73", screen);
			Assert.DoesNotContain("新しい遊具", screen);
		}

		[Fact]
		public void AResearchPaidInMedalsMakesANewFacility()
		{
			FirstChallenge();
			// No chip of index 4 is held before the research, and the research gives exactly one.
			Assert.Equal(0, GameForm.haveChipAll_[4]);
			Assert.Contains("新しい遊具\n", Develop(0));
			string screen = GameRun.Run("tap 74 165", "wait 12", "key select", "wait 12", "screen");
			Assert.Contains("ﾌﾞﾗﾝｺ", screen);
			Assert.Contains("が建築可能になりました", screen);
			Assert.Equal(1, GameForm.haveChipAll_[4]);
		}

		[Fact]
		public void AnInvestmentIsPaidProgressesAndPaysBack()
		{
			int before = Money(FirstChallenge());
			Assert.Contains("道を広げる", Develop(1));
			// The first investment costs 1,000 G.
			Assert.Equal(before - 1000, Money(GameRun.Run("tap 74 165", "wait 12", "key select", "wait 12", "screen")));
			// chosen again, 戻る on its はい/いいえ window backs out: nothing paid again
			Assert.Contains("はい", Develop(1));
			Assert.Equal(before - 1000, Money(GameRun.Run("key soft2", "wait 12", "screen")));
			// After a long wait, the 開発 menu shows the investment's progress as a percentage.
			Assert.Contains("%", GameRun.Run("wait 1500", "tap 5 100", "wait 12", "screen"));
			GameRun.Run("key soft2", "wait 5", "key soft2", "wait 5");
			int last = Money(GameRun.Run("screen")), jump = 0;
			// Money is read after each pass of time. A rise of 2,500 G or more between two reads
			// is taken as the pay back. There are sixty rounds at most.
			for (int i = 0; i < 60 && jump < 2500; i++)
			{
				int now = Money(WaitFor("GameForm") + GameRun.Run("wait 500", "screen"));
				jump = now - last;
				last = now;
			}
			Assert.True(jump >= 2500);
		}

		[Fact]
		public void AnEnteredConcoursIsHeldAt14AndRanked()
		{
			int before = Money(FirstChallenge());
			string screen = GameRun.Run("tap 5 140", "wait 12", "tap 150 140", "wait 5", "tap 150 140", "wait 12");
			screen = Answer("type 63") + GameRun.Run("tap 120 150", "wait 12", "tap 74 165", "wait 12", "screen");
			Assert.Contains("では応募しておきますね", screen);
			screen = Answer("GameForm");
			Assert.Contains("コンクールに応募しました", screen);
			// Entering costs 100 G.
			Assert.Equal(before - 100, Money(screen));
			// the entries come one by one, the rivals (rival.txt) first
			screen = WaitFor("type 62", 50);
			// Ten short waits give the entries time to come in one by one.
			for (int i = 0; i < 10; i++)
			{
				screen += GameRun.Run("wait 10", "screen");
			}
			Assert.Matches("ｴﾝﾄﾘｰNO.1  (ﾗｲﾊﾞﾙ園|隣の公園)", screen);
			Assert.Contains("総合", GameRun.Run("wait 1000", "screen"));
			Assert.Matches("優勝しました|参加賞", GameRun.Run("key select", "wait 12", "screen"));
		}
	

		// the 開発 menu's third row, 掲示板 (tapped twice)
		private static string Board()
		{
			return GameRun.Run("tap 5 100", "wait 12", "tap 150 175", "wait 5", "tap 150 175", "wait 12", "screen");
		}

		[Fact]
		public void TheBoardOpensWithTheFirstChallengeAndListsItsResearch()
		{
			GameRun.NewPark("掲示公園");
			Assert.Contains("工事中", Board());
			FirstChallenge();
			Assert.Contains("type 28", Board());
			Assert.Contains("新しい遊具", GameRun.Run("tap 119 70", "wait 3", "screen"));
		}

		[Fact]
		public void AQuestIsHandedInOnlyWithItsItemsAtHand()
		{
			GameRun.NewPark("掲示公園");
			// This opens the board's menu entry and adds the 砂集め entry straight away, without the
			// first challenge.
			GameForm.SetMenuEnableFlag(3, true);
			GameForm.AddNewBbsData(0, 0, false);
			Assert.Contains("砂集め", Board());
			Assert.Contains("砂を集めて", GameRun.Run("tap 100 110", "wait 2", "tap 100 110", "wait 12", "screen"));
			// Three of item 0 are at hand; handing in takes all three and pays 500 G.
			GameForm.haveItemAll_[0] = 3;
			int before = Money(GameRun.Run("key select", "wait 12", "screen"));
			Assert.Contains("を渡しますか？", GameRun.Run("key select", "wait 12", "screen"));
			string screen = GameRun.Run("key select", "wait 12", "screen");
			Assert.Contains("をもらった!!", screen);
			Assert.Equal(before + 500, Money(screen));
			Assert.Equal(0, GameForm.haveItemAll_[0]);
		}

		[Fact]
		public void AQuestKeepsItsTextThroughASaveAndContinue()
		{
			GameRun.NewPark("掲示公園");
			GameForm.SetMenuEnableFlag(3, true);
			GameForm.AddNewBbsData(0, 0, false);
			// ｼｽﾃﾑ > セーブ; the game started again, its slot continued
			GameRun.Run("tap 10 227", "wait 12", "tap 156 130", "wait 2", "tap 156 130", "wait 12", "key select", "wait 5", "quit");
			Program.Start();
			GameRun.Run("wait 20", "tap 120 200", "wait 15", "tap 120 170", "wait 2", "tap 120 170", "wait 12", "tap 100 185", "wait 2", "tap 100 185", "wait 20");
			Assert.Contains("砂集め", Board());
			Assert.Contains("砂を集めて", GameRun.Run("tap 100 110", "wait 2", "tap 100 110", "wait 12", "screen"));
		}

		[Fact]
		public void ALockedFacilityIsUnlockedForItsPrice()
		{
			GameRun.NewPark("掲示公園");
			// ﾄｲﾚ is locked in chip.txt behind 5,000 G
			string screen = GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 20 142", "wait 3", "tap 90 180", "wait 2", "tap 90 180", "wait 12", "screen");
			Assert.Contains("お金 5,000Ｇ", screen);
			screen = GameRun.Run("key select", "wait 12", "key select", "wait 12", "screen");
			// 50,000 G of a new park less the 5,000 G price.
			Assert.Equal(45000, Money(screen));
			Assert.False(GameForm.GetLockChip(8));
		}

		[Fact]
		public void AFoundLockedAreaIsUnlockedFromTheAreaTab()
		{
			GameRun.NewPark("掲示公園");
			// Area set 1 is marked as found, but its area 5 stays locked until paid for.
			GameForm.OpenAreaSet(1);
			GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 168 142", "wait 12");
			string screen = Answer("GameForm");
			Assert.True(GameForm.GetLockArea(5));
			Assert.Contains("お金 60,000Ｇ", GameRun.Run("tap 210 180", "wait 2", "tap 210 180", "wait 12", "screen"));
			Assert.Contains("エリアのロックを解除しますか？", GameRun.Run("key select", "wait 12", "screen"));
			// 釣り堀 costs 60,000 G: refused with the 50,000 G of a new park
			screen = GameRun.Run("key select", "wait 12", "screen");
			Assert.Contains("お金が足りません", screen);
			Assert.Equal(50000, Money(screen));
			Assert.True(GameForm.GetLockArea(5));
			main.AppData.GetInstance().AddMoney(20000); // what visitors pay
			screen = GameRun.Run("key select", "wait 12", "key select", "wait 12", "key select", "wait 12", "screen");
			// 50,000 + 20,000 - 60,000 leaves 10,000 G after the unlock.
			Assert.Equal(10000, Money(screen));
			Assert.False(GameForm.GetLockArea(5));
		}
	}
}
