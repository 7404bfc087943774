using bririlin.unity.util;
using Xunit;

namespace Game.Tests
{
	// the title, save and load, time and settings, through the typed commands of the host
	[Collection("game")]
	public class TitleSaveTests
	{
		// the park's system menu (ｼｽﾃﾑ): row y chosen (tapped twice): セーブ 130, 設定変更 165, 遊び方 199, ｹﾞｰﾑ終了 233
		private static string SystemMenu(int y)
		{
			return GameRun.Run("tap 10 227", "wait 12", "tap 156 " + y, "wait 2", "tap 156 " + y, "wait 12", "screen");
		}

		// the game started again on the same save folder, at the title's save slot
		private static string RestartToSlot()
		{
			Program.Start();
			return GameRun.Run("wait 20", "tap 120 200", "wait 15", "screen");
		}

		[Fact]
		public void AnEmptyParkNameIsRefused()
		{
			GameRun.Boot();
			string s = GameRun.Run("tap 120 200", "wait 15", "text", "tap 120 170", "wait 2", "tap 120 170", "wait 20", "screen");
			Assert.Contains("TitleForm", s);
			Assert.DoesNotContain("GameForm", s);
			Assert.Contains("空きスロット", s);
		}

		[Fact]
		public void ASavedParkContinuesWithItsNameMoneyDateAndFacilities()
		{
			GameRun.NewPark("保存公園");
			// the map dragged first: the bench goes under a tap of this view
			GameRun.Run("drag 200 100 80 220", "wait 5");
			float camX = form.GameForm.camX_, camY = form.GameForm.camY_;
			string s = GameRun.Run("tap 10 60", "wait 12", "key select", "wait 12", "tap 20 142", "wait 3", "tap 30 180", "wait 2", "tap 30 180", "wait 5",
				"tap 60 40", "wait 5", "tap 120 250", "wait 5", "screen");
			Assert.Contains("ﾍﾞﾝﾁ × 0", s);
			GameRun.Run("key soft2", "wait 5", "key soft2", "wait 5");
			Assert.Contains("ゲームセーブ完了", SystemMenu(130));
			GameRun.Run("key select", "wait 5", "quit");
			s = RestartToSlot();
			Assert.Contains("126,158 保存公園", s);
			Assert.Contains("201,175 50,000Ｇ", s);
			// 続きから
			s = GameRun.Run("tap 120 170", "wait 2", "tap 120 170", "wait 12", "tap 100 185", "wait 2", "tap 100 185", "wait 20", "screen");
			Assert.Contains("GameForm", s);
			Assert.Contains("50,000Ｇ", s);
			Assert.Contains("58,6 4", s);
			Assert.Equal((camX, camY), (form.GameForm.camX_, form.GameForm.camY_));
			// the bench is still there: its place is taken and none is held
			s = GameRun.Run("tap 10 60", "wait 12", "tap 20 142", "wait 3", "tap 30 180", "wait 2", "tap 30 180", "wait 5",
				"tap 60 40", "wait 5", "tap 60 40", "wait 5", "screen");
			Assert.Contains("施設がある所には設置できません", s);
			Assert.Contains("ﾍﾞﾝﾁ × 0", s);
		}

		// a visitor riding at full speed when the park is saved (Human.Save writes its vehicle) rides on at that speed
		[Fact]
		public void ARiddenVehicleKeepsItsSpeedThroughASave()
		{
			GameRun.Boot();
			data.Vehicle ridden = new data.Vehicle(0);
			ridden.DoMaxSpeed();
			java.io.ByteArrayOutputStream os = new java.io.ByteArrayOutputStream();
			ridden.Serialize(os);
			data.Vehicle loaded = new data.Vehicle();
			loaded.Deserialize(new java.io.ByteArrayInputStream(os.ToByteArray()));
			Assert.Equal(4, loaded.GetSpeed());
		}

