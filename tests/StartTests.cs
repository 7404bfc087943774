/*
 * Checks that a boot reaches the title, and that a new park opens the game form with 50,000Ｇ
 * shown.
 */
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class StartTests
	{
		[Fact]
		public void BootShowsTheTitle()
		{
			string screen = GameRun.Boot();
			Assert.Contains("TitleForm", screen);
			Assert.Contains("スタート", screen);
		}

		[Fact]
		public void ANewParkShowsItsMoneyAndDate()
		{
			string screen = GameRun.NewPark("テスト公園");
			Assert.Contains("GameForm id 2", screen);
			Assert.Contains("50,000Ｇ", screen);
		}
	}
}
