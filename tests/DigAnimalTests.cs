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
			// Each call boots a new park, so every reward flag starts closed.
			GameRun.NewPark("報酬公園");
			game.Human h = form.GameForm.GetHumanBaseData(chara);
			// Exp set exactly to the next level's need, so CheckLevelUp raises the chara to level
			// 1.
			h.exp_ = h.GetNeedNextLvExp();
			h.CheckLevelUp();
			// The wait lets the reward event run and show its talk.
			return GameRun.Run("wait 40", "screen");
		}

		[Fact]
		public void AFirstLevelOpensTheChallengeMenu()
		{
			string screen = LevelUp(6);
			Assert.True(form.GameForm.GetMenuEnableFlag(0));
			Assert.Contains("ﾁｬﾚﾝｼﾞに挑戦できます", screen);
			// Flag 6 stays closed: a reward opens only its own menu.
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
			// The flag is closed by hand, so a second level-up that reopened it would fail the
			// assert below.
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
		// past the morning's report (the map answers taps from 9:00), the given first comers reach level 1
		// (their rewards open menus), their talks read
		private static void Rewards(params int[] charas)
		{
			GameRun.NewPark("掘る公園");
			// Taps on the map are ignored before 9:00.
			GameRun.Run("wait 3000");
			foreach (int c in charas)
			{
				game.Human h = form.GameForm.GetHumanBaseData(c);
				h.exp_ = h.GetNeedNextLvExp();
				h.CheckLevelUp();
			}
			// Five presses read through the talks the rewards bring up.
			for (int i = 0; i < 5; i++)
			{
				GameRun.Run("wait 30", "key select");
			}
			GameRun.Run("wait 30");
		}

		// ｼｽﾃﾑ > ｼｮｯﾌﾟ > パンプキン商会: two 砂のかけら and a 木材, then × closes the shop
		private static readonly string[] BUY = { "tap 5 220", "wait 15", "tap 150 270", "wait 2", "key select", "wait 15",
			"tap 120 150", "wait 2", "tap 120 150", "wait 15", "key select", "wait 12", "tap 74 160", "wait 12",
			"key select", "wait 12", "tap 74 160", "wait 12", "tap 120 162", "wait 2", "tap 120 162", "wait 12",
			"tap 74 160", "wait 12", "tap 218 66", "wait 12" };

		// 行動 > 合成: the first candidate (小爆弾), 合成する
		private static readonly string[] COMPOSE = { "tap 5 140", "wait 15", "tap 150 200", "wait 2", "key select", "wait 15",
			"tap 100 110", "wait 12", "key select", "wait 12", "tap 120 223", "wait 12" };

		[Fact]
		public void ABombComposedFromShopItemsDigsNineBlocks()
		{
			Rewards(12, 13);
			// The count is read first, so the bomb is measured by the difference it makes.
			int dug = form.GameForm.digBlockCount_;
			GameRun.Run(BUY);
			Assert.Contains("を合成しました", GameRun.Run(COMPOSE) + GameRun.Run("screen"));
			// the bomb's talk (event 10038), the dig tools' hint; a block chosen, the bomb chosen, the dig button
			string screen = GameRun.Run("wait 30", "key select", "wait 12", "key select", "wait 12", "key soft2", "wait 12",
				"tap 114 90", "wait 30", "key select", "wait 12", "tap 114 90", "wait 3", "tap 220 140", "wait 3", "tap 190 100", "wait 10", "screen");
			Assert.Contains("砂のかけら", screen);
			// One bomb digs nine blocks: dug + 9.
			Assert.Equal(dug + 9, form.GameForm.digBlockCount_);
			// The composed item was spent on the dig.
			Assert.Equal(0, form.GameForm.haveCompItemAll_[0]);
			// Event 10038, the bomb's talk, is flag 38: 10038 - 10000.
			Assert.True(form.GameForm.ExEventFlag_[38]);
		}

		[Fact]
		public void WithoutDigPointsTheShovelDigsNothing()
		{
			Rewards(12);
			int dug = form.GameForm.digBlockCount_;
			// With no dig points, the shovel shows its hint instead of digging.
			string screen = GameRun.Run("tap 114 90", "wait 3", "tap 190 100", "wait 30", "screen");
			Assert.Contains("地面を選んで", screen);
			// The block count stays unchanged.
			GameRun.Run("key select", "wait 12", "tap 114 90", "wait 3", "tap 190 100", "wait 10");
			Assert.Equal(dug, form.GameForm.digBlockCount_);
		}

		// 建築 > 道・ｴﾘｱ > 動物ｴﾘｱ: unlocked, placed, back to the park; the area chosen, its call button
		private static string CallAnimals()
		{
			return GameRun.Run("tap 5 60", "wait 30", "key select", "wait 30", "tap 168 143", "wait 30", "key select", "wait 30",
				"tap 150 245", "wait 5", "tap 150 245", "wait 15", "tap 120 150", "wait 15", "tap 74 160", "wait 15",
				"tap 150 245", "wait 5", "tap 150 245", "wait 15", "tap 114 90", "wait 30", "key soft2", "wait 30",
				"key select", "wait 30", "key soft2", "wait 30", "tap 114 121", "wait 10", "tap 148 50", "wait 15",
				"tap 120 118", "wait 3", "tap 120 118", "wait 15", "tap 74 160", "wait 15", "screen");
		}

		[Fact]
		public void AnAnimalIsCalledForMedalsOnly()
		{
			Rewards(8);
			int before = form.GameForm.allAnimal_.Size();
			Assert.Contains("わんぱくメダルが足りません", CallAnimals());
			// The long wait shows that no animal arrives later on its own.
			GameRun.Run("wait 300");
			Assert.Equal(before, form.GameForm.allAnimal_.Size());
			// Three medals added and none left after the sparrow: its call takes all 3.
			form.GameForm.AddMedal(3); // the medals visitors leave
			Assert.Contains("鳥の仲間たち", GameRun.Run("key select", "wait 12", "key soft2", "wait 12", "tap 114 121", "wait 10", "tap 148 50", "wait 15", "screen"));
			// the talk closed, the call form brings the animal into the area
			Assert.Contains("ｽｽﾞﾒがやって来た!!", GameRun.Run("tap 120 118", "wait 3", "tap 120 118", "wait 15", "tap 74 160", "wait 15",
				"key select", "wait 160", "screen"));
			GameRun.Run("key select", "wait 12");
			Assert.Equal(1, form.GameForm.animalAmountSum_);
			Assert.Equal(0, form.GameForm.GetWanpakuMedal());
			// a dog (かわいい動物) stays in its pen; visitors watch it from the cells beside the pen as the park runs on
			form.GameForm.AddMedal(2);
			Assert.Contains("犬がやって来た!!", GameRun.Run("key select", "wait 12", "tap 148 50", "wait 15", "tap 120 90", "wait 3", "tap 120 90", "wait 15",
				"tap 74 160", "wait 15", "key select", "wait 160", "screen"));
			GameRun.Run("key select", "wait 12", "key select", "wait 12");
			// 40 × 100 frames of the park running. SubForm id 8 type 0 is closed whenever it
			// shows, so the run goes on.
			for (int i = 0; i < 40; i++)
			{
				string s = GameRun.Run("wait 100", "screen");
				Assert.DoesNotContain("エラーが発生しました", s);
				if (s.Contains("SubForm id 8 type 0\n")) GameRun.Run("key select", "wait 12");
			}
			// Only a lower bound is checked, since visitors' medals may bring more animals.
			Assert.True(form.GameForm.animalAmountSum_ >= 1);
		}
	}
}
