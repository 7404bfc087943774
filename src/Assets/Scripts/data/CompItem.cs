/*
 * Holds one composable item's record and static helpers that look records up by id in
 * main.AppData.compItemData_. An instance is filled either by parsing a tab-separated line with
 * Load or by copying a loaded record through GetTargetCompItem and Copy. Up to three needed kinds
 * are kept as kind and amount pairs, which GetNeedItemList flattens into a reused array.
 * GetCompositionEstimateList scans ids 0 to COMPITEM_ALL-1 and packs into the static estList the
 * ids the player holds or whose every needed kind has a nonzero held count, padding the rest with
 * -1; GetCompositionEstimateListAmount then counts those entries.
 */
using java.lang;

using data;
using bririlin.unity.ui;
using bririlin.unity.util;
using form;

namespace Assets.Scripts.data
{

	/// <summary>
	/// 合成アイテムデータ
	/// </summary>
	public class CompItem : BaseData
	{
		/// <summary>
		/// Kind codes numbered 0 to 35; none of this class's own methods read them.
		/// </summary>
		public const int KIND_BOMB_S = 0;
		public const int KIND_BOMB_M = 1;
		public const int KIND_BOMB_RARE_S = 2;
		public const int KIND_BOMB_RARE_M = 3;
		public const int KIND_CUSTOMER_SATIS_S = 4;
		public const int KIND_CUSTOMER_SATIS_M = 5;
		public const int KIND_ANIAML_SATIS = 6;
		public const int KIND_INVEST_MINUS = 7;
		public const int KIND_INDEX_UP_S = 8;
		public const int KIND_INDEX_UP_M = 9;
		public const int KIND_AURA_UP_S = 10;
		public const int KIND_AURA_UP_M = 11;
		public const int KIND_CHIP_QUA_UP_S = 12;
		public const int KIND_CHIP_QUA_UP_M = 13;
		public const int KIND_DISCOVER_UP_S = 14;
		public const int KIND_DISCOVER_UP_M = 15;
		public const int KIND_CUS_SPORT_UP_S = 16;
		public const int KIND_CUS_CHARM_UP_S = 17;
		public const int KIND_CUS_LOVE_UP_S = 18;
		public const int KIND_CUS_CHARISMA_UP_S = 19;
		public const int KIND_CUS_SPORT_UP_M = 20;
		public const int KIND_CUS_CHARM_UP_M = 21;
		public const int KIND_CUS_LOVE_UP_M = 22;
		public const int KIND_CUS_CHARISMA_UP_M = 23;
		public const int KIND_CUS_STAMINA_UP_S = 24;
		public const int KIND_CUS_STAMINA_UP_M = 25;
		public const int KIND_CUS_STAMINA_UP_L = 26;
		public const int KIND_FEVER_UP_S = 27;
		public const int KIND_FEVER_UP_M = 28;
		public const int KIND_ENTRANCE_FEE_UP = 29;
		public const int KIND_SUZUME_UP = 30;
		public const int KIND_CHALLENGE_UP = 31;
		public const int KIND_CONCOUR_VOTE_UP = 32;
		public const int KIND_INHERIT_UP = 33;
		public const int KIND_DIG_POINT = 34;
		public const int KIND_MANZOKU_MEDAL = 35;

		/// <summary>
		/// Upper bound of the id scan in GetCompositionEstimateList; at its declared 0 the scan
		/// adds nothing.
		/// </summary>
		public static int COMPITEM_ALL = 0;

