// Stands in for the app store's in-app purchases (the platform's billing service). No network: the
// products are the rows of res/billing.txt beside the build; a purchase is never made and a restore
// finds nothing, unless a test sets a purchase with SetPurchase (nothing in the game or the host calls it).
using System.Collections.Generic;
using System.IO;
using bririlin.unity.io;

namespace appstore
{
	public class AppStore
	{
		private static readonly AppStore instance_ = new AppStore();

		// product id -> order id, set by a test only
		private readonly Dictionary<string, string> purchases_ = new Dictionary<string, string>();

		public static AppStore GetInstance()
		{
			return instance_;
		}

		// the products: one row a line, tab-separated fields (see the head of res/billing.txt)
		public string[][] GetProducts()
		{
			List<string[]> rows = new List<string[]>();
			foreach (string line in File.ReadAllLines(Path.Combine(RecordStore.GetResourceDir(), "billing.txt")))
			{
				if (line.Length > 0 && line[0] != '#')
				{
					rows.Add(line.Split('\t'));
				}
			}
			return rows.ToArray();
		}

		// buys a product: its order id, or null when it was not purchased
		public string Purchase(string productId)
		{
			lock (purchases_)
			{
				string orderId;
				return purchases_.TryGetValue(productId, out orderId) ? orderId : null;
			}
		}

		// the purchases this player holds (restore): pairs of product id and order id
		public string[][] GetPurchases()
		{
			lock (purchases_)
			{
				List<string[]> list = new List<string[]>();
				foreach (KeyValuePair<string, string> p in purchases_)
				{
					list.Add(new string[] { p.Key, p.Value });
				}
				return list.ToArray();
			}
		}

		// for a test's own call only: the player holds this purchase
		public void SetPurchase(string productId, string orderId)
		{
			lock (purchases_)
			{
				purchases_[productId] = orderId;
			}
		}
	}
}
