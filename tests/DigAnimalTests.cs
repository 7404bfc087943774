using Xunit;

namespace Game.Tests
{
	// the menus a new park keeps closed, opened by the game's own triggers (visitors' level rewards,
	// charas.txt -> event.txt), and the areas a new park starts with
	[Collection("game")]
	public class DigAnimalTests
	{
		// a first comer reaches level 1 as a visitor does (Human.LevelUp): its reward event opens a menu
		private static string LevelUp(int chara)
		{
			GameRun.NewPark("報酬公園");
			game.Human h = form.GameForm.GetHumanBaseData(chara);
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			return GameRun.Run("wait 40", "screen");
		}

		[Fact]
		public void AFirstLevelOpensTheChallengeMenu()
		{
			string screen = LevelUp(6);
			Assert.True(form.GameForm.GetMenuEnableFlag(0));
			Assert.Contains("ﾁｬﾚﾝｼﾞに挑戦できます", screen);
			Assert.False(form.GameForm.GetMenuEnableFlag(6));
		}

		[Fact]
		public void TheDigRewardOpensTheDigTabAndTheDigSite()
		{
			LevelUp(12);
			Assert.True(form.GameForm.GetMenuEnableFlag(6));
			Assert.True(form.GameForm.GetDiscoverArea(7));
		}

		[Fact]
		public void TheAnimalRewardOpensTheAnimalAreaAndItsFirstAnimal()
		{
			LevelUp(8);
			Assert.True(form.GameForm.GetMenuEnableFlag(2));
			Assert.True(form.GameForm.GetDiscoverArea(6));
		}

		[Fact]
		public void ARewardIsGivenOnce()
		{
			LevelUp(6);
			form.GameForm.SetMenuEnableFlag(0, false);
			game.Human h = form.GameForm.GetHumanBaseData(6);
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			Assert.False(form.GameForm.GetMenuEnableFlag(0));
		}

		[Fact]
		public void ANewParkKnowsTheToolsAndTheFirstAreasOnly()
		{
			GameRun.NewPark("区域公園");
			Assert.True(form.GameForm.GetDiscoverArea(0) && form.GameForm.GetDiscoverArea(1));
			Assert.True(form.GameForm.GetDiscoverArea(2) && form.GameForm.GetDiscoverArea(3));
			Assert.False(form.GameForm.GetDiscoverArea(6) || form.GameForm.GetDiscoverArea(7));
		}
	}
}
