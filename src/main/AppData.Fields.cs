/*
 * Gathers the game's shared constants, resources, data tables and save areas into one AppData,
 * reached through GetInstance, which builds the single instance and its three forms on first use.
 * Constants give each period's time per frame and passer cap, sprite (SEB) numbers in each
 * resource manager, Z-sort object kinds, effect array slots, and effect types aliased from
 * EffectSetting. Private builders fill the motion and scale tables and the default save arrays
 * during initialization. Those defaults seed the Property saves held in sysSave_ and save_. Static
 * tables are shared by every caller, while per-game state lives on the instance.
 */
using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.util;
using form;
using EffectSetting = data.effect.EffectSetting;

namespace main
{
	//!
	//! @brief アプリケーションデータ (定数・リソース・データテーブル・セーブ領域)
	//!
	public partial class AppData
	{
		// ---- 時間帯ごとの1フレームで進む時間 ----
		public const int EARLY_MORNING_FRAME_TIME = 40;
		public const int MORNING_FRAME_TIME = 36;
		public const int AFTERNOON_FRAME_TIME = 36;
		public const int OKASHI_FRAME_TIME = 40;
		public const int EVENING_FRAME_TIME = 40;
		public const int NIGHT_FRAME_TIME = 60;
		/// <summary>
		/// CLOSE_FRAME_TIME is ten times the early-morning step of 40, so a closed period covers
		/// the same span in a tenth of the frames.
		/// </summary>
		public const int CLOSE_FRAME_TIME = 400;

		// ---- 時間帯ごとの通行人の最大数 ----
		public const int EARLY_MORNING_PASSER_COUNT = 3;
		public const int MORNING_PASSER_COUNT = 8;
		public const int AFTERNOON_PASSER_COUNT = 10;
		public const int EVENING_PASSER_COUNT = 6;
		public const int NIGHT_PASSER_COUNT = 2;
		/// <summary>
		/// As a maximum, a count of 0 lets no passer appear while the park is closed.
		/// </summary>
		public const int CLOSE_PASSER_COUNT = 0;
		//! 通行人が入園する判定(0～99の乱数がこれ以上なら入園)
		public const int PASSER_RATIO = 70;

		//! 未使用
		public const int UNUSE = -1;

		/// <summary>
		/// Copied from GameDefines once, when the type is initialized.
		/// </summary>
		public static readonly string SITE_URL = GameDefines.URL_SITE;
		/// <summary>
		/// Unlike the neighbouring fields this is neither const nor readonly, so it can be
		/// reassigned at run time.
		/// </summary>
		public static string YEN_STR_LAN = "Ｇ";

		// ---- 色 ----
		public static readonly int COLOR_BLACK = Graphics.GetColorOfRGB(0, 0, 0);
		/// <summary>
		/// These colors are packed by Graphics.GetColorOfRGB when the type is initialized, which is
		/// why they are static readonly rather than const.
		/// </summary>
		public static readonly int COLOR_BLUE = Graphics.GetColorOfRGB(0, 0, 255);
		public static readonly int COLOR_TEXT_BLACK = Graphics.GetColorOfRGB(51, 51, 51);
		public static readonly int COLOR_TEXT_RED = Graphics.GetColorOfRGB(230, 30, 30);
		public static readonly int COLOR_TEXT_BLUE = Graphics.GetColorOfRGB(34, 34, 255);
		public static readonly int COLOR_SELECT_FILL = Graphics.GetColorOfRGB(255, 230, 150);

		// ---- 季節 (resCom_ 52番のフレーム) ----
		public const int SEASON_SPRING = 0;
		public const int SEASON_SUMMER = 1;
		public const int SEASON_AUTUMN = 2;
		public const int SEASON_WINTER = 3;

