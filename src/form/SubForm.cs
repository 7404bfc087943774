/*
 * Holds the shared state and the setup and drawing logic for SubForm, where one integer, type_,
 * decides how an instance behaves. The factory methods create an instance, set type_ and fill in
 * dialog text and buttons through InitDialog. Init resets the per-opening counters. Depending on
 * type_, it then builds a menu list, clears a selection or recomputes game data. Draw places the
 * form using a per-type Y shift from configData_, centers it on screens larger than WALL_RIGHT_X,
 * registers a drag touch area for three types and hands the rest to _draw. Nearly every field is
 * static, so all SubForm instances share one set of values, and a value stays as it was unless
 * Init or other code resets it.
 */
using bririlin.unity.ui;
using System;
using bririlin.unity.form;

namespace form
{
    public partial class SubForm : MyFormBase
    {
        /// <summary>
        /// Like nearly every field below, this is static. One copy is shared by every SubForm
        /// instance and outlives the closing of a form. A value left behind by one form type is
        /// still there for the next one unless something resets it, as Init does for a few fields.
        /// </summary>
        public static bool adjustVoteFlag_ = false;

        public static int adjustVote_ = 0;

        /// <summary>
        /// Init sets this back to false whenever a TYPE_SUMMON_ANIMAL or TYPE_SUMMON_ANIMAL_DEF
        /// form is initialized, so it starts false each time one of those forms opens.
        /// </summary>
        public static bool animalSEPlayed_ = false;

        /// <summary>
        /// Init sets this back to false each time a TYPE_RANKING form is initialized. No other case
        /// in Init touches it.
        /// </summary>
        public static bool rankingSEPlayed_ = false;

        public static java.util.Vector<int[]> tConcSelectVec_ = new java.util.Vector<int[]>();

        public static bool closeWindowFlag_ = false;

        public static bool nowDialog_ = false;

        public static int tVal_4 = 0;

        public static bool nowSubMenuSelectOK_ = false;

        public static bool nowImprove_ = false;

        public static int nowGetDigPoint_ = 0;

        /// <summary>
        /// Starts at -1 rather than at a valid array index. Code that uses it as an index must
        /// check for that starting value first.
        /// </summary>
        public static int summonAnimalCategory_ = -1;

        public static int frameSkipSubForm_ = 1;

        public static int tEventWait = 30;

        public static int tChangeAnimalId_ = -1;

        public static int tChangeAnimalTime_ = -1;

        public static int tChangeAnimalCount_ = 0;

        /// <summary>
        /// Table of 28 integers, readable at indexes 0 to 27. An index outside that range throws
        /// IndexOutOfRangeException, so any computed index must stay within it.
        /// </summary>
        public static int[] tChangeFrame = new int[]
        {
            0,
            0,
            0,
            0,
            0,
            0,
            1,
            1,
            1,
            2,
            2,
            2,
            4,
            8,
            1600,
            6000,
            60,
            60,
            5,
            5,
            7,
            8,
            9,
            10,
            15,
            25,
            50,
            100
        };

        /// <summary>
        /// Four flags, indexes 0 to 3, all false when the static fields are initialized.
        /// </summary>
        public static bool[] deleteCategoryNew_ = new bool[4];

        public static int showMainMenuVal_ = -1;

        public static int showMainMenuFrame_ = -1;

        public static int showSubMenuVal_ = -1;

        public static int animalSortType_ = 0;

        public static java.util.Vector<game.Human> nowComeHumans_ = new java.util.Vector<game.Human>();

        public static int staticFrame_ = 0;

        public static bool nowJobChangeSuccess = false;

        public static bool nowJobSame = false;

        public static bool nowJobGenderOut = false;

        public static bool nowJobAgeOut = false;

        public static bool nowSummonAnimalSuccess_ = false;

        public static data.Job nowChallengeJob = new data.Job();

        public static game.Human nowJobChangeHuman = new game.Human();

        /// <summary>
        /// Sized by data.LandMark.KIND_LANDMARK_ALL at static initialization, which gives one int
        /// per landmark kind from index 0 to KIND_LANDMARK_ALL - 1. The length stays fixed unless
        /// the field is reassigned.
        /// </summary>
        public static int[] baseSuggestList = new int[data.LandMark.KIND_LANDMARK_ALL];

        public static int tempEntryId_ = 0;

        public static int tempEntryLv_ = 0;

        public static int nowPage_ = 0;

        public static java.util.Vector<float[]> ResultEggObj_ = new java.util.Vector<float[]>();

        public static data.Animal ResultAnimal_ = null;

        public static int window2_offY_ = 0;

        public static int window2_offY_wait_count = 0;

        public static int subInfoSelect_ = 0;

        public static Assets.Scripts.data.BBSData nowBBSData_ = null;

        /// <summary>
        /// A single random source. Because it is static, every instance draws from the same
        /// sequence.
        /// </summary>
        private static java.util.JRandom random_ = new java.util.JRandom();

