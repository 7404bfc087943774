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
			return GameRun.Run("tap 10 60", "wait 12", "tap 20 142", "wait 3", "tap 30 180", "wait 2", "tap 30 180", "wait 5", "screen");
		}

		[Fact]
		public void BuildMenuListsTheFacilitiesOfTheChosenTab()
		{
			GameRun.NewPark("建設公園");
			string s = GameRun.Run("tap 10 60", "wait 12", "tap 20 142", "wait 3", "screen");
			Assert.Contains("施設1", s);
			Assert.Contains("30,178 ﾍﾞﾝﾁ", s);
			Assert.Contains("value 1310720", s);
			Assert.DoesNotContain("ありません", s);
		}

		[Fact]
		public void PlacingAFacilityUsesOneHeldFacility()
		{
			Assert.Contains("どこに施設を設置しますか？", ChooseBench());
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
			string s = GameRun.Run("tap 120 100", "wait 5", "tap 120 250", "wait 5", "screen");
			Assert.Contains("敷地外には設置できません", s);
			Assert.Contains("ﾍﾞﾝﾁ × 1", s);
		}
	}
}