		/// <summary>識別番号</summary>
		public int	id_;
		/// <summary>名称</summary>
		public string name_;
		/// <summary>セブシート画像ID</summary>
		public int	sebFrameId_;
		/// <summary>レア度</summary>
		public int	rare_;
		/// <summary>購入制限</summary>
		public int	buyLimit_;
		/// <summary>必要素材</summary>
		public int	needItemKind_1;
		/// <summary>必要素材個数</summary>
		public int	needItemAmount_1;
		/// <summary>
		/// Second and third needed kind and amount pairs, laid out like the first; a negative kind
		/// marks an unused slot in GetCompositionEstimateList.
		/// </summary>
		public int	needItemKind_2;
		public int	needItemAmount_2;
		public int	needItemKind_3;
		public int	needItemAmount_3;
		/// <summary>効果値</summary>
		public int	effVal_;
		/// <summary>説明文</summary>
		public string caption_;
		/// <summary>個数</summary>
		public int	amount_;
		/// <summary>
		/// Buffer reused by GetNeedItemList, so every call returns this same array and a later call
		/// overwrites what an earlier caller holds.
		/// </summary>
		public int[] needList_ = new int[6];

		public CompItem(int id)
		{
			// Copy writes from its receiver into its argument, so the master record cItem fills
			// this; amount_ is not copied and stays 0.
			CompItem cItem = main.AppData.GetTargetCompItem(id);
			cItem.Copy(this);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public CompItem(int id, string src)
		{
			id_ = 0;
			name_ = string.Empty;
			// Load overwrites the id and name set just above, along with every other parsed field.
			Load(src);
		}

		/// <summary>
		/// Copies this item's master fields into cItem, leaving cItem's amount_ and needList_
		/// untouched.
		/// </summary>
		public void Copy(CompItem cItem)
		{
			cItem.id_ = id_;
			cItem.name_ = name_;
			cItem.sebFrameId_ = sebFrameId_;
			cItem.rare_ = rare_;
			cItem.buyLimit_ = buyLimit_;
			cItem.needItemKind_1 = needItemKind_1;
			cItem.needItemAmount_1 = needItemAmount_1;
			cItem.needItemKind_2 = needItemKind_2;
			cItem.needItemAmount_2 = needItemAmount_2;
			cItem.needItemKind_3 = needItemKind_3;
			cItem.needItemAmount_3 = needItemAmount_3;
			cItem.effVal_ = effVal_;
			cItem.caption_ = caption_;
		}

		/// <summary>
		/// データ文字列から読み込み
		/// </summary>
		public void Load(string src)
		{
			int count = 0;
			// Columns are read in fixed order: id, name, sebFrameId, rare, buyLimit, three kind
			// and amount pairs, effVal, caption, 13 in all; a shorter line fails on the array
			// index.
			string[] splitted = StringUtil.Split(src, "\t");

			id_ = JInteger.ParseInt(splitted[count++]);
			name_ = splitted[count++];
			sebFrameId_ = JInteger.ParseInt(splitted[count++]);
			rare_ = JInteger.ParseInt(splitted[count++]);
			buyLimit_ = JInteger.ParseInt(splitted[count++]);
			needItemKind_1 = JInteger.ParseInt(splitted[count++]);
			needItemAmount_1 = JInteger.ParseInt(splitted[count++]);
			needItemKind_2 = JInteger.ParseInt(splitted[count++]);
			needItemAmount_2 = JInteger.ParseInt(splitted[count++]);
			needItemKind_3 = JInteger.ParseInt(splitted[count++]);
			needItemAmount_3 = JInteger.ParseInt(splitted[count++]);
			effVal_ = JInteger.ParseInt(splitted[count++]);
			caption_ = splitted[count++];
		}

		public static string GetName(int id)
		{
			string ret = string.Empty;
			// id is used directly as an index, so it must be within compItemData_.
			ret = main.AppData.compItemData_[id].name_;
			return ret;
		}

		public static int GetBuyLimit(int id)
		{
			int ret = 0;
			ret = main.AppData.compItemData_[id].buyLimit_;
			return ret;
		}

		public static int GetRare(int id)
		{
			int ret = 0;
			ret = main.AppData.compItemData_[id].rare_;
			return ret;
		}

		public static string GetCaption(int id)
		{
			// A negative id returns an empty caption instead of indexing the table.
			if (id < 0)
			{
				return string.Empty;
			}

			string ret = string.Empty;
			CompItem cItem = main.AppData.compItemData_[id];
			ret = cItem.caption_;
			// The "<0>" placeholder becomes effVal_ in decimal, so a caption "Power +<0>" with
			// effVal_ 15 reads "Power +15".
			ret = StringUtil.Replace(ret, "<0>", string.Empty + cItem.effVal_);
			return ret;
		}

		public int[] GetNeedItemList()
		{
			// Even slots hold kinds and odd slots hold amounts: kind1, amount1, kind2, amount2,
			// kind3, amount3.
			needList_[0] = needItemKind_1;
			needList_[1] = needItemAmount_1;
			needList_[2] = needItemKind_2;
			needList_[3] = needItemAmount_2;
			needList_[4] = needItemKind_3;
			needList_[5] = needItemAmount_3;
			return needList_;
		}

		public void DrawIcon(Graphics g, int x, int y)
		{
			DrawIcon(g, x, y, sebFrameId_);
		}

		public static void DrawIcon(Graphics g, int x, int y, int sebFrame)
		{
			apdat_.resCom_.DrawSeb(g, x, y, 275, sebFrame);
		}

		/// <summary>
		/// Shared result buffer for both estimate methods; it must be allocated before either is
		/// called, and its length caps how many ids can be listed.
		/// </summary>
		public static int[] estList;

		/// <summary>
		/// 合成アイテムの制作見積り可能アイテムの個数
		/// </summary>
		public static int GetCompositionEstimateListAmount()
		{
			int cnt = 0;
			var length = estList.Length;
			for (int i = 0; i < length; ++i)
			{
				// -1 marks an empty slot, and ids are packed at the front, so this equals the
				// number filled by the last GetCompositionEstimateList call.
				if (estList[i] != -1)
				{
					cnt++;
				}
			}
			return cnt;
		}
		
		/// <summary>
		/// 合成アイテムの制作見積りリストを取得
		/// </summary>
		public static int[] GetCompositionEstimateList()
		{
			var length = estList.Length;
			for (int i = 0; i < length; ++i)
			{
				// Clearing every slot first keeps ids from a previous call out of this result.
				estList[i] = -1;
			}
			
			int count = 0;

			for (int i = 0; i < COMPITEM_ALL; ++i)
			{
				CompItem cItem = main.AppData.GetTargetCompItem(i);
				bool exist = false;
				// An item already held is listed without checking its needs.
				if (GameForm.GetHaveCompItem(i) > 0)
				{
					exist = true;
				}

				bool have1 = false;
				bool have2 = false;
				bool have3 = false;
				bool isEstimate = false;
				
				if (!exist)
				{
					int []needItem = cItem.GetNeedItemList();
					// Only whether each needed kind is held at all is checked; amounts are ignored
					// and a negative kind counts as met. With kinds 3, -1, -1, only
					// haveItemAll_[3] > 0 decides.
					if (needItem[0] >= 0)
					{
						if (GameForm.haveItemAll_[needItem[0]] > 0)
						{
							have1 = true;
						}
					}
					else
					{
						have1 = true;
					}
					
					if (needItem[2] >= 0)
					{
						if (GameForm.haveItemAll_[needItem[2]] > 0)
						{
							have2 = true;
						}
					}
					else
					{
						have2 = true;
					}
					
					if (needItem[4] >= 0)
					{
						if (GameForm.haveItemAll_[needItem[4]] > 0)
						{
							have3 = true;
						}
					}
					else
					{
						have3 = true;
					}
					
					if (have1 && have2 && have3)
					{
						isEstimate = true;
					}
					
				}
				
				if (isEstimate || exist)
				{
					// Skips an id already in estList, so each id appears at most once.
					bool isOverWrapped = false;
					for (int j = 0; j < estList.Length; ++j)
					{
						if (estList[j] == i)
						{
							isOverWrapped = true;
							break;
						}
					}
					
					if (isOverWrapped == false)
					{
						// count is both the next free slot and the running total, so ids land in
						// ascending order.
						estList[count] = i;
						count++;
					}
				}
			}
			
			return estList;
		}

	}

}