		[Fact]
		public void ADeletedSaveLeavesAnEmptySlot()
		{
			GameRun.NewPark("消す公園");
			SystemMenu(130);
			GameRun.Run("key select", "wait 5");
			RestartToSlot();
			// 削除する, はい
			string s = GameRun.Run("tap 120 170", "wait 2", "tap 120 170", "wait 12", "tap 100 233", "wait 2", "tap 100 233", "wait 12", "screen");
			Assert.Contains("今のセーブデータは", s);
			s = GameRun.Run("tap 74 145", "wait 2", "tap 74 145", "wait 5", "screen");
			Assert.Contains("126,166 空きスロット", s);
		}

		[Fact]
		public void TheAutoSaveAtTenResumesFromTheInterruptedData()
		{
			GameRun.NewPark("中断公園");
			GameRun.Run("wait 1500");
			string s = RestartToSlot();
			Assert.Contains("126,111 中断公園", s);
			s = GameRun.Run("tap 120 120", "wait 2", "tap 120 120", "wait 20", "screen");
			Assert.Contains("GameForm", s);
			Assert.Contains("79,3 10", s);
		}

		[Fact]
		public void TheManualPages()
		{
			GameRun.NewPark("遊び公園");
			Assert.Contains("遊び方 1/3", SystemMenu(199));
			Assert.Contains("遊び方 2/3", GameRun.Run("key right", "wait 3", "screen"));
			// 決定 turns one page too, and the manual stays open
			Assert.Contains("遊び方 3/3", GameRun.Run("key select", "wait 3", "screen"));
		}

		[Fact]
		public void TheLanguageFormChangesTheTitlesLanguage()
		{
			GameRun.Boot();
			try
			{
				string s = GameRun.Run("tap 200 10", "wait 15", "screen");
				Assert.Contains("English", s);
				s = GameRun.Run("tap 120 120", "wait 2", "tap 120 120", "wait 40", "tap 120 200", "wait 15", "screen");
				Assert.Contains("Save slot 1/2", s);
			}
			finally
			{
				Language.SetLanguageCode("ja-JP");
			}
		}

		[Fact]
		public void SettingsAreKeptAfterARestart()
		{
			GameRun.NewPark("設定公園");
			string s = SystemMenu(165);
			Assert.Contains("170,122 < 3 >", s);
			// BGM one down, 効果音 chosen and one up, back
			s = GameRun.Run("tap 100 127", "wait 2", "tap 30 127", "wait 2", "tap 100 149", "wait 2", "tap 190 149", "wait 2", "screen");
			Assert.Contains("170,122 < 2 >", s);
			Assert.Contains("170,144 < 4 >", s);
			GameRun.Run("key soft2", "wait 5", "quit");
			RestartToSlot();
			GameRun.Run("tap 120 120", "wait 2", "tap 120 120", "wait 20");
			s = SystemMenu(165);
			Assert.Contains("170,122 < 2 >", s);
			Assert.Contains("170,144 < 4 >", s);
		}

		[Fact]
		public void TheFastSpeedMovesTimeTwiceAsFast()
		{
			GameRun.NewPark("速い公園");
			SystemMenu(165);
			Assert.Contains("< 高速 >", GameRun.Run("tap 100 105", "wait 2", "tap 190 105", "wait 2", "screen"));
			// at the normal speed 750 frames from 7:00 reach 9:00; at the fast speed past 10:00
			string s = GameRun.Run("key soft2", "wait 750", "screen");
			Assert.Contains("79,3 1", s);
			Assert.DoesNotContain("95,3 ", s);
		}

		[Fact]
		public void MonthsPassWithTheirReportAndNoConcoursUnentered()
		{
			GameRun.NewPark("月の公園");
			string s = GameRun.Run("wait 4000", "screen");
			Assert.DoesNotContain("type 62", s);
			Assert.Contains("58,6 4", s);
			s = GameRun.Run("wait 2500", "screen");
			Assert.Contains("お客満足Ｐ", s);
			Assert.Contains("今月収入", s);
			Assert.Contains("79,102 4", s);
			Assert.Contains("58,6 5", s);
		}

		[Fact]
		public void EndingTheGameFromTheSystemMenu()
		{
			GameRun.NewPark("終わり公園");
			Assert.Contains("ゲームを終了します", SystemMenu(233));
			Assert.Contains("the game has ended", GameRun.Run("tap 74 164", "wait 2", "tap 74 164", "wait 5"));
		}
	}
}
