/*
 * Declares GameForm's constructor and the fields all its partial parts share: layout and tuning
 * constants, 60 by 60 map grids plus a 6-deep block grid, object lists, ownership and discovery
 * flags, monthly totals, and challenge, reputation and time state. Apart from state_ and errLine_,
 * every field is static, so the game's state lives on the type rather than on a form instance.
 * Many arrays start with length zero, and the bounds-checked accessors in the other parts return
 * false or skip for every id while they stay that size.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using data;
using game;
using java.util;
using Assets.Scripts.data;

namespace form
{
	// GameForm の状態: 定数、マップ配列、ゲーム進行の値
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// The fields below are static, so every GameForm instance shares the same game state.
		/// </summary>
		public GameForm() : base(2)
		{
		}

		// 定数
		public static int MAP_DEPTH_ALL = 46;
		public static int MAP_DEPTH_WATER_END = 48;
		public static int CANT_PASS_WATER_AMOUNT = 50;
		/// <summary>
		/// Sizes challengeNew_, contestNew_ and challengeOpen_; AddNewChallenge and
		/// GetNowAvailChallenge ignore tags outside that length.
		/// </summary>
		public static int CONTEST_NEW_ALL = 255;
		/// <summary>
		/// The last hour, inclusive, in which UpdateNowChallenge credits challenge time; the window
		/// opens at hour 8.
		/// </summary>
		public static int CHALLENGE_STOP_HOUR = 20;
		public static int FEVER_TIME_MAX = 1000;
		public static int ADD_FEVER_WIN_CONCOUR = 30;
		public static int ANIMAL_TONBO_MAX = 10;
		public static int BOTTOM_INFO_OFF_ZURE_Y = 49;
		public static int TOUCH_BAR_AREA = 32;
		public static int SCROLL_CAM_PER_TIME = 8;
		public static int SCREEN_MIN_SIZE = 75;
		public static int TIME_CONTROL_STOP = 1;
		public static int NEED_FEE_3 = 1000;
		public static int NEED_FEE_4 = 1700;
		public static int NEED_P_2 = 380;
		public static int NEED_P_3 = 530;
		public static int NEED_P_4 = 700;
		/// <summary>
		/// These index values run from 14 to 21, each below 30, the length of saveDataEx_.
		/// </summary>
		public static int SAVE_DATA_EX_SUMMON_ANIMAL_SELECT = 14;
		public static int SAVE_DATA_EX_15 = 15;
		public static int SAVE_DATA_EX_16 = 16;
		public static int SAVE_DATA_EX_17 = 17;
		public static int SAVE_DATA_EX_18 = 18;
		public static int SAVE_DATA_EX_19 = 19;
		public static int SAVE_DATA_EX_GAMESPEED = 20;
		public static int SAVE_DATA_EX_21 = 21;
		/// <summary>
		/// Offsets into each int[] record in animalOkMass_; ANIMAL_OK_ALL is the record length that
		/// MakeAnimalOKIcon allocates.
		/// </summary>
		public static int ANIMAL_OK_X = 0;
		public static int ANIMAL_OK_Y = 1;
		public static int ANIMAL_OK_PID = 2;
		public static int ANIMAL_OK_ALL = 3;
		public static int LABO_ALL = 0;
		public static int QUEST_ALL = 0;

		// 画面
		public static int VIEW_X = 0;
		public static int VIEW_Y = 0;
		public static int VIEW_W = 240;
		public static int VIEW_H = 240;
		public static int width_ = 240;
		public static int height_ = 320;
		public static int BUILD_BOTTOM_LIST_HEIGHT = 110; // 2 rows of 63 (GetTouchListSelect) under the map: height_ - 126 (SubForm type 23)
		public static int DIG_DRAW_Y = 20;
		public static int gameHeight_ = 0;
		public static Font font10px_ = new Font(10);
		public static Font font12px_ = new Font(12);
		public static Font font14px_ = new Font(14);
		public static bool gameNow_ = false;
		public static int frame_ = 0;
		public static int tempFrame_ = 0;
		public int state_ = 0;
		public int errLine_ = 0;
		public static int errCode_ = 0;
		public static bool isPause_ = false;
		public static JRandom random_ = new JRandom();
		public static Offscreen offscreen_ = null;
		/// <summary>
		/// Eight pairs of ints, all zero at start; readonly fixes only the outer array, not the
		/// pair contents.
		/// </summary>
		static readonly int[][] softLabels_ = new int[][]
		{
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2],
			new int[2]
		};

		// 区画の制限範囲 (x < RESTRICT_AREA_X かつ y >= RESTRICT_AREA_Y が園内)
		public static int RESTRICT_AREA_X = 20;
		/// <summary>
		/// With these values the park covers x 0 to 19 and y 40 to 59 of the 60 by 60 grid, and
		/// FirstOpenMapSet only opens cells inside it.
		/// </summary>
		public static int RESTRICT_AREA_Y = 40;
		public static int expandAmount_ = 0;

		// マップ
		public static Block[][][] allBlock_ = JTool.MakeArray<Block[][][]>(new int[] { 60, 60, 6 });
		/// <summary>
		/// Block grids are 60 by 60 by 6, matching mapWidth, mapHeight and mapDepth; the sizes are
		/// written out literally, so a map size change must update both places.
		/// </summary>
		public static Block[][][] defAllBlock_ = JTool.MakeArray<Block[][][]>(new int[] { 60, 60, 6 });
		public static int[][] buryItemTemp_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		/// <summary>
		/// The 2-D grids are read as [x][y]: GetOpenMap, SetOpenMap and CheckGatherMap index
		/// openMap_ and gatherMap_ that way and reject coordinates outside 0 to 59.
		/// </summary>
		public static int[][] map_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] depthMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] areaKind_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] animalMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] constMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] hutiMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] hutiMapZSortKind_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] waterHutiMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static float[][] brightMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static float[][] cleanMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static float[][] comfortMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static float[][] funMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static float[][] natureMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static float[][] sportMap_ = JTool.MakeArray<float[][]>(new int[] { 60, 60 });
		public static int[][][] mapBaseEff_ = JTool.MakeArray<int[][][]>(new int[] { 60, 60, 11 });
		public static bool[][] gatherMap_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static bool[][] openMap_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static bool[][] canSetChip_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static bool[][] humanEndBlock = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static bool[][] tempMakeMap = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static bool[][] targetBlockRectTemp_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static int[][] discoverUp_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] qualityUp_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		/// <summary>
		/// These two start as empty outer arrays, unlike the fixed 60 by 60 grids above.
		/// </summary>
		public static int[][] lightMap_ = new int[0][];
		public static int[][] tresureMap_ = new int[0][];
		public static float AllBlockBright_ = 0f;
		public static float AllBlockClean_ = 0f;
		public static float AllBlockComfort_ = 0f;
		public static float AllBlockFun_ = 0f;
		public static float AllBlockNature_ = 0f;
		public static float AllBlockSport_ = 0f;
		/// <summary>
		/// Map extents; the map helpers in this class compare against the literal 60 rather than
		/// these fields.
		/// </summary>
		public static int mapWidth = 60;
		public static int mapHeight = 60;
		public static int mapDepth = 6;
		public static bool[] resetOffscreenId_ = new bool[9];
		public static int resetStaticFrame_ = 0;
		/// <summary>
		/// Both flags are set by SetOpenMap when it is called with huti true.
		/// </summary>
		public static bool updateHutiFlag_ = false;
		public static bool updateAreaHutiFlag_ = false;

		// オブジェクト
		public static Vector<Animal> allAnimal_ = new Vector<Animal>();
		public static Vector<Chip> allChips_ = new Vector<Chip>();
		/// <summary>
		/// Walked by DoEventAll and DoEventElaTimeAll, which skip areas whose IsStartOk is false.
		/// </summary>
		public static Vector<EventArea> allEventArea_ = new Vector<EventArea>();
		/// <summary>
		/// Iterated by GetAllHumanLvSum and CheckAddVehicleResearch.
		/// </summary>
		public static Vector<Human> allHumans_ = new Vector<Human>();
		public static Vector<Human> allHumansBaseData_ = new Vector<Human>();
		public static Vector<Item> dangeonItems_ = new Vector<Item>();
		public static Vector<DangeonTool> dangeonTools_ = new Vector<DangeonTool>();
		public static Vector<FixEvent> eventData_ = new Vector<FixEvent>();
		public static Vector<int[]> comeBandReserv_ = new Vector<int[]>();
		public static Vector<int[]> areaAnimalAmount_ = new Vector<int[]>();
		public static Vector<int[]> areaFishCount_ = new Vector<int[]>();
		public static Vector<int[]> areaMenuTouchList_ = new Vector<int[]>();
		/// <summary>
		/// Entries are {x, y, area product id} records appended by MakeAnimalOKIcon.
		/// </summary>
		public static Vector<int[]> animalOkMass_ = new Vector<int[]>();
		public static Vector<int[]> tempAnimalVec_ = new Vector<int[]>();
		public static Vector<CompItem> haveCompItemTemp_ = new Vector<CompItem>();
		public static Vector<Item> showHaveItem_ = new Vector<Item>();
		public static Vector<Block> blockList = new Vector<Block>();
		public static Vector<Block> blockList2 = new Vector<Block>();
		/// <summary>
		/// These two start null, unlike the other lists, so readers must handle null.
		/// </summary>
		public static Vector<Block> touchBlockList_ = null;
		public static Vector<Block> touchUpBlockList_ = null;
		public static int allCloud_ = 0;
		public static int allEgg_ = 0;
		public static int animalAmountSum_ = 0;
		public static int areaAmountSum_ = 0;
		public static int[] allAnimalAmountList_ = new int[0];
		public static int[][] allAnimalSummonData_ = new int[0][];
		/// <summary>
		/// SetSummonableAnimal ignores kinds outside this length; InitSetFirstSummonableAnimal
		/// reads animalData_ at each index.
		/// </summary>
		public static bool[] summonOKAnimalList_ = new bool[0];
		public static int karugamoParentAmount_ = 0;
		public static int totalAnimalProductId_ = 0;
		public static int totalBbsDataProductId_ = 0;
		public static int totalChipProductId_ = 0;
		public static int totalDangeonToolProductId_ = 0;
		public static int totalEventAreaProductId_ = 0;
		public static int totalHumanProductId_ = 0;
		public static int areaProductId_ = 0;

		// 所持・発見・ロック
		public static int[] haveAreaAll_ = new int[0];
		public static int[] haveBlockAll_ = new int[0];
		public static int[] haveChipAll_ = new int[0];
		public static int[] haveItemAll_ = new int[0];
		/// <summary>
		/// Ten road flags; InitHaveRoad leaves only index 0 owned.
		/// </summary>
		public static bool[] haveRoad_ = new bool[10];
		public static int[] blockLvAll_ = new int[0];
		public static int[] blockExpAll_ = new int[0];
		/// <summary>
		/// Built once during static initialization; MakeBlockLvExpTable reads no other field, so
		/// its place among the initializers does not matter.
		/// </summary>
		public static int[] blockLvExpTable = MakeBlockLvExpTable();
		public static bool[] blueprintFlag_ = new bool[0];
		public static bool[] discoverAreaList_ = new bool[0];
		/// <summary>
		/// The only discovery list sized up front, by Block.KIND_ALL; SetDiscoverBlock ignores
		/// kinds outside it.
		/// </summary>
		public static bool[] discoverBlockList_ = new bool[Block.KIND_ALL];
		public static bool[] discoverChipList_ = new bool[0];
		public static bool[] discoverJobList_ = new bool[0];
		public static bool[] discoverVehicleList_ = new bool[0];
		/// <summary>
		/// Holds 200 job slots; CheckAddVehicleResearch skips job ids at or beyond that.
		/// </summary>
		public static int[] jobVehicleExp_ = new int[200];
		/// <summary>
		/// GetLockArea returns false outside this array, so an unknown area reads as unlocked.
		/// </summary>
		public static bool[] lockAreaList_ = new bool[0];
		public static bool[] lockChipList_ = new bool[0];
		public static bool[] chipNewFlag_ = new bool[0];
		public static int[] chipOrder = new int[0];
		public static bool[] chipParkExistList_ = new bool[0];
		public static int[] chipUnlockCount_ = new int[0];
		public static int[] existChipKindAmount_ = new int[0];
		public static bool[] nowHumanExist_ = new bool[0];
		public static int[] charaComerFlag_ = new int[0];
		public static bool enableComerFlag_ = true;
		/// <summary>
		/// Rod tiers; GetEnableRodId returns the highest enabled index.
		/// </summary>
		public static bool[] enableRod_ = new bool[5];
		public static bool[] enableSyaberu_ = new bool[3];
		public static bool enableGather_ = false;
		public static bool[] enableDigTool_ = new bool[5];
		/// <summary>
		/// Eight flags; SetMenuEnableFlag and GetMenuEnableFlag index them directly, so ids must be
		/// 0 to 7.
		/// </summary>
		public static bool[] menuEnableFlag_ = new bool[8];
		public static bool[] ExEventFlag_ = new bool[48];
		public static bool[] endEvent_ = new bool[100];
		public static int[][] bandPermitFlag_ = new int[0][];
		public static int[] areaNew_ = new int[0];
		public static int[] buildCategoryNew_ = new int[10];
		public static bool[] challengeNew_ = new bool[CONTEST_NEW_ALL];
		public static bool[] contestNew_ = new bool[CONTEST_NEW_ALL];
		/// <summary>
		/// Per-investment state: 0 not yet offered, 1 offered (set by SetInvestAvailable_), 2
		/// completed (set by DoInvestDevelop), and PROGRESS_START or above while running.
		/// </summary>
		public static int[] investAvailable_ = new int[0];
		public static int[] investAvailableIdOrder_ = new int[0];
		public static int[] nowInvestIdOrder_ = new int[0];
		/// <summary>
		/// Raised on the first unlock and cleared by DeleteNewInvest; CheckNewInvestExist counts a
		/// flag only while the state is 1.
		/// </summary>
		public static bool[] newFlagInvest_ = new bool[0];
		/// <summary>
		/// SetResearchAvailable_ uses states 0 and 1 here the same way as for investments.
		/// </summary>
		public static int[] researchAvailable_ = new int[0];
		public static int[] researchAvailableIdOrder_ = new int[0];
		public static int[] nowResearchIdOrder_ = new int[0];
		public static bool[] newFlagResearch_ = new bool[0];

		// 図鑑
		public static bool[] zukanItem_ = new bool[300];
		/// <summary>
		/// All four Zukan lists are cleared together by InitAllZukan.
		/// </summary>
		public static bool[] zukanPlant_ = new bool[300];
		public static bool[] zukanPlay_ = new bool[300];
		public static bool[] spotZukan_ = new bool[100];

		// 月次データ・成績
		public static int monthHeal_ = 0;
		/// <summary>
		/// Each is zeroed by InitMonthDataAll and grows only through its matching AddMonth method.
		/// </summary>
		public static int monthIncome_ = 0;
		public static int monthSatisfy_ = 0;
		public static int monthVisitor_ = 0;
		public static int monthNewsFrame_ = 0;
		public static int[] saveDataEx_ = new int[30];
		public static int[] allAwardResult_ = new int[10];
		public static int allCouncourAmount_ = 0;
		public static int nowConcourLv_ = 0;
		public static int coucourWinCount_ = 0;
		public static int challengeClearCount_ = 0;
		/// <summary>
		/// When set, UpdateNowChallenge grants the reward even if the result flag reports failure,
		/// then clears it.
		/// </summary>
		public static bool challengeClearForce_ = false;
		public static bool dontChallenge_ = false;
		public static int dontChallengeCount_ = 0;
		/// <summary>
		/// Holds the running challenge; UpdateNowChallenge does nothing while its kind_ is
		/// KIND_NONE and installs a fresh Challenge after each finished one.
		/// </summary>
		public static Challenge nowChallenge_ = new Challenge();
		/// <summary>
		/// Both are -1 when nothing is placed, and UpdateNowChallenge resets both to -1 when a
		/// challenge ends.
		/// </summary>
		public static int nowChallengeEgg_ = -1;
		public static int nowChallengeNaegi_ = -1;
		/// <summary>
		/// Set through SetEggMode and SetNaegiMode; while either is true, UpdateNowChallenge
		/// returns before advancing time.
		/// </summary>
		public static bool nowSetChallengeEgg_ = false;
		public static bool nowSetChallengeNaegi_ = false;
		public static string tempTermChipName_ = string.Empty;
		public static bool nowFever_ = false;
		public static int passBoost_ = 0;
		public static int entranceFee_ = 0;
		public static string entranceFeeStr_ = string.Empty;
		public static int wanpakuMedal_ = 0;
		public static string wanpakuName_ = "わんぱくメダル";
		public static int digPoint_ = 0;
		public static string digName_ = "掘りポイント";
		public static int rabbitCome_ = 0;
		public static int exeAura_ = 0;
		public static bool kaerenai_ = false;
		public static bool auraShowUp_ = false;
		public static int firstExplore_ = 0;
		public static bool drawInterestFlag_ = false;
		public static bool drawAllBlockStatusFlag_ = false;
		public static bool changeDebugChipMap_ = false;
		public static int changeDebugChipMapVal_ = 0;
		public static string[][] FUKIDASHI_DATA = new string[0][];

		// 評判
		public static int nowSouhyouType_ = 0;
		public static bool souhyouNow_ = false;
		public static bool souhyouLvUp_ = false;
		public static int souhyouEndFrame_ = 0;
		public static int drawSouhyouFrame_ = 0;
		public static int drawSouhyouHanabiFrame_ = 0;
		public static bool showSouhyou_ = false;

		// 時間・客
		public static int timeControl_ = 0;
		public static int summonCustomerWait_ = 0;
		public static int summonCustomerFeverWait_ = 0;
		public static int suzumeShowAmount_ = 0;
		public static bool autoSave_ = false;
		public static bool updateTopBar_ = false;
		public static bool showMoney_ = true;
		public static int offYear_ = -1;
		public static int offMonth_ = -1;
		public static int offHour_ = -1;
		public static int offMinute_ = -1;
		public static int offMoney_ = -1;
		public static int offSeason_ = -1;
		public static int forceX_ = -1;
		public static int forceY_ = -1;
		public static int nowPursuitHumanProductId_ = -1;
		public static bool bombInArea = false;
	}
}
