using Xunit;

namespace Game.Tests
{
	// building on the park, through the typed commands of the host
	[Collection("game")]
	public class BuildVisitorTests
	{
		// the build menu (建築), the first facility tab, the bench chosen (tapped twice)
		private static string ChooseBench()
		{
			GameRun.NewPark("建設公園");
			// The facility tab is at 20 142 and the bench at 30 180; the screen returned shows the
			// placing prompt.
			return GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 20 142", "wait 3", "tap 30 180", "wait 2", "tap 30 180", "wait 5", "screen");
		}

		// a 広場 with a bench and a food stall (屋台) in it, then back to the park
		private static void BuildPark()
		{
			GameRun.NewPark("来客公園");
			GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 168 142", "wait 14", "tap 120 140", "wait 14", "tap 168 142", "wait 5",
				"tap 90 241", "wait 2", "tap 90 241", "wait 5", "tap 30 40", "wait 5", "tap 120 250", "wait 5",
				"key soft2", "wait 12", "tap 120 140", "wait 12", "tap 20 142", "wait 5",
				"tap 30 180", "wait 2", "tap 30 180", "wait 5", "tap 120 250", "wait 20",
				"tap 30 241", "wait 2", "tap 30 241", "wait 12", "key select", "wait 12", "tap 58 26", "wait 5", "tap 120 250", "wait 5",
				"key soft2", "wait 5", "key soft2", "wait 5");
		}

