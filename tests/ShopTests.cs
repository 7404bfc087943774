using System.Linq;
using Xunit;

namespace Game.Tests
{
	// the shop from the park's ｼｽﾃﾑ menu: the pumpkin shop sells for the park's money, the ticket shop
	// goes to the store (a stand-in that answers unpaid), the offerwall (a stand-in with no offers)
	[Collection("game")]
	public class ShopTests
	{
		/// <summary>
		/// ｼｽﾃﾑ, then its shop row chosen.
		/// </summary>
		private static readonly string[] SHOP = { "tap 10 227", "wait 12", "tap 150 268", "key select", "wait 12" };

		private static string TicketShop()
		{
			GameRun.NewPark("テスト公園");
			GameRun.Run(SHOP);
			string screen = GameRun.Run("tap 125 188", "wait 2", "tap 125 188", "wait 12", "screen");
			// the first visit begins with the shopkeeper's talk
			for (int i = 0; i < 5 && !screen.Contains("いらっしゃいませ"); i++)
			{
				screen = GameRun.Run("key select", "wait 12", "screen");
			}
			// At most five talks are read. If the greeting never shows, the caller's assert on
			// this screen fails rather than looping forever.
			return screen;
		}

		[Fact]
		public void ThePumpkinShopSellsAnItemForTheParksMoney()
		{
			GameRun.NewPark("テスト公園");
			string shop = GameRun.Run(SHOP.Concat(new[] { "key select", "wait 12", "screen" }).ToArray());
			// A new park holds 50000; one 砂のかけら costs 10, so 49990 follows.
			Assert.Contains("所持金 50000Ｇ", shop);
			Assert.Contains("砂のかけら 0ｺ", shop);
			// Two selects buy one piece.
			string bought = GameRun.Run("key select", "wait 3", "key select", "wait 3", "screen");
			Assert.Contains("所持金 49990Ｇ", bought);
			Assert.Contains("砂のかけら 1ｺ", bought);
		}

		[Fact]
		public void TwoTicketsAreNotPurchasedAndARestoreFindsNothing()
		{
			Assert.Contains("チケットショップ", TicketShop());
			string screen = GameRun.Run("tap 100 108", "wait 2", "tap 100 108", "wait 40", "screen");
			// the first choice of a product begins with a talk too
			for (int i = 0; i < 5 && !screen.Contains("規約に同意して"); i++)
			{
				screen = GameRun.Run("key select", "wait 40", "screen");
			}
			Assert.Contains("購入されませんでした", GameRun.Run("key select", "wait 40", "screen"));
			// 了解, a second product and 了解 again (the shop's thread draws the stack under it)
			Assert.Contains("購入されませんでした", GameRun.Run("key select", "wait 12", "key select", "wait 40", "screen"));
			Assert.Contains("復元できる購入はありませんでし", GameRun.Run("key select", "wait 12", "key soft1", "wait 30", "screen"));
		}

		[Fact]
		public void TheOfferwallOpensClosesAndBringsNoTickets()
		{
			TicketShop();
			Assert.Contains("TapjoyForm", GameRun.Run("tap 100 159", "wait 2", "tap 100 159", "wait 2", "screen"));
			Assert.DoesNotContain("TapjoyForm", GameRun.Run("wait 30", "screen"));
			// Pause and resume must not stack a second BillingForm.
			Assert.DoesNotContain("BillingForm id 900\nBillingForm", GameRun.Run("pause", "resume", "wait 2", "screen"));
		}
	}
}
