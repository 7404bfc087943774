/*
 * An immutable pair of product id and order id for one purchase. Receive matches orders by the
 * order id, and ToString puts the two ids on separate lines.
 */
namespace system.billing
{
	// ストアでの購入1件(商品IDと注文ID)
	public class PurchaseRecord
	{
		private readonly string productId_;
		private readonly string orderId_;

		public PurchaseRecord(string productId, string orderId)
		{
			productId_ = productId;
			orderId_ = orderId;
		}

		public string GetProductId()
		{
			return productId_;
		}

		public string GetOrderId()
		{
			return orderId_;
		}

		public override string ToString()
		{
			return productId_ + "\n" + orderId_;
		}
	}
}
