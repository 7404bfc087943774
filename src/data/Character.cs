/*
 * Holds one character row parsed from a tab-separated line: profile data, appearance ids, rewards
 * and flags. It also keeps shared tables of status names and sprite frame indices, indexed by
 * direction. The constructor runs Init for defaults and the shared AppData reference, and then
 * Load overwrites most fields. The static GetName looks characters up through that shared
 * reference, so it needs at least one Character to have been constructed first.
 */
using java.io;

namespace data {
    using java.lang;

    using main;

    using bririlin.unity.ui;

    public class Character : BaseData {
        public int hp_ = 0;
        public string name_;
        public int jobId_ = 0;
        public string omit_;
        public string inComment_;
        public string outComment_;
        public string explain_;
        public bool male_ = false;
        public int type_ = 0;
        public bool visible_ = false;
        public bool employment_ = false;
        public int gender_ = 0;
        public int age_ = 0;
        public int physique_ = 0;
        public int sta_1 = 0;
        public int sta_2 = 0;
        public int sta_3 = 0;
        public int sta_4 = 0;
        public int initialHead_ = 0;
        public int initialBodyUpper_ = 0;
        public int initialBodyLower_ = 0;
        public int head_;
        public int body_;
        public int talk_ = 0;
        public int wage_ = 0;
        public int direction_ = 0;
        public double speed_ = 0.0;
        public int charge_ = 0;
        public int likeChipKind_ = 0;
        public int likeAnimalKind_ = 0;
        public int needChipLvComp_ = 0;
        public int[] reward_A_ = null;
        public int[] reward_B_ = null;
        public int[] reward_C_ = null;
        public int salary_ = 0;
        public int contract_ = 0;
        public int money_ = 0;
        public int lvUpCost_ = 0;
        public int likePointThreshold_ = 0;
        public int makingSpeed_ = 0;
        public bool boss_ = false;
        public int str_ = 0;
        public int enemyKind_ = 0;
        public bool worker_ = false;
        public int[][] statusDefinition_ = null;
        public bool bicycle_ = false;
        public int backTime_ = 0;
        public bool firstFlag_ = false;
        /// <summary>
        /// Names indexed by the STATUS_ constants; STATUS_END equals its length of 8.
        /// </summary>
        public static readonly string[] STATUSNAME = new string[]{"タフ", "ＩＱ", "早さ", "狙い", "反応", "幸運", "攻撃ﾃｸ", "防御ﾃｸ"};
        public const int STATUS_TOUGH = 0;
        public const int STATUS_IQ = 1;
        public const int STATUS_SPEED = 2;
        public const int STATUS_AIM = 3;
        public const int STATUS_REACT = 4;
        public const int STATUS_LUCK = 5;
        public const int STATUS_ATK_TEC = 6;
        public const int STATUS_DEF_TEC = 7;
        public const int STATUS_END = 8;
        public const int ID_WORKER = 0;
        public const int KIND_WORKER = 0;
        /// <summary>
        /// Each per-direction table is indexed top, right, bottom, left, matching the order of the
        /// _TOP00 to _LEFT00 constants.
        /// </summary>
        public static readonly int[] SEB_BODY_MOVE = new int[]{0, 1, 2, 3};
        public static readonly int[] SEB_HEAD_MOVE = new int[]{0, 1, 2, 3};
        public static readonly int[] SEB_BODY_DIG = new int[]{4, 5, 6, 7};
        public static readonly int[] SEB_BODY_DIG_DRILL = new int[]{8, 9, 10, 11};
        public static readonly int[] SEB_HEAD_DIG = new int[]{0, 1, 2, 3};
        public const int SEB_BODY_MOVE_TOP00 = 0;
        public const int SEB_BODY_MOVE_RIGHT00 = 1;
        public const int SEB_BODY_MOVE_BOTTOM00 = 2;
        public const int SEB_BODY_MOVE_LEFT00 = 3;
        public const int SEB_BODY_DIG_TOP00 = 4;
        public const int SEB_BODY_DIG_RIGHT00 = 5;
        public const int SEB_BODY_DIG_BOTTOM00 = 6;
        public const int SEB_BODY_DIG_LEFT00 = 7;
        public const int SEB_BODY_DRILL_TOP00 = 8;
        public const int SEB_BODY_DRILL_RIGHT00 = 9;
        public const int SEB_BODY_DRILL_BOTTOM00 = 10;
        public const int SEB_BODY_DRILL_LEFT00 = 11;
        public const int SEB_BODY_INTERACT_RIGHT00 = 12;
        public const int SEB_BODY_SIT_TOP00 = 13;
        public const int SEB_BODY_SIT_RIGHT00 = 14;
        public const int SEB_BODY_SIT_BOTTOM00 = 15;
        public const int SEB_BODY_SIT_LEFT00 = 16;
        public const int SEB_BODY_FISHING_TOP00 = 17;
        public const int SEB_BODY_FISHING_RIGHT00 = 18;
        public const int SEB_BODY_FISHING_BOTTOM00 = 19;
        public const int SEB_BODY_FISHING_LEFT00 = 20;
        public const int SEB_BODY_KICK_TOP = 21;
        public const int SEB_BODY_KICK_RIGHT = 22;
        public const int SEB_BODY_KICK_BOTTOM = 23;
        public const int SEB_BODY_KICK_LEFT = 24;
        public const int SEB_BODY_WAIT_TOP00 = 25;
        public const int SEB_BODY_WAIT_RIGHT00 = 26;
        public const int SEB_BODY_WAIT_BOTTOM00 = 27;
        public const int SEB_BODY_WAIT_LEFT00 = 28;
        public const int SEB_BODY_GETITEM_LEFT00 = 30;
        public const int SEB_BODY_HANABI_RIGHT = 112;
        public const int SEB_BODY_HANABI_TOP = 113;
        public const int SEB_BODY_HANABI_BOTTOM = 114;
        public const int SEB_BODY_HANABI_LEFT = 115;
        public static readonly int[] SEB_BODY_KICK = new int[]{21, 22, 23, 24};
        /// <summary>
        /// Listed in top, right, bottom, left order, so it matches SEB_BODY_HANABI_TOP through
        /// SEB_BODY_HANABI_LEFT even though the numbers are not ascending.
        /// </summary>
        public static readonly int[] SEB_BODY_HANABI = new int[]{113, 112, 114, 115};
        public static readonly int[] SEB_BODY_TAIKYOKU = new int[]{143, 143, 142, 142};
        public static readonly int[] SEB_BODY_INTERACT = new int[]{12, 12, 12, 12};
        public static readonly int[] SEB_HEAD_INTERACT = new int[]{0, 1, 2, 3};
        public static readonly int[] SEB_BODY_FISHING = new int[]{17, 18, 19, 20};
        public static readonly int[] SEB_HEAD_FISHING = new int[]{0, 1, 2, 3};
        public static readonly int[] SEB_BODY_WAIT = new int[]{25, 26, 27, 28};
        public static readonly int[] SEB_HEAD_WAIT = new int[]{0, 1, 2, 3};
        /// <summary>
        /// Uses only the bottom and left sit frames, repeated for the top and right directions.
        /// </summary>
        public static readonly int[] SEB_BODY_SIT = new int[]{15, 16, 15, 16};
        public static readonly int[] SEB_HEAD_SIT = new int[]{0, 1, 2, 3};
        public static readonly int[] SEB_BODY_RIDE_NORMAL = new int[]{87, 88, 89, 90};
        public static readonly int[] SEB_BODY_BICYCLE = new int[]{91, 92, 93, 94};
        public static readonly int[] SEB_BODY_BOARD = new int[]{95, 96, 97, 98};
        public static readonly int[] SEB_BODY_RIDE_STAND = new int[]{106, 107, 108, 109};
        public static readonly int[] SEB_BODY_SANRINSYA = new int[]{118, 119, 120, 121};
        public static readonly int[] SEB_BODY_KICK_BOARD = new int[]{122, 123, 124, 125};
        public static readonly int[] SEB_BODY_BALLOON = new int[]{126, 127, 128, 129};
        public static readonly int[] SEB_BODY_DANBORU = new int[]{130, 131, 132, 133};
        /// <summary>
        /// Reuses the wait frames for top, right and bottom, and the get-item frame 30 for left.
        /// </summary>
        public static readonly int[] SEB_BODY_GETITEM = new int[]{25, 26, 27, 30};
        public static readonly int[] SEB_BODY_HAVEMOVE = new int[]{100, 101, 102, 103};
        public static readonly int[] SEB_BODY_JOURO = new int[]{105, 105, 105, 104};
        public static readonly int[] SEB_BODY_EGG = new int[]{117, 117, 117, 117};
        public static readonly int[] SEB_BODY_NAWATOBI = new int[]{134, 134, 134, 134};
        public static readonly int[] SEB_BODY_CAMERA = new int[]{135, 136, 137, 138};
        public static readonly int[] SEB_BODY_SHABON = new int[]{139, 139, 139, 139};
        public static readonly int[] SEB_BODY_RAZIKON = new int[]{141, 141, 140, 140};
        public const int SEB_HEAD_MOVE_TOP = 0;
        public const int SEB_HEAD_MOVE_RIGHT = 1;
        public const int SEB_HEAD_MOVE_BOTTOM = 2;
        public const int SEB_HEAD_MOVE_LEFT = 3;
        public const int SEB_HEAD_DIG_TOP = 0;
        public const int SEB_HEAD_DIG_RIGHT = 1;
        public const int SEB_HEAD_DIG_BOTTOM = 2;
        public const int SEB_HEAD_DIG_LEFT = 3;
        public const int SEB_HEAD_FISHING_TOP = 0;
        public const int SEB_HEAD_FISHING_RIGHT = 1;
        public const int SEB_HEAD_FISHING_BOTTOM = 2;
        public const int SEB_HEAD_FISHING_LEFT = 3;
        public const int SEB_ENEMY_MOVE_TOP00 = 0;
        public const int SEB_ENEMY_MOVE_RIGHT00 = 1;
        public const int SEB_ENEMY_MOVE_BOTTOM00 = 2;
        public const int SEB_ENEMY_MOVE_LEFT00 = 3;
        