        public static int pageMaxNow_ = 0;

        public static int ARROR_WIDTH = 84;

        public static int equipSelect_ = 0;

        public static data.Chip nowDetailChip_ = new data.Chip();

        public static data.Block nowDetailBlock_ = new data.Block();

        public static bool invalidKey_ = false;

        /// <summary>
        /// One row per form type, indexed by type_. In Draw, column 2 of the row is added to the Y
        /// origin whenever the game form is form 0. Most rows hold 19 there, and a few rows hold
        /// 13, 3 or 0. Every type_ that Draw can see needs a row with at least three entries, or
        /// the lookup throws. One row has six entries instead of four.
        /// </summary>
        private static readonly int[][] configData_ = new int[][]
        {
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                14,
                1,
                3,
                1,
                0,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                19,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                22,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                25,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                24,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                22,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                28,
                1,
                19,
                0
            },
            new int[]
            {
                27,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                0,
                1
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                13,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            },
            new int[]
            {
                0,
                0,
                19,
                0
            },
            new int[]
            {
                0,
                1,
                19,
                0
            }
        };

        public static int nowSelect_ = 0;

        public static int boxOffY_ALL_ = 0;

        public static Assets.Scripts.data.Challenge nowSelectChallenge_ = null;

        public static data.Block nowSelectRoadBlock_ = null;

        public static java.util.Vector<float[]> makeUseObject_ = new java.util.Vector<float[]>();

        public static java.util.Vector<java.util.Vector<int>> makeUseHistoryKindList_ = new java.util.Vector<java.util.Vector<int>>();

        public static java.util.Vector<java.util.Vector<int>> makeUseHistoryTypeList_ = new java.util.Vector<java.util.Vector<int>>();

        /// <summary>
        /// EVENT_HAPPY to EVENT_END are the consecutive values 0 to 4. They are readonly rather
        /// than const, so they are read at run time and cannot serve as case labels in a switch.
        /// </summary>
        public static readonly int EVENT_HAPPY = 0;

        public static readonly int EVENT_UNHAPPY = 1;

        public static readonly int EVENT_QUEUE = 2;

        public static readonly int EVENT_TROPHY = 3;

        public static readonly int EVENT_END = 4;

        private static int jingle_ = -1;

        /// <summary>
        /// Index constants for one group. Each group (RESYOROKOBI_SEB_, RESKANASHIMI_SEB_,
        /// RESGYOURETSU_SEB_) numbers its entries from 0, so the _BG constant of every group is 0.
        /// </summary>
        private static readonly int RESYOROKOBI_SEB_BG = 0;

        private static readonly int RESYOROKOBI_SEB_CHARA = 1;

        private static readonly int RESYOROKOBI_SEB_NEWS_ICON = 2;

        private static readonly int RESYOROKOBI_SEB_CURTAIN00 = 3;

        private static readonly int RESYOROKOBI_SEB_STAGE00 = 4;

        private static readonly int RESYOROKOBI_SEB_BACK_PANEL = 5;

        private static readonly int RESKANASHIMI_SEB_BG = 0;

        private static readonly int RESKANASHIMI_SEB_CHARA = 1;

        private static readonly int RESGYOURETSU_SEB_BG = 0;

        /// <summary>
        /// CONFIG_PRIORITY to CONFIG_SE are the indexes 0 to 3 into the parallel CONFIG_ arrays
        /// below. Each of those arrays therefore needs exactly four entries in the same order.
        /// </summary>
        internal static readonly int CONFIG_PRIORITY = 0;

        internal static readonly int CONFIG_SPEED = 1;

        internal static readonly int CONFIG_BGM = 2;

        internal static readonly int CONFIG_SE = 3;

        /// <summary>
        /// Display names for the four settings. Each name passes through MyFormBase.LT when the
        /// static fields are initialized.
        /// </summary>
        internal static readonly string[] CONFIG_NAMES = new string[]
        {
            MyFormBase.LT("画面"),
            MyFormBase.LT("ｽﾋﾟｰﾄﾞ"),
            MyFormBase.LT("BGM"),
            MyFormBase.LT("効果音")
        };

        /// <summary>
        /// Choice labels for each setting. The first two settings get two labels each, and BGM and
        /// SE get empty arrays, so reading any label for those two throws.
        /// </summary>
        internal static readonly string[][] CONFIG_VALUE_NAMES = new string[][]
        {
            new string[]
            {
                MyFormBase.LT("速度優先"),
                MyFormBase.LT("描画優先")
            },
            new string[]
            {
                MyFormBase.LT("普通"),
                MyFormBase.LT("高速")
            },
            new string[0],
            new string[0]
        };

        /// <summary>
        /// One int per setting in CONFIG_NAMES order. Consecutive entries differ by 65536.
        /// </summary>
        internal static readonly int[] CONFIG_VALUES = new int[]
        {
            393216,
            458752,
            524288,
            589824
        };