		// ---- resCom_ のSEB番号 ----
		public const int RESCOM_SEB_NUM_14 = 29;
		public const int RESCOM_SEB_NUM_GET_MONEY = 36;
		public const int RESCOM_SEB_NUM_06_RED = 38;
		public const int RESCOM_SEB_NUM_05_GREEN = 39;
		public const int RESCOM_SEB_CHIP_NUM_1 = 40;
		public const int RESCOM_SEB_BASE_ICON = 41;
		public const int RESCOM_SEB_PROGRESS_PARTS = 42;
		public const int RESCOM_SEB_POPUP_FRAME = 43;
		public const int RESCOM_SEB_HASEN = 44;
		public const int RESCOM_SEB_MINI_KAKERU = 45;
		public const int RESCOM_SEB_COMP_UP = 46;
		public const int RESCOM_SEB_THRASH = 47;
		public const int RESCOM_SEB_OCCUR_SPOT_MASU = 48;
		public const int RESCOM_SEB_NO_PARAM_SHADOW = 49;
		public const int RESCOM_SEB_INFO_BASE_FRAME = 50;
		public const int RESCOM_SEB_CHIP_DETAIL_GAUGE = 51;
		public const int RESCOM_SEB_CHIP_DETAIL_BASE = 53;
		public const int RESCOM_SEB_RARE_STAR_2 = 54;
		/// <summary>
		/// The block is ordered by name, not by value (20 follows 54, 131 follows 280), so search
		/// the whole block for a number before reusing it.
		/// </summary>
		public const int RESCOM_SEB_COMP = 20;
		public const int RESCOM_SEB_NUMBER00_RED = 90;
		public const int RESCOM_SEB_DIG_BUTTON = 105;
		public const int RESCOM_SEB_MATERIAL_INFO = 150;
		public const int RESCOM_SEB_CHIP_INFO_POPUP = 160;
		public const int RESCOM_SEB_NUM_BBS_WHITE = 165;
		public const int RESCOM_SEB_EGG_HISYO = 166;
		public const int RESCOM_SEB_MAKE_WINDOW_2 = 170;
		public const int RESCOM_SEB_NUMBER00_GREEN = 172;
		public const int RESCOM_SEB_ICON_PLUS = 180;
		public const int RESCOM_SEB_NUM_EXP = 120;
		public const int RESCOM_SEB_NUM_14_BLUE = 190;
		public const int RESCOM_SEB_NUM_14_RED = 191;
		public const int RESCOM_SEB_SPOT_LIGHT = 197;
		public const int RESCOM_SEB_ICON_TOROFI = 200;
		public const int RESCOM_SEB_CONCOUR_LONG_FUKIDASHI = 220;
		public const int RESCOM_SEB_CHIP_DETAIL_FRAME = 230;
		public const int RESCOM_SEB_LV_MINI_2 = 240;
		public const int RESCOM_SEB_AREA_INFO_FRAME = 255;
		public const int RESCOM_SEB_TOP_MINI_INFO = 280;
		public const int RESCOM_SEB_RANKING_SITAJI = 131;
		public const int RESCOM_SEB_DIFFICULT_STAR = 130;
		public const int RESCOM_SEB_MEDAL_FRAME = 140;

		// ---- resGame_ のSEB番号 ----
		public const int GAUGE_MAX_WIDTH = 84;
		/// <summary>
		/// GAUGE_MAX_WIDTH above is a width, not an SEB number, despite its place in this block.
		/// </summary>
		public const int RESGAME_SEB_WALL_SELECT = 100;
		public const int RESGAME_SEB_WALL_SELECT_FRONT = 101;
		public const int RESGAME_SEB_ROAD_WALL_SELECT_FRONT_DRAG = 104;
		public const int RESGAME_SEB_EFFECT_ERECT_FLAG = 105;
		public const int RESGAME_SEB_PLANT_SETTING_POINT = 106;
		public const int RESGAME_SEB_SELECT_PLANT_BASE = 107;
		public const int RESGAME_SEB_LAND_SELECT = 108;
		public const int RESGAME_SEB_LAND_SELECT_STOP = 109;
		public const int RESGAME_SEB_AREA_INFO_FRAME = 110;
		public const int RESGAME_SEB_BLOCK_TILE_FRONT = 111;
		//! 植物画像の境界(これ未満の番号は +300 した画像を使う)
		public const int RESGAME_AREA_BOUNDARY_BASE = 500;

		// ---- resChip_ のSEB番号 ----
		public const int RESCHIP_SEB_STONE = 55;

