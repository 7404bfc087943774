/*
 * Splits one grant record from comma-separated text into a type, a count and a name. Enable
 * accepts only the ticket type with a count above zero.
 */
using bririlin.unity.util;
using java.lang;

namespace system.billing
{
	// ゲームへの付与1件: "付与タイプ,付与数,名前" (購入・復元・ショップコードのプレゼント)
	public class ApplyTask
	{
		public string provisionType_;

		public int provisionValueI_;

		public SecureString name_;

		public ApplyTask(string data)
		{
			string[] s = StringUtil.Split(data, ",");
			provisionType_ = s[0];
			provisionValueI_ = JInteger.ParseInt(s[1]);
			name_ = new SecureString(s[2]);
		}

		// ゲームが付与できるものか
		public bool Enable()
		{
			return provisionType_.Equals("ticket") && provisionValueI_ > 0;
		}
	}
}