        /// <summary>
        /// True for the two settings that have named choices and false for BGM and SE. It follows
        /// the same index order as the other CONFIG_ arrays.
        /// </summary>
        internal static readonly bool[] CONFIG_VALUE_REVERSE = new bool[]
        {
            true,
            true,
            false,
            false
        };

        /// <summary>
        /// Upper bound for each setting. The value is 2 for the two settings whose
        /// CONFIG_VALUE_NAMES rows hold two labels, which matches those row lengths, and 6 for BGM
        /// and SE, which have no labels.
        /// </summary>
        internal static readonly int[] CONFIG_VALUE_MAX = new int[]
        {
            2,
            2,
            6,
            6
        };

        public static bool reduceEffectBoost_ = true;

        /// <summary>
        /// Labels are not unique. For example, "改良" sits at indexes 2 and 27 and "掲示板" at 16 and
        /// 20, so an entry is identified by its index, not its text.
        /// </summary>
        public static string[] MENU_STR = new string[]
        {
            "作業員",
            "ｼｮｯﾌﾟ",
            "改良",
            "合成",
            "情報",
            "ｼｽﾃﾑ",
            "ﾀｲﾄﾙ",
            "セーブ",
            "設定変更",
            "遊び方",
            "ハイスコア",
            "ｹﾞｰﾑ終了",
            "建築",
            "完成",
            "作成",
            "ロード",
            "掲示板",
            "行事",
            "掘る",
            "施設",
            "掲示板",
            "研究",
            "投資",
            "お客一覧",
            "各種図鑑",
            "ﾚｸﾘｴｰｼｮﾝ",
            "全体情報",
            "改良",
            "交換市場",
            "遊び方",
            "施設一覧",
            "ﾌﾞﾛｯｸ",
            "所持ｱｲﾃﾑ",
            "スポット",
            "チャレンジ",
            "公園ｺﾝｸｰﾙ",
            "挑戦",
            "動物を呼ぶ",
            "ｱｲﾃﾞｱ",
            "招待",
            "開発",
            "行動",
            "研究",
            "続きから",
            "最初から",
            "削除する"
        };

        /// <summary>
        /// Init resets this static to 0 on every opening, whatever the form type.
        /// </summary>
        public static int scrollPageNow_ = 0;

        public static int scrollMax_ = 0;

        /// <summary>
        /// dev_zure_1 to dev_zure_6 each hold six offsets. In dev_zure_N, the first N entries are
        /// spaced 30 apart and centered on 0, and the rest are 0. For example, dev_zure_4 gives
        /// -45, -15, 15, 45, 0, 0, and dev_zure_1 is all zeros, so with one element the only offset
        /// is 0.
        /// </summary>
        public static int[] dev_zure_1 = new int[6];

        public static int[] dev_zure_2 = new int[]
        {
            -15,
            15,
            0,
            0,
            0,
            0
        };

        public static int[] dev_zure_3 = new int[]
        {
            -30,
            0,
            30,
            0,
            0,
            0
        };

        public static int[] dev_zure_4 = new int[]
        {
            -45,
            -15,
            15,
            45,
            0,
            0
        };

        public static int[] dev_zure_5 = new int[]
        {
            -60,
            -30,
            0,
            30,
            60,
            0
        };

        public static int[] dev_zure_6 = new int[]
        {
            -75,
            -45,
            -15,
            15,
            45,
            75
        };

        public static int jingleReserv_ = -1;

        public static java.util.Vector<game.Human> concInfoHuman_ = new java.util.Vector<game.Human>();

        public static Assets.Scripts.data.Award nowConcour_ = new Assets.Scripts.data.Award();

        public static int challengePlaySe = -1;

        public static Assets.Scripts.data.Challenge resultChallenge_ = null;

        public static int nowClearRate_ = 0;

        public static game.Human challengeChara_ = new game.Human();

        public static game.Human cheer1_ = null;

        public static game.Human cheer2_ = null;

        public static game.Human cheer3_ = null;

        public static game.Human cheer4_ = null;

        public static data.Animal challengeFish_ = new data.Animal();

        public static data.Chip nowUnlockChip_ = null;

        public static Assets.Scripts.data.Area nowUnlockArea_ = null;

        public static int questKind_ = 0;

        public static int nowAnimalSummonProb_ = 0;

        public static int nowSummonAreaProductId_ = -1;

        public static int nowSummonAreaKind_ = -1;

        public static Assets.Scripts.data.Area nowSummonArea_ = null;

        /// <summary>
        /// Four ints, indexes 0 to 3, all 0 at static initialization.
        /// </summary>
        public static int[] summonAnimalCategoryProbAll_ = new int[4];

        public static Assets.Scripts.data.Band nowComeBand_ = null;

        public static int compInfoItemId_ = 0;

        public static float nowSlide_ = 0f;

        public static bool enableCursorMove_ = true;

        public static int readyValue_ = -1;

        public static bool invalidTouch_ = false;

        public static int touchXNow = 0;

        public static int touchYNow = 0;