        public Character(int id, string src) {
            // Init must run first so that its defaults, such as str_, remain wherever Load does
            // not write.
            this.Init();
            this.id_ = id;
            this.Load(src);
            // Worker status is decided by the id passed in, not by the id column that Load stores
            // in id_.
            if (id == 0) {
                this.worker_ = true;
            }
        }
        
        public bool CheckFriend() {
            return false;
        }
        
        /// <summary>
        /// Reads 34 columns: id, name, job, gender, age, physique, back time, four stats, bicycle
        /// flag, head, body, talk, wage, speed, liked chip kind, liked animal kind, required chip
        /// level, three rewards of four columns each, explanation, and first flag.
        /// </summary>
        public void Load(string src) {
            int no = 0;
            string[] bufs = bririlin.unity.util.StringUtil.Split(src, "\t");
            this.id_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.name_ = bufs[no++];
            this.jobId_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.gender_ = java.lang.JInteger.ParseInt(bufs[no++]);
            // Gender 1 means not male; any other value, including 0, sets male_ to true.
            if ((this.gender_ == 1)) {
                this.male_ = false;
            }
            else {
                this.male_ = true;
            }
            this.age_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.physique_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.backTime_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.sta_1 = java.lang.JInteger.ParseInt(bufs[no++]);
            this.sta_2 = java.lang.JInteger.ParseInt(bufs[no++]);
            this.sta_3 = java.lang.JInteger.ParseInt(bufs[no++]);
            this.sta_4 = java.lang.JInteger.ParseInt(bufs[no++]);
            // Flag columns count as true when non-empty, whatever text they contain.
            if (bufs[no++] != "") {
                this.bicycle_ = true;
            }
            else {
                this.bicycle_ = false;
            }
            this.head_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.body_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.talk_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.wage_ = java.lang.JInteger.ParseInt(bufs[no++]);
            // Speed is stored as an integer column and widened to double.
            this.speed_ = ((double)(java.lang.JInteger.ParseInt(bufs[no++])));
            this.likeChipKind_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.likeAnimalKind_ = java.lang.JInteger.ParseInt(bufs[no++]);
            this.needChipLvComp_ = java.lang.JInteger.ParseInt(bufs[no++]);
            // Each call consumes four columns in argument order, advancing no after each one.
            this.reward_A_ = this.LoadReward(bufs[no++], bufs[no++], bufs[no++], bufs[no++]);
            this.reward_B_ = this.LoadReward(bufs[no++], bufs[no++], bufs[no++], bufs[no++]);
            this.reward_C_ = this.LoadReward(bufs[no++], bufs[no++], bufs[no++], bufs[no++]);
            this.explain_ = bufs[no++];
            if (bufs[no++] != "") {
                this.firstFlag_ = true;
            }
            else {
                this.firstFlag_ = false;
            }
        }
        