		// ---- Zソート描画オブジェクトの種類 (gameObjectPool_[n][0]) ----
		public const int GAMEOBJ_ROAD_OUT_AREA = 1;
		/// <summary>
		/// Kind numbers skip 15, 18 to 20, 22, 24, 27 and 32; a new kind must not take a value
		/// already listed here.
		/// </summary>
		public const int GAMEOBJ_CURSOR_SIDE = 2;
		public const int GAMEOBJ_CURSOR_FRONT = 3;
		public const int GAMEOBJ_ROAD_SET_IMG = 4;
		public const int GAMEOBJ_BLOCK = 5;
		public const int GAMEOBJ_ITEM = 6;
		public const int GAMEOBJ_BLOCK_SET_IMG = 7;
		public const int GAMEOBJ_TOOL = 8;
		public const int GAMEOBJ_HUMAN = 9;
		public const int GAMEOBJ_SELECT_PLANT = 10;
		public const int GAMEOBJ_CURSOR = 11;
		public const int GAMEOBJ_CHIP = 12;
		public const int GAMEOBJ_CHIP_INFO = 13;
		public const int GAMEOBJ_BLOCK_TILE_FRONT = 14;
		public const int GAMEOBJ_CHARACTER = 16;
		public const int GAMEOBJ_CHIP_ROAD = 17;
		public const int GAMEOBJ_CHIP_SET_IMG = 21;
		public const int GAMEOBJ_HUMAN_SHADOW = 23;
		public const int GAMEOBJ_CURSOR_LAND = 25;
		public const int GAMEOBJ_ADD_SE_ATACK = 26;
		public const int GAMEOBJ_POINT_HP = 28;
		public const int GAMEOBJ_SET_CURSOR = 29;
		public const int GAMEOBJ_HP_GAUGE = 30;
		public const int GAMEOBJ_EFFECT_ERECT_FLAG = 31;
		public const int GAMEOBJ_SET_CURSOR_ROAD = 33;
		public const int GAMEOBJ_ADD_SE_DEFENSE = 34;

		// ---- エフェクト (effect_ の要素 float[] の添字) ----
		public const int EFFECT_TYPE = 0;
		/// <summary>
		/// With EFFECT_LENGTH at 12, a saved effect keeps slots 0 to 11, which covers
		/// EFFECT_EXTEND4 at 6 and EFFECT_EXTEND2 at 10.
		/// </summary>
		public const int EFFECT_COUNT = 3;
		public const int EFFECT_EXTEND4 = 6;
		public const int EFFECT_EXTEND2 = 10;
		//! 保存するエフェクトの長さ (動物に投げる演出の人のIDまで)
		public const int EFFECT_LENGTH = 12;

		// ---- エフェクトの種類 (DrawEffect / UpdateEffect が扱う EffectSetting の種類) ----
		public static readonly int EFFECTTYPE_HANABI = EffectSetting.EFF_EXPLODE;
		/// <summary>
		/// These aliases are static readonly, not const, so they cannot be switch case labels;
		/// compare them with if/else.
		/// </summary>
		public static readonly int EFFECTTYPE_SUMMON_HANABI = EffectSetting.EFF_MULTI_EXPLODE;
		public static readonly int EFFECTTYPE_KIRAKIRA = EffectSetting.EFF_SUIRYU;
		public static readonly int EFFECTTYPE_KIRAKIRA_NUM = EffectSetting.EFF_BLOCK_HAPPEN;
		public static readonly int EFFECTTYPE_GETMONEY = EffectSetting.EFF_GET_MONEY;
		public static readonly int EFFECTTYPE_ADD_CHIP_BASEPARAM = EffectSetting.EFF_GET_CHIP;
		public static readonly int EFFECTTYPE_GETSCORE = EffectSetting.EFF_GET_SCORE;
		public static readonly int EFFECTTYPE_ADD_CHIP_EXP = EffectSetting.EFF_GET_APPOINT_PRESCRIPTION;
		public static readonly int EFFECTTYPE_ADDSTATUS = EffectSetting.EFF_VOTE;
		public static readonly int EFFECTTYPE_HEART = EffectSetting.EFF_LIGHT;
		public static readonly int EFFECTTYPE_ONPU = EffectSetting.EFF_DARK;
		public static readonly int EFFECTTYPE_ADD_GENERATE_PLANT = EffectSetting.EFF_MAX_ROSEEN;
		public static readonly int EFFECTTYPE_OCCUR_SPOT = EffectSetting.EFF_TENTACLE_WAIT;
		public static readonly int EFFECTTYPE_OCCUR_ZONE = EffectSetting.EFF_TENTACLE_FIXED;
		public static readonly int EFFECTTYPE_CHIP_FUKIDASHI = EffectSetting.EFF_WATER_MINE;
		public static readonly int EFFECTTYPE_LEVELUP = EffectSetting.EFF_ADD_LOVE;
		public static readonly int EFFECTTYPE_GETITEM = EffectSetting.EFF_GET_ITEM;
		public static readonly int EFFECTTYPE_DAMAGE = EffectSetting.EFF_WIN_MES;
		//! 落石の予兆 (描画せずカウントダウンのみ)
		public const int EFFECTTYPE_ROCKFALL_SIGN = 2;
		public static readonly int EFFECTTYPE_SUBPARAM = EffectSetting.EFF_QUESTIONICON;
		public static readonly int EFFECTTYPE_MEDAL_GET = EffectSetting.EFF_HOTMASU;
		public static readonly int EFFECTTYPE_DIGUP = EffectSetting.EFF_WHOLEFLASH;
		public static readonly int EFFECTTYPE_RECOVER_GET = EffectSetting.EFF_GET_BLOCK;
		public static readonly int EFFECTTYPE_CHIP_GET = EffectSetting.EFF_GET_CHIP1;
		public static readonly int EFFECTTYPE_BLOCK_SMOKE = EffectSetting.EFF_ITEM_BALLOON;
		public static readonly int EFFECTTYPE_SET_CHIP = EffectSetting.EFF_CHIP_SPAWN;
		public static readonly int EFFECTTYPE_SET_BLOCK = EffectSetting.EFF_BLOCK_SPAWN;
		public static readonly int EFFECTTYPE_CHIP_SPOT = EffectSetting.EFF_MARKER;
		public static readonly int EFFECTTYPE_FLYING_OBJECT = EffectSetting.EFF_TIMER_ZERO;