		// a 広場 with a bench in it; the build menu stays open
		private static void BenchInSquare()
		{
			GameRun.NewPark("移設公園");
			GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 168 142", "wait 14", "tap 120 140", "wait 14", "tap 168 142", "wait 5",
				"tap 90 241", "wait 2", "tap 90 241", "wait 5", "tap 30 40", "wait 5", "tap 120 250", "wait 5",
				"key soft2", "wait 12", "tap 120 140", "wait 12", "tap 20 142", "wait 5",
				"tap 30 180", "wait 2", "tap 30 180", "wait 5", "tap 120 250", "wait 20");
		}

		// the 道・ｴﾘｱ tab, then its tool chosen (tapped twice): 撤去 (30 241) or 配置換え (90 178)
		private static string AreaTool(string place)
		{
			return GameRun.Run("tap 168 142", "wait 5", "tap " + place, "wait 2", "tap " + place, "wait 5", "screen");
		}

		// the 情報 menu, its row at y chosen (tapped twice): お客一覧 130, 施設一覧 165
		private static string InfoList(int y)
		{
			return GameRun.Run("tap 10 185", "wait 12", "tap 150 " + y, "wait 2", "tap 150 " + y, "wait 12", "screen");
		}

		// time passes; the talks that open on the way are read and closed
		private static string PassTime(int n)
		{
			string s = string.Empty;
			for (int i = 0; i < n; i++)
			{
				s = GameRun.Run("wait 1000", "screen");
				// Each talk (SubForm id 8 type 0) is closed with select before the next wait; only
				// the last screen is returned.
				while (s.Contains("SubForm id 8 type 0\n"))
				{
					s = GameRun.Run("key select", "wait 12", "screen");
				}
			}
			return s;
		}

		private static int Money(string screen)
		{
			// Only the first label is read. With no money shown, Groups[1] is empty and int.Parse
			// throws.
			System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(screen, @"234,8 ([0-9,]+)Ｇ");
			return int.Parse(m.Groups[1].Value.Replace(",", ""));
		}

		[Fact]
		public void VisitorsComeUseTheFacilitiesAndPay()
		{
			BuildPark();
			int money = Money(PassTime(10));
			// A new park has 50,000 G, so more than that means visitors paid.
			Assert.True(money > 50000, "money " + money);
			// the facility list (情報 → 施設一覧): the stall earned its fees
			string s = InfoList(165);
			Assert.Contains("28,102 屋台", s);
			// The stall's earnings, at x 212 on its row, must not read 0 G.
			Assert.DoesNotContain("212,102 0Ｇ", s);
			GameRun.Run("key soft2", "wait 12");
		}

		[Fact]
		public void TheCustomerListOpensAVisitorsData()
		{
			BuildPark();
			PassTime(3);
			string s = InfoList(130);
			Assert.Contains("お客一覧 全員", s);
			Assert.DoesNotContain("誰もいません", s);
			Assert.Contains("212,82 Lv1", s);
			// Tapping the first row opens that visitor's data.
			s = GameRun.Run("tap 100 85", "wait 12", "screen");
			Assert.Contains("お客情報", s);
			GameRun.Run("key soft2", "wait 12", "key soft2", "wait 12");
		}

		[Fact]
		public void VisitorsLevelsOpenMenus()
		{
			BuildPark();
			// Closed entries of the 行動 menu show as ???? at x 156. Fewer of them after thirty
			// passes means visitor levels opened some.
			int closed = System.Text.RegularExpressions.Regex.Matches(GameRun.Run("tap 10 145", "wait 12", "screen"), @"156,\d+ \?\?\?\?").Count;
			GameRun.Run("key soft2", "wait 12");
			PassTime(30);
			string s = GameRun.Run("tap 10 145", "wait 12", "screen");
			Assert.True(System.Text.RegularExpressions.Regex.Matches(s, @"156,\d+ \?\?\?\?").Count < closed, s);
			GameRun.Run("key soft2", "wait 12");
		}

		[Fact]
		public void WithoutAFacilityNoVisitorStays()
		{
			GameRun.NewPark("空き公園");
			PassTime(3);
			string s = InfoList(130);
			Assert.Contains("誰もいません", s);
			GameRun.Run("key soft2", "wait 12", "key soft2", "wait 12");
		}

		[Fact]
		public void AStatusGapRaisesAStatusByItsTier()
		{
			GameRun.NewPark("来客公園");
			game.Human h = new game.Human();
			// A gap of 50 gives 3, and 30 gives 2 but 29 only 1, so 30 is a tier edge. Negative
			// gaps mirror this at -30 and -50.
			Assert.Equal(3, h.AdjustStatus(50));
			Assert.Equal(2, h.AdjustStatus(30));
			Assert.Equal(1, h.AdjustStatus(29));
			Assert.Equal(-2, h.AdjustStatus(-30));
			Assert.Equal(-3, h.AdjustStatus(-50));
		}

		[Fact]
		public void EachCellReservedForAPathUpdateKeepsItsPlace()
		{
			GameRun.NewPark("来客公園");
			form.GameForm.SetDijkstraReservMap(3, 40);
			form.GameForm.SetDijkstraReservMap(5, 50);
			int n = form.GameForm.dijkstraReservMap_.Size();
			// Each call appends a cell. The earlier of the two sits second from the end, unmoved
			// by the later one.
			Assert.Equal(new[] { 3, 40 }, form.GameForm.dijkstraReservMap_.ElementAt(n - 2));
		}

		[Fact]
		public void BuildMenuListsTheFacilitiesOfTheChosenTab()
		{
			GameRun.NewPark("建設公園");
			// a new park's first 建築, nothing chosen yet: talk 1 tells what to do
			Assert.Contains("建てる物を下から選びましょう", GameRun.Run("tap 10 60", "wait 12", "screen"));
			string s = GameRun.Run("key select", "wait 12", "tap 20 142", "wait 3", "screen");
			Assert.Contains("施設1", s);
			Assert.Contains("30,178 ﾍﾞﾝﾁ", s);
			Assert.Contains("value 1310720", s);
			Assert.DoesNotContain("ありません", s);
		}

		[Fact]
		public void PlacingAFacilityUsesOneHeldFacility()
		{
			Assert.Contains("どこに施設を設置しますか？", ChooseBench());
			// Tapping 30 40 only puts the bench down to be confirmed; 決定 at 120 250 is what uses
			// one.
			string s = GameRun.Run("tap 30 40", "wait 5", "screen");
			Assert.Contains("ﾍﾞﾝﾁ × 1", s);
			s = GameRun.Run("tap 120 250", "wait 5", "screen");
			Assert.Contains("ﾍﾞﾝﾁ × 0", s);
			// the place is taken now
			Assert.Contains("施設がある所には設置できません", s);
		}

		[Fact]
		public void AFacilityOutsideTheGroundsIsRefused()
		{
			ChooseBench();
			// 120 100 lies outside the grounds, and the refused bench is still held.
			string s = GameRun.Run("tap 120 100", "wait 5", "tap 120 250", "wait 5", "screen");
			Assert.Contains("敷地外には設置できません", s);
			Assert.Contains("ﾍﾞﾝﾁ × 1", s);
		}

		[Fact]
		public void AFacilityIsMoved()
		{
			BenchInSquare();
			Assert.Contains("配置換えする施設を選んでください。", AreaTool("90 178"));
			// the bench picked up, put down one place further, the 決定 button tapped
			string s = GameRun.Run("tap 30 40", "wait 5", "tap 80 40", "wait 5", "screen");
			Assert.Contains("ﾍﾞﾝﾁ × 0", s);
			Assert.Contains("value 1835009", s);
			// 決定 ends the move.
			GameRun.Run("tap 120 250", "wait 5");
			// where the bench was, 配置換え now picks the square itself
			AreaTool("90 178");
			s = GameRun.Run("tap 30 40", "wait 5", "screen");
			Assert.Contains("2,221 広場", s);
			Assert.DoesNotContain("ﾍﾞﾝﾁ", s);
		}

		[Fact]
		public void ASquareIsMovedWithItsFacility()
		{
			BenchInSquare();
			AreaTool("90 178");
			// an empty tile of the square picks up the square itself; it is put down elsewhere with its bench
			Assert.Contains("ここに設置しますか？", GameRun.Run("tap 10 20", "wait 5", "screen"));
			GameRun.Run("tap 60 80", "wait 5", "tap 120 250", "wait 5", "key soft2", "wait 5", "key soft2", "wait 12");
			string s = InfoList(165);
			Assert.Contains("ﾍﾞﾝﾁ", s);
			Assert.Contains("×1", s);
		}

		[Fact]
		public void RemovingASquareRemovesItsFacilities()
		{
			BenchInSquare();
			Assert.Contains("撤去するエリアを選んでください。", AreaTool("30 241"));
			// Tapping 120 70 picks the square and 決定 removes it; then two 戻る lead back to the
			// park.
			GameRun.Run("tap 120 70", "wait 5", "tap 120 250", "wait 5", "key soft2", "wait 5", "key soft2", "wait 12");
			// the facility list (情報 → 施設一覧)
			string s = InfoList(165);
			// The facility list is empty because the bench went with its square.
			Assert.Contains("120,128 ありません", s);
			GameRun.Run("key soft2", "wait 12");
		}

		[Fact]
		public void ASquareRemovedAfterACancelledPickGivesBackItsFacility()
		{
			BenchInSquare();
			AreaTool("90 178");
			// the bench picked up for 配置換え, then 戻る
			Assert.Contains("ﾍﾞﾝﾁ × 0", GameRun.Run("tap 30 40", "wait 5", "screen"));
			GameRun.Run("key soft2", "wait 5");
			AreaTool("30 241");
			// The bench held by the cancelled pick comes back with the square, so the build list
			// shows one again.
			GameRun.Run("tap 120 70", "wait 5", "tap 120 250", "wait 5", "key soft2", "wait 5");
			Assert.Contains("ﾍﾞﾝﾁ × 1", GameRun.Run("tap 20 142", "wait 5", "tap 30 180", "wait 2", "tap 30 180", "wait 5", "screen"));
		}

		[Fact]
		public void ARowTappedAfterATapOnTheMapIsChosen()
		{
			ChooseBench();
			// the bench put down at x 30: the list's drag once began there, and a row tapped at x 150 slid the list;
			// the list comes back when the placing view next draws its chip (every other ten frames)
			GameRun.Run("tap 30 40", "wait 5", "tap 120 250", "wait 12", "tap 168 142", "wait 14", "tap 120 140", "wait 14");
			Assert.Contains("ここに設置しますか？", AreaTool("150 178"));
		}

		[Fact]
		public void EachDragAlongTheBuildListScrollsIt()
		{
			GameRun.NewPark("一覧公園");
			GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 168 142", "wait 14", "tap 120 140", "wait 14", "tap 168 142", "wait 5");
			// Dragging left by 100 scrolls 道1 out of view; dragging back brings it in.
			Assert.DoesNotContain("30,178 道1", GameRun.Run("drag 200 200 100 200", "wait 5", "screen"));
			Assert.Contains("30,178 道1", GameRun.Run("drag 100 200 200 200", "wait 5", "screen"));
		}

		[Fact]
		public void DraggingTheChosenFacilityMovesItInsteadOfTheMap()
		{
			ChooseBench();
			// paint mode: the drag starts on the facility being placed, so it carries it off the grounds
			string s = GameRun.Run("tap 30 40", "wait 5", "drag 30 40 100 60", "wait 5", "tap 120 250", "wait 5", "screen");
			Assert.Contains("敷地外には設置できません", s);
			Assert.Contains("ﾍﾞﾝﾁ × 1", s);
		}

		[Fact]
		public void AFacilityWithNoneLeftIsNotPlaced()
		{
			ChooseBench();
			// The second put-down at 80 40 comes after the last bench is used, so it places
			// nothing.
			string s = GameRun.Run("tap 30 40", "wait 5", "tap 120 250", "wait 5", "tap 80 40", "wait 5", "screen");
			Assert.Contains("ﾍﾞﾝﾁ × 0", s);
			Assert.DoesNotContain("value 1835009", s);
			GameRun.Run("tap 120 250", "wait 5", "key soft2", "wait 5", "key soft2", "wait 12");
			s = InfoList(165);
			// Only the one bench placed is listed.
			Assert.Contains("150,82 ×1", s);
			GameRun.Run("key soft2", "wait 12");
		}

		[Fact]
		public void AHeldFacilityGoesIntoTheImproveMachine()
		{
			BuildPark();
			string s = PassTime(30);
			// at night the menu hides, and a window may be open: wait for the menu
			for (int i = 0; i < 40 && !s.Contains("value 1703938"); i++)
			{
				s = GameRun.Run(s.Contains("SubForm id 8") ? "key select" : "wait 300", "wait 12", "screen");
			}
			// 行動 → 改良 (its row, then select)
			s = GameRun.Run("tap 10 145", "wait 12", "tap 156 167", "wait 3", "key select", "wait 12", "screen");
			Assert.Contains("SubForm id 8 type 23", s);
			Assert.Contains("強化する物を", s);
			// the toilet (held, not placed) tapped twice drops into it; the items tab comes next
			s = GameRun.Run("tap 90 210", "wait 2", "tap 90 210", "wait 30", "screen");
			Assert.DoesNotContain("強化する物を", s);
			Assert.DoesNotContain("ﾄｲﾚ", s);
			// back on the park, the money shows again
			Assert.Matches("234,8 [0-9,]+Ｇ", GameRun.Run("key soft2", "wait 12", "screen"));
		}

		private static int Roads()
		{
			int n = 0;
			// The map is 60 by 60: i % 60 is x and i / 60 is y. A value of 0 or more is a road
			// tile.
			for (int i = 0; i < 3600; i++)
			{
				n += form.GameForm.GetRoadMap(i % 60, i / 60) >= 0 ? 1 : 0;
			}
			return n;
		}

		// 道1: a road is started by a tap, dragged along and put down with 決定 for its dig points (refused
		// without them); 戻る leaves the road mode for the build list, and time moves again
		[Fact]
		public void ARoadIsPutDownForItsDigPointsAndTheRoadModeIsLeft()
		{
			GameRun.NewPark("道路公園");
			string[] road = { "tap 60 100", "wait 5", "drag 60 100 140 100", "wait 5", "tap 120 250", "wait 5" };
			int roads = Roads();
			GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 168 142", "wait 14", "tap 120 140", "wait 14");
			AreaTool("30 178");
			GameRun.Run(road);
			// With no dig points the road is refused and no tile is laid.
			Assert.Equal(roads, Roads());
			form.GameForm.digPoint_ = 10; // as a composed 掘るﾎﾟｲﾝﾄ gives them
			// the refused road left with 戻る is forgotten: 決定 before a road is drawn takes nothing
			GameRun.Run("key soft2", "wait 12");
			AreaTool("30 178");
			GameRun.Run("tap 120 250", "wait 5");
			Assert.Equal(10, form.GameForm.digPoint_);
			Assert.Equal(roads, Roads());
			GameRun.Run(road);
			// a tile of road a dig point
			int laid = Roads() - roads;
			Assert.True(laid > 1, "laid " + laid);
			// Each tile laid costs one dig point, so ten less the tiles remain.
			Assert.Equal(10 - laid, form.GameForm.digPoint_);
			// The time is read before 戻る, so a later time shows the clock runs once road mode is
			// left.
			int time = main.AppData.GetInstance().GetTime();
			Assert.Contains("30,178 道1", GameRun.Run("key soft2", "wait 200", "screen"));
			Assert.True(main.AppData.GetInstance().GetTime() > time);
		}
	}
}
