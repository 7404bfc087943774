using appstore;
using form;
using system.billing;
using system.form;
using system.tapjoy;
using system.tapjoy.ui;
using Xunit;

namespace Game.Tests
{
	public class BillingTests
	{
		[Fact]
		public void ShopListsTheStoreProductsAndTheStoreAnswersUnpaidUntilATestSetsAPurchase()
		{
			MyBilling bl = MyBilling.GetInstance();
			bl.UpdateBillingItems(true);
			Assert.Null(bl.GetItems()[0]);
			BillingItem[] sales = bl.GetSales();
			Assert.Equal("ticket_first1", sales[0].GetProductId());
			Assert.Equal(("ticket", 20, "first", 0), (sales[0].GetProvisionType(), sales[0].GetProvisionValue(), sales[0].GetSeriesName(), sales[0].GetSeriesNumber()));

			Assert.Null(AppStore.GetInstance().Purchase("ticket_010"));
			string message;
			Assert.False(BillingManager.GetInstance().CallRestoreFlow(out message));
			Assert.NotNull(message);

			// only the test's own call makes a purchase: a restore then receives it once, as a task for 20 tickets
			AppStore.GetInstance().SetPurchase("ticket_first1", "order-1");
			int forms = FormManager.GetInstance().GetFormsNum();
			Assert.True(BillingManager.GetInstance().CallRestoreFlow(out message));
			BillingForm received = (BillingForm)FormManager.GetInstance().GetForm(forms);
			Assert.Equal(BillingForm.TYPE_RECEIVED_MARKET, received.type_);
			Assert.Equal((20, "ﾁｹｯﾄ|枚|枚 初回限定"), (received.task_.provisionValueI_, received.task_.name_.ToString()));
			Assert.Equal(1, sales[0].GetState());
			Assert.Equal("order-1", sales[0].GetPurchase().GetOrderId());
			Assert.False(BillingManager.GetInstance().CallRestoreFlow(out message));
		}

		[Fact]
		public void TapjoyHasNoBalanceAndItsOfferwallOpensThenCloses()
		{
			MyTapjoy tapjoy = MyTapjoy.GetInstance();
			Assert.Equal(0, tapjoy.GetBalance());
			Assert.False(TapjoyForm.AcquireBalance());
			long now = 1000000L;
			java.lang.JSystem.Clock = () => now;
			tapjoy.ShowOffers();
			Assert.Equal(Tapjoy.OfferState.Showing, tapjoy.GetOfferState());
			now += 1000L;
			Assert.Equal(Tapjoy.OfferState.Closed, tapjoy.GetOfferState());
			java.lang.JSystem.Clock = null;
		}
	}
}
