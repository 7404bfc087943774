/*
 * Holds the static state GameForm shares for the summary tally, direction levels, yearly money,
 * fever, contests, digging, water and fishing, route updates, chip lists, the picked-up item
 * panel, and spots and zones. Nearly every field is static and set by its initializer, so values
 * carry across GameForm instances until other code overwrites them. Three private helpers build
 * starting contents: a 60×60 grid filled with one value, a 100-slot item panel with every slot
 * marked empty, and a 100-step vertical motion table. The 60×60 sizes match the map bounds that
 * CulcCantSetArea checks (0 to 59 on each axis).
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using java.util;
using Assets.Scripts.data;

namespace form
{
	// GameForm の状態 (後半): 総評、方針レベル、フィーバー、採掘、アイテム情報欄、一覧データ
	public partial class GameForm : MyFormBase
	{
		// 定数
		public static int ADD_TIME = 30;						// 総評で一つの値を数え上げるフレーム数
		public static string STATUS_NAME_1 = "運動";
		public static int ALL_CHARACTER_ALLY_AMOUNT = 97;		// レア度の星の絵 (resCom_)
		public static int DIG_DRAW_X = 230;
		public static int ZUKAN_AMOUNT = 240;
		public static int BOTTOM_RAISE = 0;
		public static int ANIMAL_BIRD_MAX = 10;
		public static int ANIMAL_DOG_MAX = 4;
		public static int ANIMAL_CAT_MAX = 3;
		public static int ANIMAL_DUCK_MAX = 12;
		public static int ANIMAL_TYOUTYO_MAX = 5;
		public static int ANIMAL_FISH_MAX = 10;

		public static Font font8px_ = new Font(8);
		public static Font font9px_ = new Font(9);
		public static Font font11px_ = new Font(11);

		// 総評
		public static int sportAll = 0;
		public static int natureAll = 0;
		public static int funAll = 0;
		public static int comfortAll = 0;
		public static int nowAddSportAll_ = 0;
		public static int nowAddNatureAll_ = 0;
		public static int nowAddFunAll_ = 0;
		public static int nowAddComfortAll_ = 0;
		public static int nowAddSportAllPerFrame_ = 0;
		public static int nowAddNatureAllPerFrame_ = 0;
		public static int nowAddFunAllPerFrame_ = 0;
		public static int nowAddComfortAllPerFrame_ = 0;
		public static int drawExplodeFrame_ = 0;
		public static int souhyouRankHighScore_ = 0;
		public static int souhyouHighScoreSatisfy_ = 0;
		public static int souhyouHighScoreHeal_ = 0;
		public static int souhyouHighScoreIncome_ = 0;

		// 方針 (運動系・自然系・児童系) のレベルと、次のレベルまでに要る値
		// direction.txt の一行: 種類, 費用, レベル, 運動, 自然, 娯楽, 快適, ご褒美種類, ご褒美値
		public static int[] challengeLevel_ = new int[3];
		/// <summary>
		/// The first dimension of 3 matches the three directions in challengeLevel_, and the 4
		/// matches the four stat columns (sport, nature, fun, comfort) of a direction.txt line.
		/// </summary>
		public static int[][] chNeedExpRest_ = JTool.MakeArray<int[][]>(new int[] { 3, 4 });
		/// <summary>
		/// Indexed [direction][level][stat], with room for up to 100 levels per direction and four
		/// required values for each level.
		/// </summary>
		public static int[][][] chNeedExpData_ = JTool.MakeArray<int[][][]>(new int[] { 3, 100, 4 });
		/// <summary>
		/// Two values for each level's reward, matching the reward kind and reward value columns of
		/// direction.txt.
		/// </summary>
		public static int[][][] chRewardData_ = JTool.MakeArray<int[][][]>(new int[] { 3, 100, 2 });
		/// <summary>
		/// One cost for each of up to 100 levels per direction.
		/// </summary>
		public static int[][] chNeedCostData_ = JTool.MakeArray<int[][]>(new int[] { 3, 100 });

		// 年間の収支
		public static int yearIncome_ = 0;
		public static int yearUpkeep_ = 0;

		// フィーバー
		public static int feverPoint_ = 0;
		public static int feverCount_ = 0;
		public static int feverTime_ = 0;

		// コンクール
		public static int[] allConcourLv_ = new int[CONTEST_NEW_ALL];
		public static bool dontConcour_ = false;
		public static int dontConcourCount_ = 0;
		public static int contestClearCount_ = 0;
		public static int nowPlayRound_ = 1;

		// チャレンジ・依頼
		public static Vector<Challenge> nowAvailChallenge_ = new Vector<Challenge>();
		public static Vector<BBSData> bbsData_ = new Vector<BBSData>();
		public static int tScrollMax_ = 0;
		public bool investNow_ = false;

		// 採掘・埋蔵物
		public static int digBlockCount_ = 0;
		public static int digFlowerCount_ = 0;
		/// <summary>
		/// Starts with zero rows, so it must be replaced with a real grid before any cell is read.
		/// </summary>
		public static int[][] digBlockDontGetItem_ = new int[0][];
		public static string digPointName_ = "掘りﾎﾟｲﾝﾄ";
		public static int randomCount_ = 0;
		public static int resetAllStaticWait_ = 0;
		/// <summary>
		/// Starts as a 60×60 grid with every cell set to -1 by MakeFilledMap.
		/// </summary>
		public static int[][] crashReservList_ = MakeFilledMap(-1);
		public static int[][] originalAllBlockKind_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] tempMap = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		/// <summary>
		/// The dig tables are grouped by rarity, holding four, three and one item kinds. readonly
		/// fixes only the array reference; the elements can still be written.
		/// </summary>
		public static readonly int[] DigTableCommon_ = { Item.ITEM_FLAGMENT_KINOKO, Item.ITEM_BLOCK_WOOD, Item.ITEM_FALLEN, Item.ITEM_EXP_1 };
		public static readonly int[] DigTableUncommon_ = { Item.ITEM_FLAGMENT_EMERALD_1, Item.ITEM_FLAGMENT_EGG, Item.ITEM_EXP_2 };
		public static readonly int[] DigTableRare_ = { Item.ITEM_EXP_3 };

		// 殻・水・釣り
		public static int generateEggPoint_ = 200;
		public static int haveWaterAmount_ = 0;
		public static int needHaveWater_ = 0;
		public static bool[][] useFishPoint_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static int[][] tempFishArea_ = JTool.MakeArray<int[][]>(new int[] { 100, 2 });

		// 経路 (ダイクストラ) の更新待ち
		public static Vector<int[]> dijkstraReservMap_ = new Vector<int[]>();
		public static Vector<int[]> updateDijkstraList_ = new Vector<int[]>();
		public static bool[][] reservedMap_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static int[] tempt_ = new int[2];

		// 施設・アイテムの一覧
		public static int[] existChipAmount_ = new int[0];
		public static int[][] listChipAll_ = new int[0][];
		public static int[] haveCompItemAll_ = new int[0];
		public static Vector<int> nowReCulcChipKind_ = new Vector<int>();
		public static int allSightSum_ = 0;
		public static bool[] zukanAnimal_ = new bool[300];
		public static bool watchMode_ = false;
		public static bool drawParkStatus_ = false;

		// 拾ったアイテムの情報欄 { 種類 (-1 は空き), x, y, 経過フレーム }
		public static int[][] infoItemList_ = MakeInfoItemList();
		public static int infoItemListSize_ = 0;
		// 左から滑り込む量 (1..19 フレーム目) と、その後に上がっていく量
		public static readonly int[] INFO_MOVE_X = { 0, 16, 14, 12, 10, 9, 8, 7, 5, 4, 3, 2, 1, 1, 0, 0, 0, 0, 0, 0 };
		/// <summary>
		/// This table has 100 entries, so it runs well past the last index of INFO_MOVE_X (19).
		/// </summary>
		public static readonly int[] INFO_MOVE_Y = MakeInfoMoveY();

		// スポット・ゾーン・地区名
		public static Vector<int[]> spotAll_ = new Vector<int[]>();
		public static Vector<string> spotNameAll_ = new Vector<string>();
		public static Vector<int[]> spotEffAll_ = new Vector<int[]>();
		public static Vector<Chip> spotOccurChipList_ = new Vector<Chip>();
		public static Vector<int> allExistSpot_ = new Vector<int>();
		public static string showSpotInfoName_ = string.Empty;
		public static int showTalk14_ = 0;
		public static Vector<int[]> zoneAll_ = new Vector<int[]>();
		public static Vector<string> zoneNameAll_ = new Vector<string>();
		public static Vector<int[]> zoneEffAll_ = new Vector<int[]>();
		public static Vector<Block> zoneOccurBlockList_ = new Vector<Block>();
		public static string showZoneInfoName_ = string.Empty;
		public static int showZoneInfoTime_ = 0;
		public static int blockBonusStay_ = -1;
		public static Vector<object[]> nameData_ = new Vector<object[]>();

		/// <summary>
		/// Each call returns a new 60×60 grid with every cell set to val. Separate calls never
		/// share rows.
		/// </summary>
		static int[][] MakeFilledMap(int val)
		{
			int[][] ret = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					ret[i][j] = val;
				}
			}
			return ret;
		}

		/// <summary>
		/// Makes 100 rows of {kind, x, y, frame}. Only column 0 is set, to -1 (empty). The other
		/// columns keep the default value of a new int array.
		/// </summary>
		static int[][] MakeInfoItemList()
		{
			int[][] ret = JTool.MakeArray<int[][]>(new int[] { 100, 4 });
			for (int i = 0; i < 100; i++)
			{
				ret[i][0] = -1;
			}
			return ret;
		}

		//着いてから少し止まり、ゆっくり上がっていく
		static int[] MakeInfoMoveY()
		{
			int[] ret = new int[100];
			for (int i = 0; i < ret.Length; i++)
			{
				if (i < 25)
				{
					ret[i] = 0;
				}
				else if (i < 29)
				{
					ret[i] = 1;
				}
				else
				{
					ret[i] = 2;
				}
			}
			return ret;
		}
	}
}
