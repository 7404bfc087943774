/*
 * Opens a new park's 情報 menu and checks which sub-form each row opens and that a new park's lists
 * are empty. It then checks how the closed rows of another menu are drawn, and that tapping one of
 * them opens nothing.
 */
using Xunit;

namespace Game.Tests
{
	// the park's 情報 menu (its fourth icon) and the menus its flags keep closed
	[Collection("game")]
	public class ParkInfoTests
	{
		// opens the 情報 menu and chooses its row (0 お客一覧, 1 施設一覧, 2 所持ｱｲﾃﾑ, 3 全体情報, 4 スポット)
		private static string Info(int row)
		{
			GameRun.NewPark("情報公園");
			// Rows are 34 apart starting at y 133, so row 3 (全体情報) is tapped at y 235; the tap
			// selects the row and key select chooses it.
			return GameRun.Run("tap 10 187", "wait 12", "tap 150 " + (133 + 34 * row), "key select", "wait 12", "screen");
		}

		[Fact]
		public void OverallInfoShowsTheParksValues()
		{
			string screen = Info(3);
			Assert.Contains("SubForm id 8 type 34", screen);
			Assert.Contains("景観指数", screen);
			Assert.Contains("年間維持費", screen);
		}

		[Fact]
		public void FacilityListStaysOpenAndIsEmptyOnANewPark()
		{
			string screen = Info(1);
			Assert.Contains("SubForm id 8 type 44", screen);
			Assert.Contains("施設一覧", screen);
			Assert.Contains("ありません", screen);
		}

		[Fact]
		public void ItemListAndSpotsAreEmptyOnANewPark()
		{
			Assert.Contains("何も持っていません", Info(2));
			Assert.Contains("まだ見つけていません", Info(4));
		}

		[Fact]
		public void ClosedMenusShowAsQuestionMarks()
		{
			GameRun.NewPark("旗公園");
			string screen = GameRun.Run("tap 10 147", "wait 12", "screen");
			// A closed row at 156,125 shows ???? in place of its name.
			Assert.Contains("156,125 ????", screen);
			Assert.Contains("156,227 招待", screen);
			Assert.DoesNotContain("公園ｺﾝｸｰﾙ", screen);
		}

		[Fact]
		public void AClosedMenuRowIsNotChosen()
		{
			GameRun.NewPark("旗公園");
			string screen = GameRun.Run("tap 10 147", "wait 12", "tap 150 125", "key select", "wait 12", "screen");
			Assert.DoesNotContain("type 63", screen);
		}
	}
}
