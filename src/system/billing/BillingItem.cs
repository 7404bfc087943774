/*
 * Wraps one row of store product fields and reads each field by its position on every call,
 * parsing the numeric fields again each time. The billing code in the same assembly sets the state
 * and the purchase record.
 */
using java.lang;

namespace system.billing
{
	// ショップの商品: ストアの商品データ1行
	// (ID, 商品ID, 名前, 価格, 付与タイプ, 付与数, シリーズ名, シリーズ番号, 説明)
	public class BillingItem
	{
		private readonly string[] data_;

		// 0:販売中 1:売り切れ(シリーズの商品を購入済み)
		internal int state_;

		internal PurchaseRecord purchase_;

		public BillingItem(string[] data)
		{
			data_ = data;
		}

		public int GetId()
		{
			return JInteger.ParseInt(data_[0]);
		}

		public string GetProductId()
		{
			return data_[1];
		}

		public string GetName()
		{
			return data_[2];
		}

		public string GetPrice()
		{
			return data_[3];
		}

		public string GetProvisionType()
		{
			return data_[4];
		}

		public int GetProvisionValue()
		{
			return JInteger.ParseInt(data_[5]);
		}

		public string GetSeriesName()
		{
			return data_[6];
		}

		// シリーズでない商品は-1
		public int GetSeriesNumber()
		{
			// A value of -1 marks an item outside any series; MyBilling.Receive marks only series
			// items as sold out.
			return JInteger.ParseInt(data_[7]);
		}

		public string GetExplain()
		{
			return data_[8];
		}

		public int GetState()
		{
			return state_;
		}

		public PurchaseRecord GetPurchase()
		{
			return purchase_;
		}
	}
}