		//! レベルアップ表示の上昇量
		public static readonly int[] LVUP_MOVE = { 8, 6, 5, 4, 3, 2, 2, 1, 1, 0, 0 };
		//! お金獲得表示の上昇量
		public float[] moneyMove_ = MakeMoveTable(40, 10, 0.6f);
		//! スコア表示の上昇量
		public float[] scoreMove_ = MakeMoveTable(40, 8, 0.5f);
		//! アイテム取得時の拡大率
		public float[] scaledFrame_ = MakeScaleTable(30);

		// ---- サウンド ----
		//! BGMとして扱うサウンド番号 (PlayBgm の番号 → サウンド番号)
		public static readonly int[] BGM = { 0, 1, 2, 3, 4, 5 };
		//! 効果音
		public enum SE
		{
			GLASS_1 = 11,
			GLASS_2 = 12,
		}

		//! レコードストアごとのレコードのファイル名 [ストア][レコード] (レコード i は "i.bin")
		public static readonly string[][] RSFILENAMESS = new string[][]
		{
			MakeRecordFileNames(15),
			MakeRecordFileNames(22)
		};

		//! ソフトキーのラベル
		public static readonly string[] softLabels_ =
		{
			"", "戻る", "終了", "決定", "ﾒﾆｭｰ", "はい", "いいえ", "次へ", "閉じる", "OK",
			"ｻｲﾄ", "復元", "名前変更", "送信", "ｾｰﾌﾞ", "購入", "中止", "次頁", "前頁", "全回収",
			"詳細", "確認", "切替", "選択", "ﾍﾟｰｼﾞ", "追跡", "一覧", "並替", "逃がす", "ﾍﾙﾌﾟ",
			"設定", "ｽｷｯﾌﾟ"
		};

		//! 施設で使われる吹き出し
		public static Vector<string> useChipFukidashi_ = new Vector<string>();

		// ---- 乱数 ----
		public static JRandom random = new JRandom();
		/// <summary>
		/// Two separate generators; drawing from one does not advance the other.
		/// </summary>
		public static JRandom random_ = new JRandom();

		// ---- フォーム ----
		public BootForm frmBoot_;
		public TitleForm frmTitle_;
		public GameForm frmGame_;

		//! プラットフォーム名 (エラー送信用)
		public string platform_ = ext.util.Lib.GetPlatform();

		// ---- リソース ----
		public ResourceManager resCom_;
		public ResourceManager resGame_;
		public ResourceManager resSelect_;
		public ResourceManager resTitle_;
		public ResourceManager resEvent_;
		public ResourceManager resBlock_;
		public ResourceManager resAnimal_;
		public ResourceManager resChip_;
		public ResourceManager resChipOrg_;
		public ResourceManager resEnemy_;
		public ResourceManager resBody_;
		public ResourceManager resHead_;
		public ResourceManager resEffect_;
		public ResourceManager resVehicle_;
		public ResourceManager resItem_;
		public ResourceManager resChara_;
		public ResourceManager resSound_;