        public static int typeMakeOffY_ = 0;

        public static int loopCounter2_ = 0;

        public static data.Chip nowSelectChip = null;

        public static data.Block nowSelectBlock = null;

        public static int selectMax_ = 0;

        public static int oldTabChipSelect_ = 0;

        public static int CHIP_TAB_1_Y = 0;

        public static int CHIP_TAB_2_Y = 0;

        public static int CHIP_TAB_3_Y = 0;

        /// <summary>
        /// Starts with room for a single flag, and only index 0 is valid until the field is
        /// reassigned.
        /// </summary>
        public static bool[] nowInfoChipList_ = new bool[1];

        public static bool fps30Now_ = false;

        public static java.util.Vector<int[]> evoMapAll_ = new java.util.Vector<int[]>();

        public static java.util.Vector<int[]> makeExpAll_ = new java.util.Vector<int[]>();

        public static int showLvupStatus_ = 0;

        public static int makeUpSport = 0;

        public static int makeUpNature = 0;

        public static int makeUpFun = 0;

        public static int makeUpComfort = 0;

        /// <summary>
        /// Built by java.util.JTool.MakeArray from the dimensions 50 and 54 at static
        /// initialization.
        /// </summary>
        public static float[][] makeUseEffect_ = java.util.JTool.MakeArray<float[][]>(new int[]
        {
            50,
            54
        });

        public static int CATEGORY_BUTTON_Y = 0;

        /// <summary>
        /// tUse and tUseOrder get their length from makeUseObject_.Size() at static initialization.
        /// Initializers in one file run in textual order, so makeUseObject_ already exists at that
        /// point. A C# array never resizes, so later growth of makeUseObject_ does not change these
        /// lengths unless the fields are reassigned.
        /// </summary>
        public static int[] tUse = new int[makeUseObject_.Size()];

        public static int[] tUseOrder = new int[makeUseObject_.Size()];

        public static int tNeedNature = 0;

        public static int tNeedWater = 0;

        public static int tNeedStone = 0;

        public static int tNeedMetal = 0;

        public static int tNeedFire = 0;

        /// <summary>
        /// Sized by data.Chip.KIND_CHIP_ALL at static initialization, giving one int per chip kind.
        /// </summary>
        public static int[] nowCanMakeChip = new int[data.Chip.KIND_CHIP_ALL];

        public static int[] estList = new int[3];

        public static int countcount = 0;

        private static int[] retC = new int[6];

        private static int[] tR = new int[6];

        public static int cont_value_1 = 0;

        public static int cont_value_2 = 0;

        public static int cont_value_3 = 0;

        public static int cont_value_4 = 0;

        public static int cont_value_5 = 0;

        public static int cont_value_6 = 0;

        public static int cont_value_7 = 0;

        public static int cont_value_8 = 0;

        public static int cont_point_1 = 0;

        public static int cont_point_2 = 0;

        public static int cont_point_3 = 0;

        public static int cont_point_4 = 0;

        public static int cont_point_5 = 0;

        public static int cont_point_6 = 0;

        public static int cont_point_7 = 0;

        public static int cont_point_8 = 0;

        public static int cont_point_sum = 0;

        public static int cont_point_sum2 = 0;

        public static int addRestPoint = 0;

        /// <summary>
        /// These two arrays are sized by Invest.INVEST_ALL and Research.RESEARCH_ALL at static
        /// initialization, giving one flag per invest or research entry.
        /// </summary>
        private static bool[] delNewBufInvest_ = new bool[Assets.Scripts.data.Invest.INVEST_ALL];

        private static bool[] delNewBufResearch_ = new bool[Assets.Scripts.data.Research.RESEARCH_ALL];

        public static java.util.Vector<Assets.Scripts.data.BBSData> bbsDataQuest_ = new java.util.Vector<Assets.Scripts.data.BBSData>();

        public static java.util.Vector<Assets.Scripts.data.BBSData> bbsDataLabo_ = new java.util.Vector<Assets.Scripts.data.BBSData>();

        public static java.util.Vector<Assets.Scripts.data.BBSData> bbsDataInvest_ = new java.util.Vector<Assets.Scripts.data.BBSData>();

        public static java.util.Vector<Assets.Scripts.data.BBSData> bbsDataResearch_ = new java.util.Vector<Assets.Scripts.data.BBSData>();

        public static int tScrollMax_ = 0;

        public static int rankingSelect_ = 0;

        public static java.util.Vector<game.Human> tHumanList_ = new java.util.Vector<game.Human>();

        /// <summary>
        /// Init sets every com_rival_ and com_my_ counter from here to com_my_end_c back to 0 for
        /// TYPE_CONCOUR. The sum_ fields, the judge offsets and the Human fields below are not
        /// reset there.
        /// </summary>
        public static int com_rival_1_now = 0;

        public static int com_rival_1_end = 0;

        public static int com_rival_2_now = 0;

        public static int com_rival_2_end = 0;

        public static int com_rival_1_a_now = 0;

