using bririlin.common.cfg;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class DebugFormTests
	{
		[Fact]
		public void PoundOpensTheDebugFormInAParkOnlyWithTheDebugSetting()
		{
			// Config.DEBUG is a static shared with every other test, so finally puts it back.
			bool debug = Config.DEBUG;
			try
			{
				Config.DEBUG = false;
				GameRun.NewPark("テスト公園");
				Assert.DoesNotContain("DebugForm", GameRun.Run("key pound", "wait 5", "screen"));

				Config.DEBUG = true;
				string screen = GameRun.Run("key pound", "wait 5", "screen");
				Assert.Contains("DebugForm", screen);
				Assert.Contains("コンクール選択", screen);
				// 年末コンテスト開催 (row 14) opens the ranking scoring
				form.GameForm.monthIncome_ = 620;
				screen = GameRun.Run("tap 60 213", "tap 100 260", "wait 15", "screen");
				Assert.Contains("ランキングポイント計算", screen);
				// its second page: お客収入合計 is the income (no visitor came)
				screen = GameRun.Run("wait 120", "key select", "wait 130", "screen");
				Assert.Contains("お客収入合計", screen);
				// With no visitors, the income alone makes up the total shown as " 620".
				Assert.Contains(" 620\n", screen);
			}
			finally
			{
				Config.DEBUG = debug;
			}
		}

		[Fact]
		public void TheFifthYearEndRankingWonShowsItsTalkThenItsReward()
		{
			bool debug = Config.DEBUG;
			try
			{
				Config.DEBUG = true;
				GameRun.NewPark("テスト公園");
				// a park that won four year-end rankings, with an income over the fifth's 3000 points
				form.GameForm.contestClearCount_ = 4;
				form.GameForm.monthIncome_ = 800000;
				// 年末コンテスト開催: the scoring's two pages, then the ranking under its talk
				GameRun.Run("key pound", "wait 5", "tap 60 213", "tap 100 260", "wait 135", "key select", "wait 130", "key select");
				string screen = GameRun.Run("wait 12", "key select", "wait 12", "key select", "wait 80", "screen");
				Assert.Contains("ﾐﾗｲ公園ランキング", screen);
				screen = GameRun.Run("key select", "wait 12", "screen");
				Assert.DoesNotContain("エラーが発生しました", screen);
				Assert.Contains("すべてのﾗﾝｷﾝｸﾞで1位", screen);
				// the talk closed, the reward: a facility
				screen = GameRun.Run("key select", "wait 12", "key select", "wait 12", "screen");
				Assert.Contains("が使用可能になりました", screen);
				// One more win: the count goes from 4 to 5.
				Assert.Equal(5, form.GameForm.contestClearCount_);
				Assert.DoesNotContain("エラーが発生しました", GameRun.Run("wait 60", "key select", "wait 100", "screen"));
			}
			finally
			{
				form.GameForm.contestClearCount_ = 0;
				Config.DEBUG = debug;
			}
		}
	}
}
