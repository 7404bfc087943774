namespace data
{
	public class ChipData
	{
		/// <summary>
		/// 掘り出したアイテムが人に与える効果の種類 (Item.digEffectKind_ の値)
		/// </summary>
		public enum eEffect
		{
			SPEED = Item.DIG_EFFECT_SPEED,		// 移動が速くなる
		}
	}
}