		// ---- テキスト ----
		public string[] manualTexts_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;
		public string[] characterSource_;
		public string[] jobSource_;

		// ---- データテーブル ----
		public static Vector<Assets.Scripts.data.Talk> talkData_ = new Vector<Assets.Scripts.data.Talk>();
		/// <summary>
		/// These tables are static and null until assigned, so every AppData sees the same loaded
		/// data.
		/// </summary>
		public static data.Chip[] chipData_;
		public static data.Vehicle[] vehicleData_;
		public static data.BaseMainSkill[] baseMainSkillData_;
		public static data.BaseSubSkill[] baseSubSkillData_;
		public static data.LandMark[] landmarkData_;
		public static data.Block[] blockData_;
		public static Assets.Scripts.data.BlockPrefix[] blockPrefixData_;
		public static Assets.Scripts.data.Award[] awardData_;
		public static data.Item[] itemData_;
		public static Assets.Scripts.data.CompItem[] compItemData_;
		public static Assets.Scripts.data.Rival[] rivalData_;
		public static Assets.Scripts.data.Area[] areaData_;
		public static data.Animal[] animalData_;
		public static Assets.Scripts.data.Challenge[] challengeData_;
		public static Assets.Scripts.data.Band[] bandData_;
		public static Assets.Scripts.data.Invest[] investData_;
		public static Assets.Scripts.data.Research[] researchData_;
		public static Assets.Scripts.data.BBSData[] questData_;
		public static Assets.Scripts.data.BBSData[] laboData_;
		public static data.Character[] characters_;
		public static data.Job[] jobData_;

		//! 会話の本文 (talkData_ の並び順)
		public string[] talks_
		{
			// Builds a new array on every read, so cache the result in loops; index i matches
			// talkData_ element i.
			get
			{
				// An empty talkData_ gives an empty array, not null.
				string[] ret = new string[talkData_.Size()];
				for (int i = 0; i < ret.Length; i++)
				{
					ret[i] = talkData_.ElementAt(i).text_;
				}
				return ret;
			}
		}

		// ---- セーブデータ ----
		//! システムセーブの既定値 (名前, int, long, 文字列, バイナリ)
		public static readonly string defSysSaveP_ = "system";
		/// <summary>
		/// Both int default sets come from builders that set only a few slots; all other slots stay
		/// 0.
		/// </summary>
		public static readonly int[] defSysSaveI_ = MakeDefSysSaveInts();
		/// <summary>
		/// Four long slots, all zero.
		/// </summary>
		public static readonly long[] defSysSaveL_ = new long[4];
		public static readonly string[] defSysSaveS_ = MakeEmptyStrings(12);
		/// <summary>
		/// Slots hold empty strings and zero-length arrays rather than null. readonly fixes only
		/// the array references; their elements can still be written.
		/// </summary>
		public static readonly byte[][] defSysSaveB_ = MakeEmptyBins(16);
		//! ゲームセーブの既定値 (名前, int, long, 文字列, バイナリ)
		public static readonly string defSaveP_ = "save";
		public static readonly int[] defSaveI_ = MakeDefSaveInts();
		public static readonly long[] defSaveL_ = new long[4];
		public static readonly string[] defSaveS_ = MakeEmptyStrings(4);
		public static readonly byte[][] defSaveB_ = MakeEmptyBins(14);

		//! システムセーブ
		public Property sysSave_;
		//! ゲームセーブ (ゲーム中以外は null)
		public Property save_;
		//! 現在のセーブスロット
		public int currentSaveSlot_;
		//! セーブ処理の進行位置 (エラー調査用)
		public int saveLine_;

		// ---- ゲームの状態 ----
		public SecureLong secureMoney_ = new SecureLong(0L);
		/// <summary>
		/// Both counters start at zero for a new instance.
		/// </summary>
		public SecureLong secureUserCount_ = new SecureLong(0L);
		public int gouseiLv_;
		public int gouseiExp_;
		/// <summary>
		/// Static, unlike its neighbours, so the value is shared rather than kept per instance.
		/// </summary>
		public static int gouseiLvUpFrame_;
		public int challengeClearCount_;
		public int questClearCount_;
		public int laboClearCount_;
		public int investClearCount_;
		//! 一度だけ実行する処理のフラグ
		public bool[] flagList_ = new bool[3];
		//! 発生可能なイベント
		public bool[] enableEventList_ = new bool[20];