        /// <summary>
        /// A kind of zero or less means no reward and returns null. Otherwise the result is a
        /// two-element array holding the third and fourth values, so callers must check for null.
        /// </summary>
        public int[] LoadReward(string str_1, string str_2, string str_3, string str_4) {
            int[] reWardWk;
            int workKind = 0;
            int workNum = 0;
            workKind = java.lang.JInteger.ParseInt(str_1);
            if ((workKind <= 0)) {
                reWardWk = null;
            }
            else {
                int rewardWkSize = 2;
                reWardWk = new int[rewardWkSize];
                for (int i = 0; (i < rewardWkSize); i = (i + 1)) {
                    reWardWk[i] = -1;
                }
                workNum = java.lang.JInteger.ParseInt(str_2);
                reWardWk[0] = java.lang.JInteger.ParseInt(str_3);
                reWardWk[1] = java.lang.JInteger.ParseInt(str_4);
            }
            return reWardWk;
        }
        
        private void Init() {
            if ((data.BaseData.apdat_ == null)) {
                data.BaseData.apdat_ = main.AppData.GetInstance();
            }
            // Defaults that Load replaces from its columns; only str_ keeps its value here.
            this.head_ = 5;
            this.body_ = 5;
            this.speed_ = 14;
            this.str_ = 0;
            this.likeChipKind_ = 0;
            this.likeAnimalKind_ = 0;
        }
        
        /// <summary>
        /// Passing true asks for the initial look, reported as -1 rather than a stored part id.
        /// </summary>
        public int GetBody(bool init) {
            if (init) {
                return -1;
            }
            return this.body_;
        }
        
        public int GetHead(bool init) {
            if (init) {
                return -1;
            }
            return this.head_;
        }
        
        public static string GetName(int id) {
            string workStr = string.Empty;
            // Concatenating with an empty string makes a null name_ come back as an empty string.
            workStr = (workStr + data.BaseData.apdat_.GetCharaData(id).name_);
            return workStr;
        }
    }
}
