// Stands in for the Tapjoy ad network's SDK (its offerwall and virtual-currency calls, which the game
// reaches as system.tapjoy.ui.Tapjoy). No network and no offers: the balance stays 0, and the offerwall
// opens and, having nothing to show, closes a second later.
using java.lang;

namespace system.tapjoy.ui
{
	public class Tapjoy
	{
		public enum OfferState { None, Showing, Closed, Failed }

		private static int balance_;
		private static OfferState state_ = OfferState.None;
		private static long shownTime_;

		public static int GetCurrencyBalance()
		{
			return balance_;
		}

		public static void SpendCurrency(int amount)
		{
			balance_ -= amount;
		}

		public static void ShowOffers()
		{
			state_ = OfferState.Showing;
			shownTime_ = JSystem.CurrentTimeMillis();
		}

		public static OfferState GetOfferState()
		{
			if (state_ == OfferState.Showing && JSystem.CurrentTimeMillis() - shownTime_ >= 1000L)
			{
				state_ = OfferState.Closed;
			}
			return state_;
		}
	}
}