        public static int com_rival_1_a_end = 0;

        public static int com_rival_1_b_now = 0;

        public static int com_rival_1_b_end = 0;

        public static int com_rival_1_c_now = 0;

        public static int com_rival_1_c_end = 0;

        public static int com_rival_2_a_now = 0;

        public static int com_rival_2_a_end = 0;

        public static int com_rival_2_b_now = 0;

        public static int com_rival_2_b_end = 0;

        public static int com_rival_2_c_now = 0;

        public static int com_rival_2_c_end = 0;

        public static int com_my_now_a = 0;

        public static int com_my_now_b = 0;

        public static int com_my_now_c = 0;

        public static int com_my_end_a = 0;

        public static int com_my_end_b = 0;

        public static int com_my_end_c = 0;

        public static int tempDrawContest_ = 0;

        public static int last_concour_bgm_stop = 0;

        public static int sum_my_shop = 0;

        public static int sum_rival_1 = 0;

        public static int sum_rival_2 = 0;

        public static game.Human Judge_1 = new game.Human();

        public static game.Human Judge_2 = new game.Human();

        public static game.Human Judge_3 = new game.Human();

        public static game.Human Clerk_1 = new game.Human();

        public static game.Human Rival_1 = new game.Human();

        public static game.Human Rival_2 = new game.Human();

        public static int judge1_OffX = 0;

        public static int judge2_OffX = 0;

        public static int judge3_OffX = 0;

        public static int judge1_OffY = 0;

        public static int judge2_OffY = 0;

        public static int judge3_OffY = 0;

        /// <summary>
        /// Cleared by Init for TYPE_CONCOUR together with the com_ counters.
        /// </summary>
        public static bool concourTurbo_ = false;

        public static bool jiglePlayed = false;

        public static java.util.Vector<int[]> audAll_ = new java.util.Vector<int[]>();

        public static java.util.Vector<game.Human> concAudVec_ = new java.util.Vector<game.Human>();

        public static int fukidashiConcFrame_ = 0;

        public static object[] tFukidashi = new object[4];

        public static java.util.Vector<object[]> tFukidashiAll_ = new java.util.Vector<object[]>();

        public static java.util.Vector<int[]> concEffVec_ = new java.util.Vector<int[]>();

        public static java.util.Vector<float[]> voteUpEffAll_ = new java.util.Vector<float[]>();

        public static int NOW_UP_EFFECT_BOTTOM = 150;

        public static float[] voteBonusUp_ = new float[4];

        public static int[] voteInEff_ = new int[3];

        public static java.util.Vector<float[]> nowUpAll_ = new java.util.Vector<float[]>();

        public static data.Animal nowSummonAnimal_ = null;

        public static int summonAnimalMoveY_ = 0;

        public static int tSumPark_nature_ = 0;

        public static int tSumPark_sport_ = 0;

        public static int tSumPark_comfort_ = 0;

        public static int tSumPark_fun_ = 0;

        public static int tSumArea_nature_ = 0;

        public static int tSumArea_sport_ = 0;

        public static int tSumArea_comfort_ = 0;

        public static int tSumArea_fun_ = 0;

        public static bool showSortMenu_ = false;

        public static bool nowBreak_ = false;

        public static int useItemEffectFrame_ = 0;

        public static int nowRank = 0;

        public static int nowEntryId = 0;

        public static int nowEntryLv = 0;

        public static java.util.Vector<int> nowSpotList_ = new java.util.Vector<int>();

        /// <summary>
        /// Returns the form type in text form. For example, a form with type_ 23 gives
        /// "SubForm:23".
        /// </summary>
        public override string ToString()
        {
            return "SubForm:" + type_;
        }

        /// <summary>
        /// Prepares a dialog. It resets the position and selection, stores the text and turns the
        /// tab-separated button string into selectButtons_. It reads type_, so the factories set
        /// type_ before calling it. Init also calls it for type 19.
        /// </summary>
        public void InitDialog(string text, string buttons)
        {
            x_ = 0;
            y_ = 0;
            select_ = 0;
            text_ = text;
            // An empty button string becomes a single default button, so the dialog always has at
            // least one choice.
            if (java.lang.StringEx.Length(buttons) == 0)
            {
                buttons = "了解";
            }
            // Dialog types 2 and 3 start with the second button selected instead of the first.
            // Such a type needs at least two buttons for select_ 1 to point at one.
            if (type_ == 2 || type_ == 3)
            {
                select_ = 1;
            }
            // Buttons are separated by a tab character. For example, "A\tB" yields two buttons
            // with indexes 0 and 1, and a string without a tab yields one.
            selectButtons_ = bririlin.unity.util.StringUtil.Split(buttons, "\t");
        }

        /// <summary>
        /// Plain dialog of type 1. Type 1 is not 2 or 3, so the first button starts selected.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons)
        {
            return MakeDialog(1, text, buttons);
        }

