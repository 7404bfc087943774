/*
 * One shared instance passes balance reads, spending, the offer wall and the offer state straight
 * to the static Tapjoy calls, and it keeps no state of its own.
 */
using system.tapjoy.ui;

namespace system.tapjoy
{
	// Tapjoyの窓口: 残高(チケット)とオファーウォール
	public class MyTapjoy
	{
		private static readonly MyTapjoy instance_ = new MyTapjoy();

		public static MyTapjoy GetInstance()
		{
			return instance_;
		}

		public int GetBalance()
		{
			return Tapjoy.GetCurrencyBalance();
		}

		public void SubBalance(int amount)
		{
			Tapjoy.SpendCurrency(amount);
		}

		public void ShowOffers()
		{
			Tapjoy.ShowOffers();
		}

		public Tapjoy.OfferState GetOfferState()
		{
			return Tapjoy.GetOfferState();
		}
	}
}