		//! エフェクト
		public Vector<float[]> effect_ = new Vector<float[]>();
		//! ポップアップ
		public Vector<Popup> popupBuffer_ = new Vector<Popup>();
		//! Zソート描画オブジェクト {種類, ID, 深度, 値1, 値2, x, y, フェードイン, 追加情報}
		public int[][] gameObjectPool_ = new int[0][];
		/// <summary>
		/// gameObjectPool_ starts with zero rows, so it must be grown before any entry is written.
		/// </summary>
		public int gameObjectPoolIndex_;

		private static AppData instance_;

		/// <summary>
		/// Lazily creates the single instance.
		/// </summary>
		public static AppData GetInstance()
		{
			if (instance_ == null)
			{
				instance_ = new AppData();
				// instance_ is assigned before the forms are built, so a form constructor that
				// calls GetInstance gets this same object rather than creating another, though its
				// form fields may still be null at that moment.
				instance_.frmBoot_ = new BootForm();
				instance_.frmTitle_ = new TitleForm();
				instance_.frmGame_ = new GameForm();
			}
			return instance_;
		}

		/// <summary>
		/// Fills the first moveFrames entries with steps falling linearly and leaves the rest at 0.
		/// moveFrames must not exceed length, or the loop indexes past the array. LVUP_MOVE is
		/// instead written out by hand and its entries add up to 32.
		/// </summary>
		private static float[] MakeMoveTable(int length, int moveFrames, float step)
		{
			float[] ret = new float[length];
			for (int i = 0; i < moveFrames; i++)
			{
				// For moneyMove_ (40, 10, 0.6): ret[0] = 10 × 0.6 = 6.0, ret[9] = 0.6, and ret[10]
				// to ret[39] stay 0, a rise of 33 in total. For scoreMove_ (40, 8, 0.5) the steps
				// run from 4.0 down to 0.5.
				ret[i] = (moveFrames - i) * step;
			}
			return ret;
		}

		private static float[] MakeScaleTable(int length)
		{
			float[] ret = new float[length];
			for (int i = 0; i < length; i++)
			{
				// Grows by 0.05 per frame: ret[0] = 1.0, ret[10] = 1.5, and for length 30, ret[29]
				// = 2.45.
				ret[i] = 1.0f + i * 0.05f;
			}
			return ret;
		}

		//! [12] 応募しているコンクール (-1: なし)
		private static int[] MakeDefSaveInts()
		{
			// 32 ints, all zero except the slot set just below.
			int[] ret = new int[32];
			ret[12] = -1;
			return ret;
		}

		/// <summary>
		/// 20 ints: slot 0 is 300, slots 3 and 4 are 3, slots 6 to 9 are -1, and the rest are 0.
		/// </summary>
		private static int[] MakeDefSysSaveInts()
		{
			int[] ret = new int[20];
			ret[0] = 300;
			ret[3] = 3;
			ret[4] = 3;
			// The loop stops before 10, so slot 10 stays 0.
			for (int i = 6; i < 10; i++)
			{
				ret[i] = -1;
			}
			return ret;
		}

		/// <summary>
		/// Names are the index plus ".bin", so both stores reuse the same names ("0.bin" is in
		/// each). Store 0 runs to "14.bin" and store 1 to "21.bin".
		/// </summary>
		private static string[] MakeRecordFileNames(int length)
		{
			string[] ret = new string[length];
			for (int i = 0; i < length; i++)
			{
				ret[i] = i + ".bin";
			}
			return ret;
		}

		/// <summary>
		/// Fills the slots with string.Empty so that readers of the defaults do not meet null.
		/// </summary>
		private static string[] MakeEmptyStrings(int length)
		{
			string[] ret = new string[length];
			for (int i = 0; i < length; i++)
			{
				ret[i] = string.Empty;
			}
			return ret;
		}

		/// <summary>
		/// Each slot gets its own zero-length array, so no two slots share one instance.
		/// </summary>
		private static byte[][] MakeEmptyBins(int length)
		{
			byte[][] ret = new byte[length][];
			for (int i = 0; i < length; i++)
			{
				ret[i] = new byte[0];
			}
			return ret;
		}
	}
}