        /// <summary>
        /// Same construction as MakeDialog, but with type TYPE_DIALOG_LOCK.
        /// </summary>
        public static SubForm MakeLockDialog(string text, string buttons)
        {
            return MakeDialog(TYPE_DIALOG_LOCK, text, buttons);
        }

        /// <summary>
        /// Same construction with type TYPE_INVEST_DIALOG.
        /// </summary>
        public static SubForm MakeInvestDialog(string text, string buttons)
        {
            return MakeInvestDialog(TYPE_INVEST_DIALOG, text, buttons);
        }

        /// <summary>
        /// Builds the form the same way as MakeDialog(int, string, string): it creates the form,
        /// sets type_, then runs InitDialog. Neither factory calls Init.
        /// </summary>
        public static SubForm MakeInvestDialog(int type, string text, string buttons)
        {
            SubForm dialog = new SubForm();
            // type_ must be assigned before InitDialog, because InitDialog picks the starting
            // selection from type_.
            dialog.type_ = type;
            dialog.InitDialog(text, buttons);
            return dialog;
        }

        public static SubForm MakeDialog(int type, string text, string buttons)
        {
            SubForm dialog = new SubForm();
            dialog.type_ = type;
            dialog.InitDialog(text, buttons);
            return dialog;
        }

        /// <summary>
        /// Calls the two-argument overload with an empty button string, so the dialog gets the
        /// single default button.
        /// </summary>
        public static SubForm MakeDialog(string text)
        {
            return MakeDialog(text, string.Empty);
        }

        /// <summary>
        /// Creates a type 1 dialog and then replaces the starting selection with defaultSelect.
        /// </summary>
        public static SubForm MakeDialog(string text, string buttons, int defaultSelect)
        {
            SubForm dialog = MakeDialog(text, buttons);
            // Assigned after InitDialog, so this value is the final one. It is stored as given,
            // and for buttons "A\tB" the indexes that name a button are 0 and 1.
            dialog.select_ = defaultSelect;
            return dialog;
        }

        /// <summary>
        /// Investment dialog with only the default button.
        /// </summary>
        public static SubForm MakeInvestDialog(string text)
        {
            return MakeInvestDialog(text, string.Empty);
        }

