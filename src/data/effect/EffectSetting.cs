/*
 * Integer codes for the kinds of effect, kept as constants so that the code creating effects and
 * the code drawing them switch on the same numbers. The codes in this list cover 0 to 31 except 2.
 */
namespace data.effect
{
	/// <summary>
	/// エフェクトの種類 (AppData.effect_ の各要素 float[] の [0] に入る値)。
	/// AppData.DrawEffect がこの値で描き分けます。
	/// </summary>
	public class EffectSetting
	{
		public const int EFF_BLOCK_HAPPEN = 0;				// ブロック出現
		public const int EFF_GET_MONEY = 1;					// お金獲得
		/// <summary>
		/// A new kind needs a code that is not yet taken; 0 to 31 are all used or reserved here, so
		/// the next free code is 32.
		/// </summary>
		public const int EFF_GET_CHIP = 31;					// 施設獲得 (2 は UpdateEffect で落石の予告が使う)
		public const int EFF_GET_SCORE = 3;					// スコア
		public const int EFF_NOLMALIZE_VOTE = 4;			// 自然UP
		public const int EFF_VOTE = 5;						// 投票
		public const int EFF_GET_APPOINT_PRESCRIPTION = 6;
		public const int EFF_MULTI_EXPLODE = 7;
		public const int EFF_SUIRYU = 8;
		public const int EFF_HADOU = 9;
		public const int EFF_EXPLODE = 10;
		public const int EFF_GET_ITEM = 11;					// アイテム獲得
		public const int EFF_TENTACLE_WAIT = 12;
		public const int EFF_TENTACLE_FIXED = 13;
		public const int EFF_BIRTH = 14;
		public const int EFF_LIGHT = 15;
		public const int EFF_DARK = 16;
		public const int EFF_WATER_MINE = 17;
		public const int EFF_ITEM_BALLOON = 18;
		public const int EFF_QUESTIONICON = 19;
		public const int EFF_HOTMASU = 20;					// ホットマス
		public const int EFF_WHOLEFLASH = 21;
		public const int EFF_WIN_MES = 22;
		public const int EFF_ADD_LOVE = 23;
		public const int EFF_GET_BLOCK = 24;				// ブロック獲得
		public const int EFF_GET_CHIP1 = 25;
		public const int EFF_MAX_ROSEEN = 26;
		public const int EFF_MARKER = 27;
		public const int EFF_CHIP_SPAWN = 28;
		public const int EFF_BLOCK_SPAWN = 29;
		public const int EFF_TIMER_ZERO = 30;
	}
}
