/*
 * Builds and caches the product list from the store, buys through the store, and records each
 * order once for this run. It turns each purchase into a grant task that BillingManager drains. A
 * purchase goes from LaunchPurchaseFlow to Receive, which queues an ApplyTask. UpdateApplyTask
 * then shows a receipt screen or calls Provisioning, which adds medals for the ticket type and
 * saves.
 */
using appstore;
using bririlin.unity.ui;
using form;
using java.util;
using main;

namespace system.billing
{
	// 課金の窓口: 商品一覧、購入、購入履歴、ゲームへの付与
	public class MyBilling
	{
		private static readonly MyBilling instance_ = new MyBilling();

		// 商品ID順(抜けた番号はnull)
		private BillingItem[] items_;

		// この起動中の購入(PurchaseRecord)
		private readonly Vector purchaseLog_ = new Vector();

		public static MyBilling GetInstance()
		{
			return instance_;
		}

		// パークをプレイ中か(タイトルでなくゲーム画面の上か)
		public bool CheckPlayingGame()
		{
			AppData apdat = AppData.GetInstance();
			return apdat.frmGame_ != null && FormManager.GetInstance().GetForm(0) == apdat.frmGame_;
		}

		// ストアの商品データから商品一覧を作る
		public void UpdateBillingItems(bool force)
		{
			// The cached list is kept unless force is set.
			if (items_ != null && !force)
			{
				return;
			}
			string[][] products = AppStore.GetInstance().GetProducts();
			int max = 0;
			BillingItem[] read = new BillingItem[products.Length];
			for (int i = 0; i < products.Length; i++)
			{
				read[i] = new BillingItem(products[i]);
				// The array is sized by the largest id plus one: ids 0, 2 and 5 give a length of
				// 6, with nulls at 1, 3 and 4.
				max = System.Math.Max(max, read[i].GetId() + 1);
			}
			BillingItem[] items = new BillingItem[max];
			foreach (BillingItem item in read)
			{
				// State and purchase carry over from the old list by product id, so a forced
				// rebuild keeps a sold-out mark set earlier in this run.
				BillingItem old = GetItem(item.GetProductId());
				if (old != null)
				{
					item.state_ = old.state_;
					item.purchase_ = old.purchase_;
				}
				// If two rows share an id, the later row takes the slot.
				items[item.GetId()] = item;
			}
			items_ = items;
		}

		public BillingItem[] GetItems()
		{
			UpdateBillingItems(false);
			return items_;
		}

		// 販売する商品(一覧の抜けを除く)
		public BillingItem[] GetSales()
		{
			Vector sales = new Vector();
			foreach (BillingItem item in GetItems())
			{
				if (item != null)
				{
					sales.AddElement(item);
				}
			}
			BillingItem[] ret = new BillingItem[sales.Size()];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = (BillingItem)sales.ElementAt(i);
			}
			return ret;
		}

		private BillingItem GetItem(string productId)
		{
			if (items_ != null)
			{
				foreach (BillingItem item in items_)
				{
					if (item != null && item.GetProductId().Equals(productId))
					{
						return item;
					}
				}
			}
			return null;
		}

		public Vector GetPurchaseLog()
		{
			return purchaseLog_;
		}

		// ストアで購入する; 購入されなければストアの返事を出す
		public void LaunchPurchaseFlow(BillingItem item)
		{
			string orderId = AppStore.GetInstance().Purchase(item.GetProductId());
			if (orderId == null)
			{
				FormManager.GetInstance().Push(SubForm.MakeDialog(BririlinText.LT("購入されませんでした")));
				return;
			}
			Receive(item.GetProductId(), orderId);
			UpdateApplyTask(true);
		}

		// ストアでの購入を受け取り、付与を予約する(同じ注文は一度だけ)
		internal bool Receive(string productId, string orderId)
		{
			// Only the orders logged in this run are checked, so the same order id is accepted
			// once.
			for (int i = 0; i < purchaseLog_.Size(); i++)
			{
				if (((PurchaseRecord)purchaseLog_.ElementAt(i)).GetOrderId().Equals(orderId))
				{
					return false;
				}
			}
			UpdateBillingItems(false);
			BillingItem item = GetItem(productId);
			// A product not in the list is neither recorded nor granted, and returning false keeps
			// restore from counting it.
			if (item == null)
			{
				return false;
			}
			PurchaseRecord rec = new PurchaseRecord(productId, orderId);
			purchaseLog_.AddElement(rec);
			item.purchase_ = rec;
			// Only series items become sold out; other items stay on sale after purchase.
			if (item.GetSeriesNumber() != -1)
			{
				item.state_ = 1;
			}
			// The grant is rebuilt as text in ApplyTask's comma format from the item's type, count
			// and name.
			BillingManager.GetInstance().AddApplyTask(new ApplyTask(item.GetProvisionType() + "," + item.GetProvisionValue() + "," + item.GetName()));
			return true;
		}

		public void UpdateApplyTask(bool show)
		{
			BillingManager.GetInstance().UpdateApplyTask(show);
		}

		// ゲームへ付与する
		public void Provisioning(ApplyTask task)
		{
			AppData apdat = AppData.GetInstance();
			if (task.provisionType_.Equals("ticket"))
			{
				apdat.AddMedal(task.provisionValueI_);
			}
			// Saves after every grant, including types other than ticket, which add nothing.
			apdat.AutoSave();
		}
	}
}