        /// <summary>
        /// Runs when the form opens. It resets the base state, the frame counters and the scroll
        /// state. The switch on type_ then builds the menu or prepares the data that form needs. It
        /// always returns true.
        /// </summary>
        public override bool Init()
        {
            // Runs first so that the per-type setup below overrides whatever base.Init sets,
            // including menus_ and select_.
            base.Init();
            frame_ = 0;
            frame2_ = 0;
            selMenu_ = 0;
            scrollValue_ = 0;
            spotSelectMax_ = 0;
            // Starts at -1, which differs from the scrollValue_ of 0 set just above.
            oldScrollValue_ = -1;
            showChange_ = 0;
            baseDetailScroll_ = 0;
            // A static field, so it is reset for every SubForm instance at once, not just this
            // one.
            scrollPageNow_ = 0;
            showScrollAnounce_ = true;

            // Types not listed here keep whatever base.Init left. Within a case, the order of
            // AddMenu calls gives the order of the menu entries.
            switch (type_)
            {
                // Clears menus_ first, so the five entries added here make up the whole list.
                case 11:
                    menus_ = null;
                    AddMenu(12, 1);
                    AddMenu(40, 1);
                    AddMenu(41, 1);
                    AddMenu(4, 1);
                    AddMenu(5, 1);
                    break;

                // Forms without a menu list. menus_ is dropped and the selection starts at index
                // 0.
                case 14:
                case 15:
                case 16:
                case 17:
                case 27:
                case 29:
                case 30:
                case 31:
                case 32:
                case 33:
                case 42:
                case 43:
                case 44:
                case 45:
                case 46:
                case 47:
                case 49:
                case 54:
                case 63:
                case TYPE_CUSTOMER_DATA_2:
                case TYPE_SORT:
                    menus_ = null;
                    select_ = 0;
                    break;

                // Unlike most menu cases, this one does not set menus_ to null before adding, so
                // its four entries are added to whatever menus_ holds after base.Init.
                case 18:
                    AddMenu(7, 1);
                    AddMenu(8, 1);
                    AddMenu(29, 1);
                    AddMenu(11, 1);
                    break;

                // Turns this form into a dialog. The empty button string gives it the single
                // default button.
                case 19:
                    InitDialog("ゲームセーブ中", string.Empty);
                    break;

                case 22:
                    menus_ = null;
                    select_ = 0;
                    sortShowItem();
                    break;

                // Rebuilds the use, effect and event lists, then GameForm's list of existing
                // chips, on every opening. It also clears the drag offset and the first-info
                // counter.
                case 23:
                    InitMakeUseAll();
                    InitMakeEffectAll();
                    InitGouseiEvent();
                    GameForm.MakeExistChipList();
                    useWaitDragX_ = 0f;
                    showMakeFirstInfo_ = 0;
                    break;

                case 28:
                    menus_ = null;
                    // Opens with no selection (-1) and with every tempDeleteNewResearch_ flag
                    // cleared.
                    select_ = -1;
                    changeSelect_ = -1;
                    for (int i = 0; i < tempDeleteNewResearch_.Length; i++)
                    {
                        tempDeleteNewResearch_[i] = false;
                    }
                    break;

                // Recomputes GameForm's maps, block status and sight sums each time the form
                // opens.
                case 34:
                    menus_ = null;
                    select_ = 0;
                    GameForm.MakeVariousMapAll();
                    GameForm.CulcAllBlockStatus();
                    GameForm.CulcAllSightSum();
                    break;

                case 35:
                    menus_ = null;
                    // Opens with no selection and at page 0.
                    select_ = -1;
                    page_ = 0;
                    break;

                // Cases 36, 37 and 38 each clear menus_ and then add a fixed list of three, three
                // and five entries.
                case 36:
                    menus_ = null;
                    AddMenu(18, 1);
                    AddMenu(31, 1);
                    AddMenu(19, 1);
                    break;

                case 37:
                    menus_ = null;
                    AddMenu(20, 1);
                    AddMenu(21, 1);
                    AddMenu(22, 1);
                    break;

                case 38:
                    menus_ = null;
                    AddMenu(23, 1);
                    AddMenu(30, 1);
                    AddMenu(32, 1);
                    AddMenu(26, 1);
                    AddMenu(33, 1);
                    break;

                case 39:
                    menus_ = null;
                    AddMenu(12, 1);
                    AddMenu(16, 1);
                    break;

                case 40:
                    menus_ = null;
                    AddMenu(27, 1);
                    break;

                // Builds the text layout fresh on each opening. page_ is not reset here, so its
                // earlier value picks the manual text.
                case 41:
                    textLay_ = new TextLayout();
                    // Layout size depends on the language. When MyFormBase.Jp() is true, the area
                    // is 146 by 124 with line spacing 6. Otherwise it is 186 by 124 with line
                    // spacing 8 and font size 10.
                    if (MyFormBase.Jp())
                    {
                        textLay_.SetSize(146f, 124f);
                        textLay_.SetLineSpace(6);
                    }
                    else
                    {
                        textLay_.SetSize(186f, 124f);
                        textLay_.SetLineSpace(8);
                        textLay_.SetFontSize(10);
                    }
                    textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
                    // page_ must be a valid index into apdat_.manualTexts_ when Init runs, or this
                    // line throws. Flush comes after all the settings and the text have been
                    // applied.
                    textLay_.SetText(apdat_.manualTexts_[page_]);
                    textLay_.Flush();
                    break;

                // Menu list dropped, and nothing else changes for these types.
                case 48:
                case 65:
                case TYPE_SUMMON_ANIMAL_SELECT:
                case TYPE_ITEM_LIST:
                case TYPE_IDEA:
                case TYPE_INVITE:
                case TYPE_RESEARCH:
                case TYPE_SUMMON_ANIMAL_DEF_SELECT:
                    menus_ = null;
                    break;

                case 50:
                    CulcNowSpotList();
                    break;

                case TYPE_RANKING:
                    rankingSEPlayed_ = false;
                    break;

                // Clears the menu and every com_ counter and turns concourTurbo_ off, so each
                // contest starts from zero. The other contest statics keep their values.
                case TYPE_CONCOUR:
                    menus_ = null;
                    com_rival_1_now = 0;
                    com_rival_1_end = 0;
                    com_rival_2_now = 0;
                    com_rival_2_end = 0;
                    com_rival_1_a_now = 0;
                    com_rival_1_a_end = 0;
                    com_rival_1_b_now = 0;
                    com_rival_1_b_end = 0;
                    com_rival_1_c_now = 0;
                    com_rival_1_c_end = 0;
                    com_rival_2_a_now = 0;
                    com_rival_2_a_end = 0;
                    com_rival_2_b_now = 0;
                    com_rival_2_b_end = 0;
                    com_rival_2_c_now = 0;
                    com_rival_2_c_end = 0;
                    com_my_now_a = 0;
                    com_my_now_b = 0;
                    com_my_now_c = 0;
                    com_my_end_a = 0;
                    com_my_end_b = 0;
                    com_my_end_c = 0;
                    concourTurbo_ = false;
                    break;

                // Like case 18, this case adds entries without clearing menus_ first.
                case 64:
                    AddMenu(34, 1);
                    AddMenu(35, 1);
                    AddMenu(37, 1);
                    break;

                case TYPE_SUMMON_ANIMAL:
                case TYPE_SUMMON_ANIMAL_DEF:
                    animalSEPlayed_ = false;
                    break;

                case TYPE_DEVELOP_MENU:
                    menus_ = null;
                    AddMenu(42, 1);
                    AddMenu(22, 1);
                    AddMenu(27, 1);
                    break;

                case TYPE_ACT_MENU:
                    menus_ = null;
                    AddMenu(35, 1);
                    AddMenu(37, 1);
                    break;

                // Also adds to menus_ without clearing it first.
                case TYPE_SAVE_MENU:
                    AddMenu(43, 1);
                    AddMenu(44, 1);
                    AddMenu(45, 1);
                    break;
            }
            // No type reports failure, so callers always receive true.
            return true;
        }

