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
				Assert.Contains(" 620\n", screen);
			}
			finally
			{
				Config.DEBUG = debug;
			}
		}
	}
}