        /// <summary>
        /// Called for each frame. It updates the shared height and offsets, computes the drawing
        /// origin, registers a drag area for three types and calls _draw. The finally block puts
        /// the origin back to 0,0 even if drawing throws.
        /// </summary>
        public override void Draw(Graphics g)
        {
            // Base drawing comes first. Every change below only affects what this form draws
            // through _draw.
            base.Draw(g);
            // GameForm.height_ is static and is overwritten here on every frame from the current
            // view height.
            GameForm.height_ = view_.GetGameHeight();
            // Half of the extra height beyond WALL_RIGHT_X, minus 10. For example, a view 100
            // taller than WALL_RIGHT_X gives 50 - 10 = 40, and a view shorter than WALL_RIGHT_X
            // gives a negative value.
            boxOffY_ALL_ = (view_.GetGameHeight() - WALL_RIGHT_X) / 2 - 10;
            // The menu layout is refreshed only for forms opened as a sub-menu of a parent.
            if (submenuParent_ != null)
            {
                UpdateMenuLayout();
            }

            int originX = x_;
            int originY = y_;
            // The per-type shift is added only when the game form sits in form slot 0. type_ must
            // be within configData_ here.
            if (object.ReferenceEquals(formMan_.GetForm(0), apdat_.frmGame_))
            {
                originY += configData_[type_][2];
            }

            // Wide means either dimension exceeds WALL_RIGHT_X. A screen with only the height
            // larger still counts, and then the X offset below is zero or negative.
            bool wideScreen = view_.GetGameWidth() > WALL_RIGHT_X || view_.GetGameHeight() > WALL_RIGHT_X;
            if (wideScreen)
            {
                // Centers horizontally with integer division. For example, a width 101 larger than
                // WALL_RIGHT_X shifts by 50.
                originX += (view_.GetGameWidth() - WALL_RIGHT_X) / 2;
                // Type 27 sits 40 above the centered position, while all other types sit 25 above
                // it.
                if (type_ == 27)
                {
                    originY += (view_.GetGameHeight() - WALL_RIGHT_X) / 2 - 40;
                    // If the form's bottom, 213 below its origin, would reach the view height,
                    // type 27 is instead centered as a 216-tall box. For example, a view height of
                    // 300 gives (300 - 216) / 2 = 42.
                    if (originY + 213 >= view_.GetGameHeight())
                    {
                        originY = (view_.GetGameHeight() - 216) / 2;
                    }
                }
                else
                {
                    originY += (view_.GetGameHeight() - WALL_RIGHT_X) / 2 - 25;
                }
            }
            // Everything _draw paints is relative to this origin until the finally block resets
            // it.
            g.SetOrigin(originX, originY);

            try
            {
                // Only types 23, TYPE_CONCOUR and 28 register the drag area with id 17.
                if (type_ == 23 || type_ == TYPE_CONCOUR || type_ == 28)
                {
                    int savedX = g.GetOriginX();
                    int savedY = g.GetOriginY();
                    // The touch rectangle is given in screen coordinates, so the origin is moved
                    // to 0,0 for the call and restored before _draw.
                    g.SetOrigin(0, 0);
                    // While CheckFirstTouch(17) holds, the area grows to a 2000 by 2000 square
                    // starting at -1000,-1000 and gets the extra flag 40. Otherwise it is limited
                    // to the game view rectangle from VIEW_X, 0, with height VIEW_H + VIEW_Y.
                    if (view_.CheckFirstTouch(17))
                    {
                        surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, bririlin.unity.surface.TouchOption.Drag(1, 1).Flag(40));
                    }
                    else
                    {
                        surface.GameView.AddTouch(g, 17, GameForm.VIEW_X, 0, GameForm.VIEW_W, GameForm.VIEW_H + GameForm.VIEW_Y, 0, bririlin.unity.surface.TouchOption.Drag(1, 1));
                    }
                    // Restores the form origin so that _draw paints at the position computed
                    // above.
                    g.SetOrigin(savedX, savedY);
                }
                _draw(g);
            }
            finally
            {
                // Runs even if _draw throws, so the next form starts from origin 0,0.
                g.SetOrigin(0, 0);
                // A touchInvalidTime_ of 0 means no timer is running. Otherwise, touch components
                // are cleared while less than 500 ms have passed. For example, a timer started 200
                // ms ago clears them, and one started 600 ms ago leaves them in place.
                if (touchInvalidTime_ != 0L && java.lang.JSystem.CurrentTimeMillis() - touchInvalidTime_ < 500L)
                {
                    surface.GameView.GetInstance().ClearTouchComponent();
                }
            }
        }
    }
}
