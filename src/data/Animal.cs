/*
 * Models each animal in two roles. One role is a master record, filled by Load from one
 * tab-separated data row. The other is a live creature on a 60-by-60 cell field, which copies its
 * settings from AppData.animalData_ through the tag id of its kind. Each frame, Update ticks the
 * timers and runs a behaviour chosen by kind or type, which queues commands into a ten-row script.
 * Script then consumes that queue through Move, and Move2 applies velocity and gravity last. Draw
 * picks sprites from state and facing and adds gauges and balloons on top. Serialize and
 * Deserialize must keep the exact same field order.
 */
using System;
using java.lang;
using java.util;
using bririlin.unity.util;
using bririlin.unity.ui;
using bririlin.unity.graph;
using bririlin.unity.m3d4.util3d;
using main;
using form;

namespace data {
    /// <summary>アニマル</summary>
    public class Animal : BaseData {

        // summonCategory
        public static int[] summonAnimalCategoryMedal_ = { 2, 4, 8, 5 };

        /// <summary>
        /// Category names indexed by SUMMON_CATEGORY_CUTE through SUMMON_CATEGORY_CALM (0 to 3).
        /// SUMMON_CATEGORY_ALL equals the array length of 4, so it has no name entry here.
        /// </summary>
        public static string[] summonAnimalCategoryName_ = new string[] { "かわいい動物", "鳥の仲間たち", "強そうな動物", "温厚な動物" };

        public const int SUMMON_CATEGORY_CUTE = 0;
        public const int SUMMON_CATEGORY_BIRD = 1;
        public const int SUMMON_CATEGORY_STRONG = 2;
        public const int SUMMON_CATEGORY_CALM = 3;
        public const int SUMMON_CATEGORY_ALL = 4;
        /// <summary>
        /// Same value as KIND_SUZUME. It is a mutable static, unlike the const kind ids below.
        /// </summary>
        public static int KIND_ALL = 0;

        // type
        public const int TYPE_LITTLE_BIRD = 0;
        /// <summary>
        /// Values for type_. Only TYPE_FISH is tested in this file, by IsFish; the others are
        /// stored and serialized as they come from the master data.
        /// </summary>
        public const int TYPE_BIRD = 1;
        public const int TYPE_FISH = 2;
        public const int TYPE_LAND_ANIMAL = 3;
        public const int TYPE_LAND_INSECT = 4;

        // str
        public const int STR_IGNORE = 0;
        /// <summary>
        /// Values for str_, which Load parses from the data row and Serialize writes as a single
        /// byte.
        /// </summary>
        public const int STR_WEAK = 1;
        public const int STR_NORMAL = 2;
        public const int STR_STRONG = 3;

        // kind
        public const int KIND_SUZUME = 0;
        /// <summary>
        /// Kind ids that the IsBird, IsDog, IsCat, IsDuck, IsTonbo and IsTyoutyo groupings test,
        /// and that GetRare and GetHatchNeedParam switch on.
        /// </summary>
        public const int KIND_BIRD_1 = 1;
        public const int KIND_DUCK_0 = 2;
        public const int KIND_DOG_0 = 3;
        public const int KIND_CAT_0 = 4;
        public const int KIND_TONBO_0 = 5;
        public const int KIND_BUNTYOU = 6;
        public const int KIND_KARUGAMO_PARENT = 7;
        public const int KIND_KARUGAMO_CHILD = 8;
        public const int KIND_TYOUTYO_0 = 9;
        public const int KIND_TYOUTYO_1 = 10;
        public const int KIND_DOG_DACKS = 11;
        public const int KIND_FISH_SHADOW = 12;
        public const int KIND_FISH_TAI = 13;

        /// <summary>
        /// Values for state_. Script and the per-kind updates set them, and Draw reads them to
        /// choose the sprite set and frame.
        /// </summary>
        public const int STATE_STAND = 0;
        public const int STATE_FLY = 1;
        public const int STATE_EAT = 2;
        public const int STATE_MOVE = 3;
        public const int STATE_FLYAWAY = 4;
        public const int STATE_JOY = 5;
        public const int STATE_JUMP = 6;
        public const int STATE_ROTATE = 7;
        public const int STATE_FOOT = 8;
        public const int STATE_DIG = 9;
        public const int STATE_SLEEP = 10;
        public const int STATE_WAIT = 11;

        /// <summary>
        /// Facing values 0 to 3. They index every SEB_ANIMAL_* array, so they must stay in this
        /// order. Move derives them from the step angle.
        /// </summary>
        public const int DIRECTION_UP = 0;
        public const int DIRECTION_RIGHT = 1;
        public const int DIRECTION_DOWN = 2;
        public const int DIRECTION_LEFT = 3;

        /// <summary>
        /// Sprite-set indexes into apdat_.resAnimal_.seb, one for each facing of the walking
        /// animation.
        /// </summary>
        public const int SEB_ANIMAL_MOVE_TOP00 = 10;
        public const int SEB_ANIMAL_MOVE_RIGHT00 = 11;
        public const int SEB_ANIMAL_MOVE_BOTTOM00 = 12;
        public const int SEB_ANIMAL_MOVE_LEFT00 = 13;

        public const int SEB_ANIMAL_JOY_BOTTOM00 = 14;
        public const int SEB_ANIMAL_JOY_LEFT00 = 15;
        public const int SEB_ANIMAL_DIG_LEFT00 = 16;
        public const int SEB_ANIMAL_SLEEP_LEFT00 = 17;
        /// <summary>
        /// Marks a facing with no sprite set. Draw never indexes seb with it, because it forces or
        /// rerolls the facing onto a slot that holds a real value.
        /// </summary>
        public const int SEB_NOTHING = 9999;

        /// <summary>
        /// Walking sprite set for each facing, indexed by dir_ (0 up, 1 right, 2 down, 3 left).
        /// </summary>
        public static readonly int[] SEB_ANIMAL_MOVE = { SEB_ANIMAL_MOVE_TOP00, SEB_ANIMAL_MOVE_RIGHT00, SEB_ANIMAL_MOVE_BOTTOM00, SEB_ANIMAL_MOVE_LEFT00 };
        /// <summary>
        /// Only the down and left slots hold sprites. Draw forces DIRECTION_LEFT for the joy, dig
        /// and sleep states so that these arrays are read at index 3.
        /// </summary>
        public static readonly int[] SEB_ANIMAL_JOY = { SEB_NOTHING, SEB_NOTHING, SEB_ANIMAL_JOY_BOTTOM00, SEB_ANIMAL_JOY_LEFT00 };
        public static readonly int[] SEB_ANIMAL_DIG = { SEB_NOTHING, SEB_NOTHING, SEB_NOTHING, SEB_ANIMAL_DIG_LEFT00 };
        public static readonly int[] SEB_ANIMAL_SLEEP = { SEB_NOTHING, SEB_NOTHING, SEB_NOTHING, SEB_ANIMAL_SLEEP_LEFT00 };
        /// <summary>
        /// The waiting pose reuses the joy sprites, so only down and left are valid. Draw rerolls
        /// an up or right facing to one of them before indexing.
        /// </summary>
        public static readonly int[] SEB_ANIMAL_WAIT = { SEB_NOTHING, SEB_NOTHING, SEB_ANIMAL_JOY_BOTTOM00, SEB_ANIMAL_JOY_LEFT00 };

        // 行動・script用
        public const int SCR_WAIT = 0;
        /// <summary>
        /// Script opcodes stored in column 0 of a script_ row. Script handles SCR_WAIT, SCR_MOVE,
        /// SCR_DELETE, SCR_USE_CHIP, SCR_JUMP, SCR_ROTATE, SCR_FOOT and SCR_DIG.
        /// </summary>
        public const int SCR_MOVE = 1;
        public const int SCR_MOVE_ROUTE = 2;
        public const int SCR_DELETE = 3;
        public const int SCR_USE_CHIP = 4;
        public const int SCR_JUMP = 5;
        public const int SCR_FOOT = 6;
        public const int SCR_ROTATE = 7;
        public const int SCR_DIG = 8;

        /// <summary>
        /// Command queue of 10 rows, each holding [opcode, arg1, arg2, arg3]. Row 0 is the command
        /// in progress, and scriptLength_ counts the rows in use. Add_script drops any row beyond
        /// the tenth.
        /// </summary>
        public int[][] script_ = JTool.MakeArray<int[][]>(10, 4);

        /// <summary>
        /// BIRTH_FRAME_END is passed as the last Easing argument for height, with its sign flipped
        /// for the fly-away. FLY_TIME is the landing flight's length in frames and FLY_AWAY_TIME
        /// the leaving flight's. FLY_AWAY_TIME is also used as the dragonfly wait base, the fish
        /// dry-water threshold and the first argument in DrawLoveGauge.
        /// </summary>
        public const int BIRTH_FRAME_END = 80;
        public const int FLY_TIME = 42;
        public const int FLY_AWAY_TIME = 30;

        /// <summary>
        /// Base frame offsets in sprite set 0 for the sparrow-style bird poses. DrawSuzume adds 0
        /// or 2 for facing and an alternating 0 or 1 for the animation.
        /// </summary>
        public static int SUZUME_ACT_FLY = 0;
        public static int SUZUME_ACT_TUIBAMU = 4;
        public static int SUZUME_ACT_MOVE = 8;
        public static int SUZUME_ACT_FLYAWAY = 12;

        public bool notUse_;       	// 召喚時、リストに表示しない
        public bool firstAppear_;  	// 初めて登場したときに話しかける
        public string name_;
        /// <summary>
        /// Drives the behaviour dispatch in Update and the Is* tests. GetName and GetGatherItem use
        /// it as a direct index into the master data, while the 4-argument constructor goes through
        /// the tag id.
        /// </summary>
        public int kind_;
        public int lv_;

        /// <summary>
        /// Position in field cells. The fractional part is progress inside a cell, and GetQuaX and
        /// GetQuaY project it to the screen. Init sets all three axes to JInteger.MAX_VALUE, which
        /// means not placed.
        /// </summary>
        public double x_;
        public double y_;
        /// <summary>
        /// Height axis. Larger values are lower: gravity in Move2 adds to z_, jumps make vz_
        /// negative, and GetQuaY adds 5 pixels per unit.
        /// </summary>
        public double z_;
        public double vx_;
        public double vy_;
        public double vz_;

        public int frame_;// アニメーションのタイミングを図るためのアレ

        // bird用
        public int birthX_;
        public int birthY_;
        public int birthZ_;
        public int landX_;
        public int landY_;
        public int landZ_;
        public int flyawayX_;
        public int flyawayY_;
        public int flyawayZ_;
        /// <summary>
        /// flyFrame_ is the frame count at which a flying bird switches to eating. stayFrame_
        /// counts down the frames a bird spends on the ground before it flies away. The birth, land
        /// and flyaway points above are integer cells set by SetSuzume.
        /// </summary>
        public int flyFrame_;
        public int stayFrame_;

        /// <summary>
        /// One of the STATE_* values. Draw reads it every frame, and Script overwrites it whenever
        /// a command is active.
        /// </summary>
        public int state_;
        /// <summary>
        /// Rarity level, 0 to 4 in GetRare. Draw shows this many stars when drawRare is set and
        /// picks a swimming sprite variant for fish with 3 or more.
        /// </summary>
        public sbyte rare_;
        public int dir_;
        /// <summary>
        /// Floor height used by Move2. A falling animal stops at this z_ and its jump ends there.
        /// </summary>
        public int limitDepth_;
        /// <summary>
        /// Cleared by SCR_DELETE and when a bird finishes flying away. DeleteFlag then reports
        /// true.
        /// </summary>
        public bool exist_;
        public bool first_;  // indexのrare2以上が、一つ目のアニマルかどうかを判定する
        public Chip targetChip_;
        /// <summary>
        /// Movement speed, 3 by default. Move turns it into a step of speed/100 cells per frame, or
        /// speed/80 for a step purely along x, so 3 moves 0.03 or 0.0375 cells per frame.
        /// </summary>
        public double speed_;
        /// <summary>
        /// Number of live rows in script_. The behaviour updates queue new commands only when it is
        /// 0.
        /// </summary>
        public int scriptLength_;

        /// <summary>
        /// Links a duck child to the duck parent with the same value. -1 (set by Init) means no
        /// link.
        /// </summary>
        public int parentId_;

        /// <summary>
        /// While true, Update skips all behaviour but still runs the timers and Move2. OpenInit
        /// clears it.
        /// </summary>
        public bool reserved_;

        /// <summary>
        /// Serial number taken from GameForm.totalAnimalProductId_ in SetProductId, which wraps at
        /// JInteger.MAX_VALUE.
        /// </summary>
        public int productId_;
        public double opt_;			// 鳥はこれでスタート地点を記録する
        /// <summary>
        /// Butterflies use this as their current vertical wobble offset, kept within -0.5 to +0.5
        /// by UpdateTyoutyo.
        /// </summary>
        public double opt2_;
        /// <summary>
        /// Fill level of the satisfaction bar. DrawSatisfy treats 100 as a full bar.
        /// </summary>
        public int satisfaction_;
        /// <summary>
        /// Set by CommonJump and FishJump, which both ignore new jumps while it is true. Move2
        /// clears it on landing.
        /// </summary>
        public bool jumpingNow_;
        /// <summary>
        /// 0 when idle. SetBirth sets it to 1, Update advances it each frame, and it returns to 0
        /// on reaching 60.
        /// </summary>
        public int birthFrame_;
        public int rotateFrame_;
        public int footFrame_;
        public int jumpFrame_;
        public int digFrame_;
        /// <summary>
        /// Cleared while a jump or dig command runs and set again at the start of each Script call.
        /// </summary>
        public bool interactOk_;
        // 採集採掘や釣りなどのアレを入れるパラメータ
        public int status_heal_;
        public int status_charm_;
        public int status_charisma_;
        public int status_heal_max_;
        // 採集採掘や釣りなどのアレを入れるパラメータ MAX
        public int status_charm_max_;
        public int status_charisma_max_;
        /// <summary>
        /// Digging effect picked by DigItemEffect. effTime_ counts down from 100, after which
        /// UpdateDigEff sets effKind_ to -1 and effVal_ to 0.
        /// </summary>
        public int effTime_;
        public int effVal_;
        public int effKind_;
        public int staytime_;
        public int type_;
        public int fishGetItem_;
        /// <summary>
        /// Starts at 3000 in Init. Each love level-up in CheckFullLove adds 1000.
        /// </summary>
        public int restTerm_;
        /// <summary>
        /// Affection points. CheckFullLove subtracts the current limit whenever love_ reaches it
        /// and levels the animal up.
        /// </summary>
        public int love_;

        /// <summary>
        /// Area this animal belongs to. RandomMove only steps onto cells with the same area id, and
        /// AdjustPos pulls the animal back when it stands outside any area.
        /// </summary>
        public int areaProductId_;
        public int groundType_;
        /// <summary>
        /// True when a fish's current cell holds 30 or less water. Draw then uses the out-of-water
        /// sprite, and UpdateFish may make the fish jump.
        /// </summary>
        public bool nothingWater_;

        public int str_;

        // SatisfyAnimal用
        public bool summonOK_;
        /// <summary>
        /// summonCost_, summonCategory_ and entranceFee_ come from the data row in Load. A live
        /// instance copies them from AppData.animalData_ in its constructor.
        /// </summary>
        public int summonCost_;
        public int summonCategory_;
        public int entranceFee_;

        // Image
        public int image_h;
        public int image_w;

        // 図鑑画像識別フラグ
        public bool eggFlag_;

        // 箒を使ったときに回転のアニメになるかどうか
        public bool tomarigi_;

        // 動物図鑑用
        public int sebId_;
        public int imgId_;
        /// <summary>
        /// Up to 5 gather entries of [chance percent, item id, third value]. Load resets them to 0,
        /// UNUSE, UNUSE before parsing. GetGatherItem rolls rows 0 to 2.
        /// </summary>
        public int[][] gatherItemList_ = JTool.MakeArray<int[][]>(5, 3);
        public bool makeFishOK_;

        public string caption_;
        // 情報
        public int par_scene_;
        public int par_charm_;
        public int par_atmos_;

        // ユーザーステータスパラメータ
        public int paramBright_;
        public int paramNature_;
        public int paramClean_;
        public int paramComfort_;
        public int paramFun_;
        public int paramSport_;

        // 釣りゲーム用
        public int needLvSport_;
        public int needLvNature_;
        public int needLvAnimal_;
        public int needWaterQua_;

        // 収穫アイテムがなくても登場する,または、癒しパラなどで馴致しないかどうか
        public bool haveNoItem_;
        public string drawFulidashiStr_ = string.Empty;

        public int fishingFrame_;
        /// <summary>
        /// Base of GetLimitLove, which adds 10 times the square of GetLv().
        /// </summary>
        public int loveMax_ = 10;

        // karugamoChild用
        public double parentX_;
        /// <summary>
        /// Last known position of the matching duck parent, refreshed by SetParentPos. Both stay 0
        /// until a parent is found.
        /// </summary>
        public double parentY_;

        /// <summary>
        /// Frames left to show the satisfaction bar. AddSatisfy sets 40, and DrawSatisfy counts it
        /// down, so it only decreases on frames that are drawn.
        /// </summary>
        public int showSatisfyFrame_;

        private double oldX_;
        private double oldY_;

        /// <summary>
        /// The speech balloon shows while drawFulidashiTime_ is positive. UpdateFukidashi lowers it
        /// once per frame.
        /// </summary>
        public int drawFulidashiTime_;
        public int drawFulidashiX_;
        public int drawFulidashiY_;
        /// <summary>
        /// Frame countdowns, set to 50, that keep the love gauge and the level-up marker visible.
        /// Update lowers both by one each frame.
        /// </summary>
        public int showLoveGauge_;
        public int showLvupFrame_;

        /// <summary>
        /// Calls Init(0), which is a bird kind with x and y at JInteger.MAX_VALUE. InitBird's
        /// target cell then falls outside 0 to 59, so no flight path is set.
        /// </summary>
        public Animal() {
            Init();
        }

        /// <summary>
        /// Same as the default constructor but with the given kind. Passing a bird kind likewise
        /// leaves its flight path unset, because the coordinates are out of range.
        /// </summary>
        public Animal(int kind) {
            Init(kind);
        }

        /// <summary>
        /// Builds a live animal at cell (x, y, z) from the master record of its kind. The chip
        /// argument is not stored, and targetChip_ is set to null.
        /// </summary>
        public Animal(int kind, int x, int y, int z, Chip chip) {

            if (IsBird()) {
                Init(kind, x, y);
            } else {
                Init();
            }
            x_ = x;
            y_ = y;
            z_ = z;
            // The tag id from the kind must be set before rare_, type_ and every
            // AppData.animalData_[id_] read below, since all of them index by id_.
            id_ = main.AppData.GetTagIdAnimalFromKind(kind);
            vx_ = 0;
            vy_ = 0;
            vz_ = 0;
            kind_ = kind;
            // type_ is filled here from the master data. Until then IsFish returns false, because
            // Init leaves type_ at 0.
            rare_ = (sbyte)GetRareFromKind();
            type_ = GetTypeFromKind();
            exist_ = true;
            targetChip_ = null;
            imgId_ = 0;
            // Children copy the current counter, and a parent takes the same value and then
            // increments the counter. For example, with the counter at 0, two children get 0, then
            // a parent gets 0 and the counter becomes 1. A child made after its parent gets the
            // next value unless SetParentId changes it.
            if (kind_ == KIND_KARUGAMO_PARENT || kind_ == KIND_KARUGAMO_CHILD) {
                parentId_ = form.GameForm.karugamoParentAmount_;
                if (kind_ == KIND_KARUGAMO_PARENT) {
                    form.GameForm.karugamoParentAmount_++;
                    if (form.GameForm.karugamoParentAmount_ > JInteger.MAX_VALUE) form.GameForm.karugamoParentAmount_ = JInteger.MAX_VALUE;
                }
            }

            opt2_ = 0;
            // These fishing and ground fields are copied from the master record, because Init
            // reset them to defaults.
            fishGetItem_ = AppData.animalData_[this.id_].fishGetItem_;
            needLvSport_ = AppData.animalData_[this.id_].needLvSport_;
            needLvNature_ = AppData.animalData_[this.id_].needLvNature_;
            needLvAnimal_ = AppData.animalData_[this.id_].needLvAnimal_;
            needWaterQua_ = AppData.animalData_[this.id_].needWaterQua_;
            tomarigi_ = AppData.animalData_[this.id_].tomarigi_;
            groundType_ = AppData.animalData_[this.id_].groundType_;

            summonOK_ = AppData.animalData_[id_].summonOK_;
            summonCost_ = AppData.animalData_[id_].summonCost_;
            summonCategory_ = AppData.animalData_[id_].summonCategory_;
            entranceFee_ = AppData.animalData_[id_].entranceFee_;
            nothingWater_ = false;
        }

        /// <summary>
        /// Builds a master record from one data row. The shared apdat_ is fetched first if missing,
        /// and Init resets all fields. id_ and kind_ both start as the row number, and Load then
        /// replaces id_ with column 0.
        /// </summary>
        public Animal(int no, string src) {
            if (apdat_ == null) {
                apdat_ = main.AppData.GetInstance();
            }
            Init();
            id_ = no;
            kind_ = no;
            Load(src);
        }

        /// <summary>
        /// Reads columns in a fixed order through idx++, so the data file's column order must match
        /// exactly. A flag column is true when it holds any text. For example, a row starting "5",
        /// "", "1" gives id 5, notUse_ false and firstAppear_ true. Numeric columns go through
        /// JInteger.ParseInt.
        /// </summary>
        public void Load(string src) {
            int idx = 0;
            var split = StringUtil.Split(src, "\t");
            id_ = JInteger.ParseInt(split[idx++]);
            if (split[idx++] != "") notUse_ = true; else notUse_ = false;
            if (split[idx++] != "") firstAppear_ = true; else firstAppear_ = false;
            name_ = split[idx++];
            if (split[idx++] != "") summonOK_ = true; else summonOK_ = false;
            summonCost_ = JInteger.ParseInt(split[idx++]);
            summonCategory_ = JInteger.ParseInt(split[idx++]);
            entranceFee_ = JInteger.ParseInt(split[idx++]);

            if (split[idx++] != "") eggFlag_ = true; else eggFlag_ = false;
            if (split[idx++] != "") tomarigi_ = true; else tomarigi_ = false;

            groundType_ = JInteger.ParseInt(split[idx++]);

            str_ = JInteger.ParseInt(split[idx++]);
            type_ = JInteger.ParseInt(split[idx++]);

            sebId_ = JInteger.ParseInt(split[idx++]);
            imgId_ = JInteger.ParseInt(split[idx++]);

            rare_ = (sbyte)JInteger.ParseInt(split[idx++]);

            status_heal_ = JInteger.ParseInt(split[idx++]);
            status_charm_ = JInteger.ParseInt(split[idx++]);
            status_charisma_ = JInteger.ParseInt(split[idx++]);
            status_heal_max_ = JInteger.ParseInt(split[idx++]);
            status_charm_max_ = JInteger.ParseInt(split[idx++]);
            status_charisma_max_ = JInteger.ParseInt(split[idx++]);

            // Clears all 5 gather rows first, so that rows the data does not mention read as 0
            // percent with UNUSE items.
            for (int j = 0; j < 5; j++) {
                gatherItemList_[j][0] = 0;
                gatherItemList_[j][1] = AppData.UNUSE;
                gatherItemList_[j][2] = AppData.UNUSE;
            }
            // Gather rows are separated by "<br>" and values by commas. For example,
            // "30,12,1<br>10,7" fills row 0 with {30,12,1} and row 1 with {10,7,UNUSE}. At most 5
            // rows of 3 values fit the array.
            string value = split[idx++];
            if (value != null) {
                string[] num1 = StringUtil.Split(value, "<br>");
                if (num1 != null) {
                    for (int j = 0; j < num1.Length; j++) {
                        if (num1[j] != null) {
                            string[] num2 = StringUtil.Split(num1[j], ",");
                            for (int k = 0; k < num2.Length; k++) {
                                gatherItemList_[j][k] = JInteger.ParseInt(num2[k]);
                            }
                        }
                    }
                }
            }

            // haveNoItem_ and makeFishOK_ are flags, true when the column is non-empty.
            if (split[idx++] != "") haveNoItem_ = true; else haveNoItem_ = false;
            if (split[idx++] != "") makeFishOK_ = true; else makeFishOK_ = false;

            
            // Fishing requirements and the fished item id follow in this order, then the three
            // info values, the six user-status values and finally the caption.
            needLvSport_ = JInteger.ParseInt(split[idx++]);
            needLvNature_ = JInteger.ParseInt(split[idx++]);
            needLvAnimal_ = JInteger.ParseInt(split[idx++]);
            needWaterQua_ = JInteger.ParseInt(split[idx++]);
            fishGetItem_ = JInteger.ParseInt(split[idx++]);

            par_scene_ = JInteger.ParseInt(split[idx++]);
            par_charm_ = JInteger.ParseInt(split[idx++]);
            par_atmos_ = JInteger.ParseInt(split[idx++]);

            paramBright_ = JInteger.ParseInt(split[idx++]);
            paramNature_ = JInteger.ParseInt(split[idx++]);
            paramClean_ = JInteger.ParseInt(split[idx++]);
            paramComfort_ = JInteger.ParseInt(split[idx++]);
            paramFun_ = JInteger.ParseInt(split[idx++]);
            paramSport_ = JInteger.ParseInt(split[idx++]);
            // The caption is the last column read. Columns after it are ignored.
            caption_ = split[idx++];
        }

        public void Init() {
            Init(0);
        }

        /// <summary>
        /// Passes JInteger.MAX_VALUE for x and y. A bird kind therefore gets no flight path,
        /// because InitBird's bounds check fails.
        /// </summary>
        public void Init(int kind) {
            Init(kind, JInteger.MAX_VALUE, JInteger.MAX_VALUE);
        }

        /// <summary>
        /// Resets every runtime field to its default. JInteger.MAX_VALUE marks unset coordinates
        /// and UNUSE marks unset ids. Master-data fields that are not reset here, such as name_,
        /// caption_, rare_ and the param values, keep their old values.
        /// </summary>
        public void Init(int kind, int x, int y) {
            // bird
            birthX_ = JInteger.MAX_VALUE;
            // The bird path points are reset first, so InitBird further down can overwrite them
            // for bird kinds.
            birthY_ = JInteger.MAX_VALUE;
            birthZ_ = JInteger.MAX_VALUE;
            landX_ = JInteger.MAX_VALUE;
            landY_ = JInteger.MAX_VALUE;
            landZ_ = JInteger.MAX_VALUE;
            flyawayX_ = JInteger.MAX_VALUE;
            flyawayY_ = JInteger.MAX_VALUE;
            flyawayZ_ = JInteger.MAX_VALUE;
            flyFrame_ = 0;
            stayFrame_ = 0;
            // Position stays at JInteger.MAX_VALUE unless InitBird places a bird or the caller
            // sets x_, y_ and z_ afterwards.
            x_ = JInteger.MAX_VALUE;
            y_ = JInteger.MAX_VALUE;
            z_ = JInteger.MAX_VALUE;
            vx_ = 0;
            vy_ = 0;
            vz_ = 0;
            frame_ = 0;
            kind_ = kind;
            limitDepth_ = 0;
            exist_ = true;
            speed_ = 3;
            parentId_ = -1;
            reserved_ = false;
            opt_ = -1;
            opt2_ = -1;
            jumpingNow_ = false;
            // Only bird kinds get a flight path. InitBird also reads form.GameForm.depthMap_, so
            // the field must exist when a bird is initialised in range.
            if (IsBird()) {
                InitBird(x, y);
            }
            birthFrame_ = 0;
            rotateFrame_ = 0;
            footFrame_ = 0;
            jumpFrame_ = 0;
            digFrame_ = 0;
            interactOk_ = true;
            // Each Init call takes a new serial from the shared counter, including
            // re-initialisation.
            SetProductId();
            lv_ = 0;
            status_heal_ = 0;
            status_charm_ = 0;
            status_charisma_ = 0;
            staytime_ = 0;
            fishingFrame_ = 0;
            type_ = 0;
            str_ = 0;
            needLvSport_ = 0;
            needLvNature_ = 0;
            needLvAnimal_ = 0;
            notUse_ = false;
            firstAppear_ = false;
            restTerm_ = 3000;
            love_ = 0;
            tomarigi_ = false;
            // groundType_, summonCategory_ and areaProductId_ use UNUSE to mean none. RandomMove
            // compares areaProductId_ against the map directly.
            groundType_ = AppData.UNUSE;
            summonOK_ = false;
            summonCost_ = 0;
            summonCategory_ = AppData.UNUSE;
            entranceFee_ = 0;
            areaProductId_ = AppData.UNUSE;
        }

        /// <summary>
        /// Per-frame step. The order is: frame and timer counters, the birth counter, the gauge
        /// countdowns, the behaviour chosen by kind or type, and finally Move2 to apply velocity
        /// and gravity. Birds follow their own flight and never run Script. Every other kind runs
        /// its behaviour and then Script.
        /// </summary>
        public void Update() {
            // Counts up and wraps to 0 before JInteger.MAX_VALUE. Easing and the animation frame
            // selection read it.
            frame_ = (frame_ + 1) % JInteger.MAX_VALUE;
            CountStayTime();
            UpdateDigEff();
            if (fishingFrame_ > 0) fishingFrame_++;

            UpdateFukidashi();
            // 誕生演出
            if (birthFrame_ >= 1) birthFrame_++;
            // The birth effect runs for frames 1 to 59 and then switches off.
            if (birthFrame_ >= 60) birthFrame_ = 0;
            if (showLvupFrame_ >= 1) showLvupFrame_--;
            if (showLoveGauge_ >= 1) showLoveGauge_--;

            // Reserved animals keep counting timers and still fall under gravity in Move2, but
            // they queue and run no commands.
            if (reserved_) {
                // 初期化時だけここに
            } else if (IsBird()) {
                // Birds are driven purely by UpdateBird, which sets x_, y_ and z_ directly from
                // easing curves.
                UpdateBird();
            } else if (IsDog()) {
                UpdateCommon();
                Script();

            } else if (IsCat()) {
                UpdateCommon();
                Script();
            } else if (IsDuck()) {// カルガモ
                if (kind_ == KIND_KARUGAMO_CHILD) {
                    UpdateKarugamoChild();
                } else {
                    UpdateCommon();
                }
                Script();
            } else if (IsTonbo()) {
                UpdateTonbo();
                Script();
            } else if (IsTyoutyo()) {
                UpdateTyoutyo();
                Script();
            } else if (IsFish()) {
                UpdateFish();
                Script();
            } else {
                UpdateCommon();
                Script();

            }
            // Move2 has to come after the behaviour and Script, so that velocity changes made this
            // frame, such as a jump started by Script, move the animal before it is drawn.
            UpdateRestTerm();
            // 必ず最後に行う
            Move2();
        }

        /// <summary>
        /// True once exist_ has been cleared by SCR_DELETE or by a finished fly-away, which makes
        /// the animal ready for removal.
        /// </summary>
        public bool DeleteFlag() {
            bool temp = false;
            if (!exist_) {
                temp = true;
            }
            return temp;
        }

        /// <summary>
        /// Applies velocity once per frame. Then, for every non-bird, it adds 0.045 of downward
        /// pull to vz_ and lands the animal when it falls past limitDepth_.
        /// </summary>
        public void Move2() {
            x_ += vx_;
            y_ += vy_;
            z_ += vz_;
            if (!CheckInvalidGravityState()) {
                // For example, CommonJump's vz_ of -0.5 grows by 0.045 each frame, reaches 0 after
                // about 11 frames, and the animal then falls back to limitDepth_.
                vz_ += 0.045f;
                // Landing needs both conditions: below the floor and still moving down. When it
                // lands, z_ is clamped to the floor, vz_ is zeroed and jumpingNow_ is released.
                if (z_ > limitDepth_ && vz_ > 0) {
                    z_ = limitDepth_;
                    vz_ = 0;
                    jumpingNow_ = false;
                }
            }
        }

        /// <summary>
        /// True only for birds, whose height comes from the easing curves in UpdateBird rather than
        /// from gravity.
        /// </summary>
        public bool CheckInvalidGravityState() {
            bool temp = false;
            if (IsBird()) temp = true;
            return temp;
        }

        public void SetLimitDepth(int d) {
            SetLimitDepth(d, 0);
        }

        /// <summary>
        /// The floor height becomes d plus add. The one-argument overload passes add as 0.
        /// </summary>
        public void SetLimitDepth(int d, int add) {
            limitDepth_ = d + add;
        }

        public void Draw(Graphics g) {
            Draw(g, (int)x_, (int)y_, false);
        }

        public void Draw(Graphics g, bool drawRare) {
            Draw(g, (int)x_, (int)y_, drawRare);
        }

        public void Draw(Graphics g, int x2, int y2) {
            Draw(g, x2, y2, false);
        }

        /// <summary>
        /// Draws at field-pixel (x2, y2) offset by 7 and 4. Birds use DrawSuzume. Fish swim or show
        /// an out-of-water sprite. Every other animal picks a sprite set from state_ and dir_, then
        /// the love gauge and level-up marker. Satisfaction, balloon and rarity stars are drawn for
        /// all. Several branches change dir_ as a side effect.
        /// </summary>
        public void Draw(Graphics g, int x2, int y2, bool drawRare) {
            int x = x2 + 7;
            int y = y2 + 4;
            int seb = GetSebFromKind(kind_);
            int img = GetImgFromKind();
            int animTiming = GetAnimTimingFromKind(frame_);
            if (IsBird()) {
                DrawSuzume(g, x + 2, y, img, animTiming);
            } else if (IsFish()) {
                // Swimming sprite for a fish in water and not jumping. Image 100 is the base, 101
                // is for rarity 3 and 102 for rarity 4 or more.
                if (!nothingWater_ && !jumpingNow_) {
                    int s = 0;
                    int f = 0;
                    int imgIdx = 100;
                    if (rare_ >= 4) imgIdx = 102;
                    if (rare_ == 3) imgIdx = 101;
                    f = (frame_ / animTiming) % 4;
                    s = SEB_ANIMAL_MOVE[dir_];
                    // Facings 1 (right) and 2 (down) are drawn mirrored, so the sprite sets for
                    // those facings hold the left and up poses.
                    if (dir_ == 2 || dir_ == 1) {
                        g.SetFlipMode(1);
                    }
                    apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[s], apdat_.resAnimal_.img[imgIdx], f);
                    g.SetFlipMode(0);
                } else {
                    // Out of water or mid-jump, the fish uses sprite set 18 at frame 0 with its
                    // own image id. GetImgFromKind only returns 100 when the fish is swimming.
                    apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[18], apdat_.resAnimal_.img[img], 0);
                }
            } else {
                int s = 0;
                int f = 0;
                // Default animation frame from 0 to 3. With the usual timing of 5, it moves on
                // every 5 frames: frame_ 0 to 4 gives 0, 5 to 9 gives 1, and so on.
                f = (frame_ / animTiming) % 4;
                // Waiting has no up or right sprite. Either facing is rerolled, with a coin flip
                // between down and left, each time Draw runs. Once it is down or left it stays
                // there.
                if (state_ == STATE_WAIT) {
                    if (dir_ == 1) {
                        if (AppData.Random(2) == 1) dir_ = DIRECTION_DOWN; else dir_ = DIRECTION_LEFT;
                    }
                    if (dir_ == 0) {
                        if (AppData.Random(2) == 1) dir_ = DIRECTION_DOWN; else dir_ = DIRECTION_LEFT;
                    }
                    s = SEB_ANIMAL_WAIT[dir_];
                } else if (state_ == STATE_JUMP) {
                    dir_ = DIRECTION_LEFT;
                    s = SEB_ANIMAL_MOVE[dir_];
                } else if (state_ == STATE_ROTATE) {
                    // Spins through left, down, right and up, two rotateFrame_ ticks per facing.
                    // For example, rotateFrame_ 4 or 5 gives right.
                    switch ((rotateFrame_ / 2) % 4) {
                        case 0:
                            dir_ = DIRECTION_LEFT;
                            break;
                        case 1:
                            dir_ = DIRECTION_DOWN;
                            break;
                        case 2:
                            dir_ = DIRECTION_RIGHT;
                            break;
                        case 3:
                            dir_ = DIRECTION_UP;
                            break;
                    }
                    s = SEB_ANIMAL_MOVE[dir_];
                } else if (state_ == STATE_FOOT) {
                    // Stamping alternates animation frames 1 and 3, switching every 4 footFrame_
                    // ticks.
                    switch ((footFrame_ / 4) % 2) {
                        case 0:
                            f = 1;
                            break;
                        case 1:
                            f = 3;
                            break;
                    }
                    s = SEB_ANIMAL_MOVE[dir_];
                } else if (state_ == STATE_JOY) {
                    dir_ = DIRECTION_LEFT;
                    s = SEB_ANIMAL_JOY[dir_];
                } else if (state_ == STATE_DIG) {
                    dir_ = DIRECTION_LEFT;
                    s = SEB_ANIMAL_DIG[dir_];
                    f = (frame_ / 3) % 4;
                } else if (state_ == STATE_SLEEP) {
                    dir_ = DIRECTION_LEFT;
                    s = SEB_ANIMAL_SLEEP[dir_];
                    f = (frame_ / 22) % 4;
                } else {
                    s = SEB_ANIMAL_MOVE[dir_];
                }
                try {
                    if (tomarigi_) {
                        // 歩かないやつ
                        int spdRate = 50;
                        // Animals with tomarigi_ set first draw the layer from resAnimal_.DrawSeb
                        // with spdRate 50. They then use sprite set 19, or 21 while asleep, and
                        // mirror it for right or down facing.
                        apdat_.resAnimal_.DrawSeb(g, x + 6, y + 2, spdRate);
                        s = 19;
                        if (state_ == STATE_SLEEP) s = 21;
                        if (dir_ == 2 || dir_ == 1) {
                            g.SetFlipMode(1);
                        }
                        apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[s], apdat_.resAnimal_.img[img], f);
                        g.SetFlipMode(0);
                    } else {
                        // 歩くやつ
                        if (state_ == STATE_MOVE || state_ == STATE_ROTATE || state_ == STATE_WAIT) {
                            // Walking animals mirror only in the move, rotate and wait states. In
                            // the other states the facing was already forced to left.
                            if (dir_ == 2 || dir_ == 1) {
                                g.SetFlipMode(1);
                            }
                        }
                        apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[s], apdat_.resAnimal_.img[img], f);
                        g.SetFlipMode(0);
                    }

                } catch (Exception) {
                    // A failure while drawing the sprite is logged with the image id. The love
                    // gauge and level-up marker below are still drawn.
                    Log.Print("Animal.Draw() エラー  drawImgId : " + img);
                }
                DrawLoveGauge(g, x, y);
                DrawLVUP(g, x, y);
            }
            // Drawn for every animal: the satisfaction bar 3 px left and 18 px above the sprite,
            // and the balloon 17 px above it.
            DrawSatisfy(g, x - 3, y - 18);
            DrawFukidashi(g, x + 3, y - 17);
            // レアリティ表示
            if (drawRare) {
                // Draws rare_ star icons 6 px apart, centred around the sprite. For rarity 3 the
                // offsets are -4, 2 and 8.
                for (int j = 0; j < rare_; j++) {
                    apdat_.resCom_.DrawSeb(g, x + 6 * j + 5 - rare_ * 3, y + 3, 97);
                }
            }
        }

        /// <summary>
        /// Sort key for drawing order, computed from the screen row y_ - x_ (rounded up by
        /// apdat_.RoundUp) times 14. Fish get +3 and dragonflies +2 so they sort past other objects
        /// on the same row. For example, x_ 3 and y_ 5 give 28, or 31 for a fish.
        /// </summary>
        public int CulcDepth() {
            double depth = y_ - x_;
            int value = apdat_.RoundUp(depth);
            value *= 14;
            if (IsFish()) {
                value += 3;
            }
            if (IsTonbo()) {
                value += 2;
            }
            return value;
        }

        /// <summary>
        /// Isometric screen x, at 28 px per cell of x_ + y_. For example, x_ 2 and y_ 3 give 140.
        /// </summary>
        public int GetQuaX() {
            int value = 0;
            value = (int)(28 * (y_ + x_));
            return value;
        }

        /// <summary>
        /// Isometric screen y: 14 px per cell of y_ - x_, plus 5 px per unit of height. For
        /// example, x_ 2, y_ 3 and z_ -2 give 14 - 10 = 4.
        /// </summary>
        public int GetQuaY() {
            int value = 0;
            value = (int)(14 * (y_ - x_));
            value += (int)(5 * z_);
            return value;
        }

        public int GetQuaX(int x, int y) {
            int value = 0;
            value = (int)(28 * (y_ + x_));
            return value;
        }

        public int GetQuaY(int x, int y, int z) {
            int value = 0;
            value = (int)(14 * (y_ - x_));
            value += (int)(5 * z_);
            return value;
        }

        public int GetSebFromKind(int kind) {
            int seb = 0;
            switch (kind) {
                case KIND_BIRD_1:
                    seb = 1;
                    break;
            }
            return seb;
        }

        /// <summary>
        /// Image id from the master record of this kind, found through the tag id. A fish that is
        /// swimming (in water and not jumping) gets image 100 instead.
        /// </summary>
        public int GetImgFromKind() {
            int imageNumber = 0;

            Animal animal;
            int idx = AppData.GetTagIdAnimalFromKind(this.kind_);
            animal = AppData.GetTargetAnimal(idx);

            imageNumber = animal.imgId_;
            if (IsFish() && !nothingWater_ && !jumpingNow_) {
                imageNumber = 100;
            }
            return imageNumber;
        }

        /// <summary>
        /// Frames per animation step. Dragonflies use 1 and butterflies 2; every other kind uses 5.
        /// </summary>
        public int GetAnimTimingFromKind(int frame) {
            int animTiming = 5;
            switch (kind_) {
                case KIND_TONBO_0:
                    animTiming = 1;
                    break;
                case KIND_TYOUTYO_0:
                    animTiming = 2;
                    break;
                case KIND_TYOUTYO_1:
                    animTiming = 2;
                    break;
            }
            return animTiming;
        }

        /// <summary>
        /// Sparkle sprite per rarity. Rarity 0 gives -1, which DrawKirakira treats as none. Rarity
        /// 1 to 4 and any other value give sprite 0.
        /// </summary>
        public int GetKirakiraSebFromRare() {
            int kirakiraNumber = 0;
            switch (rare_) {
                case 0:
                    kirakiraNumber = -1;
                    break;
                case 1:
                    kirakiraNumber = 0;
                    break;
                case 2:
                    kirakiraNumber = 0;
                    break;
                case 3:
                    kirakiraNumber = 0;
                    break;
                case 4:
                    kirakiraNumber = 0;
                    break;
            }
            return kirakiraNumber;
        }

        public void DrawKirakira(Graphics g, int x, int y) {
            int seb = GetKirakiraSebFromRare();

            if (seb == -1) return;
            // Plays the sparkle at half the frame rate, wrapping at the sprite's frame count.
            apdat_.resEffect_.DrawSeb(g, x - 2, y - 2, seb, (frame_ / 2) % apdat_.resEffect_.seb[seb].GetMaxFrame());
        }

        /// <summary>
        /// Despite the name, it reads the master record by id_. id_ must therefore already be the
        /// tag id, as in the 4-argument constructor.
        /// </summary>
        public int GetRareFromKind() {
            Animal animalData = AppData.GetTargetAnimal(id_);
            return animalData.rare_;
        }

        /// <summary>
        /// Also reads by id_, so IsFish on a new instance only works after this result is stored in
        /// type_.
        /// </summary>
        public int GetTypeFromKind() {
            Animal animalData = AppData.GetTargetAnimal(id_);
            return animalData.type_;
        }

        /// <summary>
        /// Bird sprite frame = pose base + facing offset (0 for right, 2 for left, unchanged 0 for
        /// up or down) + an alternating 0 or 1. For example, flying left at frame_ 5 gives (5/2)%2
        /// = 0, plus 2, plus 0, which is frame 2. States other than fly, fly-away, eat and move
        /// draw nothing.
        /// </summary>
        public void DrawSuzume(Graphics g, int x, int y, int imgId, int animTiming) {
            int s = 0;
            if (dir_ == DIRECTION_RIGHT) s = 0;
            if (dir_ == DIRECTION_LEFT) s = 2;
            if (state_ == STATE_FLY || state_ == STATE_FLYAWAY) {
                apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[0], apdat_.resAnimal_.img[imgId], (frame_ / 2) % 2 + s + SUZUME_ACT_FLY);
            } else if (state_ == STATE_EAT) {
                apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[0], apdat_.resAnimal_.img[imgId], (frame_ / 3) % 2 + s + SUZUME_ACT_TUIBAMU);
            } else if (state_ == STATE_MOVE) {
                apdat_.DrawSeb(g, x + 6, y + 2, apdat_.resAnimal_.seb[0], apdat_.resAnimal_.img[imgId], (frame_ / 3) % 2 + s + SUZUME_ACT_MOVE);
            }

        }

        /// <summary>
        /// Dragonfly wandering at speed 10. With an empty queue it picks a random direction and a
        /// distance of 2 to 5 cells. If the target is in range and its depth is neither 2 or more
        /// higher nor more than 1 lower, it queues a move followed by a 30 to 59 frame wait.
        /// </summary>
        public void UpdateTonbo() {
            speed_ = 10;

            int dir = 0;
            int wx = (int)x_;
            int wy = (int)y_;
            int dst = 2 + AppData.Random(4);
            if (scriptLength_ == 0) {
                switch (AppData.Random(4)) {
                    case 0:
                        dir = DIRECTION_DOWN;
                        wy = (int)y_ + dst;
                        break;
                    case 1:
                        dir = DIRECTION_RIGHT;
                        wx = (int)x_ + dst;
                        break;
                    case 2:
                        dir = DIRECTION_LEFT;
                        wx = (int)x_ - dst;
                        break;
                    case 3:
                        dir = DIRECTION_UP;
                        wy = (int)y_ - dst;
                        break;
                }
                // Out-of-field targets are dropped for this frame. The queue stays empty, so a new
                // direction is tried next frame.
                if (wx < 0 || wx >= 60 || wy < 0 || wy >= 60) return;

                // A target 2 or more depth steps higher only snaps the position to the cell's
                // integer corner and queues nothing.
                if (form.GameForm.depthMap_[wx][wy] >= form.GameForm.depthMap_[(int)x_][(int)y_] + 2) {
                    // スタート
                    x_ = (int)x_;
                    y_ = (int)y_;
                } else {
                    if (form.GameForm.depthMap_[wx][wy] >= form.GameForm.depthMap_[(int)x_][(int)y_] - 1) {
                        AddScript(SCR_MOVE, wx, wy, (int)speed_);
                        AddScript(SCR_WAIT, FLY_AWAY_TIME + AppData.Random(FLY_AWAY_TIME));
                    }
                }
            }
        }

        /// <summary>
        /// Butterfly motion. Every frame z_ and opt2_ shift together by -0.2 to +0.1 (Random(4)
        /// gives 0 to 3, minus 2, over 10). The offset is then clamped to ±0.5 and z_ is corrected
        /// by the same amount. For example, opt2_ 0.45 plus 0.1 is 0.55, which is pulled back by
        /// 0.05 to 0.5.
        /// </summary>
        public void UpdateTyoutyo() {
            int dir = 0;
            int wx = (int)x_;
            int wy = (int)y_;

            double rank = (AppData.Random(4) - 2) / 10.0;
            z_ += rank;
            opt2_ += rank;
            if (opt2_ >= 0.5) {
                double add = opt2_ - 0.5;
                z_ -= add;
                opt2_ -= add;
            } else if (opt2_ <= -0.5) {
                double add = -0.5 - opt2_;
                z_ += add;
                opt2_ += add;
            }

            // With an empty queue it queues a one-cell move in a random direction, with no terrain
            // or bounds check. Move treats a step outside the field as finished.
            int dst = 1;
            if (scriptLength_ == 0) {
                switch (AppData.Random(4)) {
                    case 0:
                        dir = DIRECTION_DOWN;
                        wy = (int)y_ + dst;
                        break;
                    case 1:
                        dir = DIRECTION_RIGHT;
                        wx = (int)x_ + dst;
                        break;
                    case 2:
                        dir = DIRECTION_LEFT;
                        wx = (int)x_ - dst;
                        break;
                    case 3:
                        dir = DIRECTION_UP;
                        wy = (int)y_ - dst;
                        break;
                }
                AddScript(SCR_MOVE, wx, wy, (int)speed_);
            }
        }

        /// <summary>
        /// Night is hours 20 through 6, from apdat_.GetTime() in seconds divided by 3600. It sets
        /// the sleep state and queues nothing. Script still runs afterwards, so any queued command
        /// overwrites state_.
        /// </summary>
        public void UpdateCommon() {
            // time
            int time = apdat_.GetTime();
            int hour = time / 3600;
            // nigth
            if (hour >= 20 || hour <= 6) {
                state_ = STATE_SLEEP;
                return;
            }

            // Pulls the animal back into its own area before it picks a new move.
            AdjustPos();

            // 箒を使ったときに動かない動物の処理がここにありますわ
            if (!tomarigi_) {
                // Walking animals with an empty queue wait 10 to 19 frames one time in three and
                // otherwise try a one-cell step.
                if (scriptLength_ == 0) {
                    if (AppData.Random(3) == 1) {
                        DoWait();
                    } else {
                        RandomMove();
                    }
                }
            } else {
                // 回転中でなければ方向転換
                if (rotateFrame_ == 0) {
                    // Non-walking animals just wait. When not spinning and the queue is empty,
                    // each frame has a 1 in 300 chance to flip between facing down (2) and left
                    // (3) and to restart the animation.
                    if (scriptLength_ == 0) {
                        state_ = STATE_WAIT;
                        if (AppData.Random(300) == 1) {
                            if (dir_ == 3) {
                                dir_ = 2;
                            } else {
                                dir_ = 3;
                            }
                            frame_ = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queues a wait of 10 to 19 frames. Its frame-reset argument stays at JInteger.MAX_VALUE,
        /// so frame_ is not reset.
        /// </summary>
        public void DoWait() {
            int value = AppData.Random(10) + 10;
            AddScript(SCR_WAIT, value);
        }

        /// <summary>
        /// Tries a one-cell step in a random direction and queues it only if every check passes.
        /// The checks are: field bounds (x below 60, y below 54), the restricted area, water of 30
        /// or less, no climb of 2 or more depth steps, no drop of more than 1, the same area id, an
        /// open map cell, and the edge flags of both cells. A failed check queues nothing.
        /// </summary>
        public void RandomMove() {
            int dir = 0;
            int ax = (int)x_;
            int ay = (int)y_;
            // Negative coordinates are clamped to 0 first, so the step and the depthMap_ lookups
            // below start from a valid cell.
            if (x_ < 0.0) x_ = 0;
            if (y_ < 0.0) y_ = 0;
            // 移動方向の決定ー
            switch (AppData.Random(4)) {
                case 0:
                    dir = DIRECTION_DOWN;
                    ay = (int)y_ + 1;
                    break;
                case 1:
                    dir = DIRECTION_RIGHT;
                    ax = (int)x_ + 1;
                    break;
                case 2:
                    dir = DIRECTION_LEFT;
                    ax = (int)x_ - 1;
                    break;
                case 3:
                    dir = DIRECTION_UP;
                    ay = (int)y_ - 1;
                    break;
            }
            // The second check also requires the target to lie at or left of
            // GameForm.RESTRICT_AREA_X and at or below GameForm.RESTRICT_AREA_Y in y.
            if (ax < 0 || ax >= 60 || ay < 0 || ay >= 54) return;
            // random範囲制限
            if (ax < 0 || ax > form.GameForm.RESTRICT_AREA_X || ay < form.GameForm.RESTRICT_AREA_Y || ay >= 54) return;
            // 移動可能か判定
            bool flag = true;
            // 水深1以下は行けない
            if (form.GameForm.GetPointWaterAmount(ax, ay) > 30) flag = false;
            // 段差が出来る場合は進めない
            if (form.GameForm.depthMap_[ax][ay] >= form.GameForm.depthMap_[(int)x_][(int)y_] + 2) flag = false;
            // 段差が、指定の段差以下なら進めない
            if (form.GameForm.depthMap_[ax][ay] < form.GameForm.depthMap_[(int)x_][(int)y_] - 1) flag = false;

            // The target's area id must equal this animal's exactly. An animal whose area is UNUSE
            // only steps onto cells whose area id is also UNUSE.
            if (form.GameForm.GetAreaProductId(ax, ay) != GetAreaProductId()) flag = false;
            if (form.GameForm.GetOpenMap(ax, ay) == false) flag = false;
            // 各種目標アイテムフラグ
            bool goalFlagNorth = false;
            bool goalFlagWest = false;
            bool goalFlagSouth = false;
            bool goalFlagEast = false;
            bool goalFlagNorth2 = false;
            bool goalFlagWest2 = false;
            bool goalFlagSouth2 = false;
            bool goalFlagEast2 = false;
            // Each cell's hutiMap_ value is split into bit flags, peeled from high to low: 8
            // north, 4 east, 2 west, 1 south. For example, 10 sets north and west. The current
            // cell and the target cell are decoded separately.
            int huti = form.GameForm.hutiMap_[(int)x_][(int)y_];
            int huti2 = form.GameForm.hutiMap_[ax][ay];
            if (huti >= 8) {
                huti -= 8;
                goalFlagNorth = true;
            }
            if (huti >= 4) {
                huti -= 4;
                goalFlagEast = true;
            }
            if (huti >= 2) {
                huti -= 2;
                goalFlagWest = true;
            }
            if (huti >= 1) {
                huti -= 1;
                goalFlagSouth = true;
            }

            if (huti2 >= 8) {
                huti2 -= 8;
                goalFlagNorth2 = true;
            }
            if (huti2 >= 4) {
                huti2 -= 4;
                goalFlagEast2 = true;
            }
            if (huti2 >= 2) {
                huti2 -= 2;
                goalFlagWest2 = true;
            }
            if (huti2 >= 1) {
                huti2 -= 1;
                goalFlagSouth2 = true;
            }

            // 降りられない方向を選んだ場合
            if (dir == DIRECTION_UP) {
                // For each direction, a flag on the current cell or the matching flag on the
                // target cell blocks the step. For example, moving up is blocked by the current
                // cell's north flag or the target's west flag.
                if (goalFlagNorth == true || goalFlagWest2 == true) flag = false;
            }
            if (dir == DIRECTION_DOWN) {
                if (goalFlagWest == true || goalFlagNorth2 == true) flag = false;
            }
            if (dir == DIRECTION_RIGHT) {
                if (goalFlagEast == true || goalFlagSouth2 == true) flag = false;
            }
            if (dir == DIRECTION_LEFT) {
                if (goalFlagSouth == true || goalFlagEast2 == true) flag = false;
            }
            // The speed stored with the move command is not used by Script, which always moves at
            // speed_.
            if (flag) {
                int speed = (int)(speed_);
                speed = (int)((speed * 100) / 100.0f);
                // 移動
                AddScript(SCR_MOVE, ax, ay, speed);
            }
        }

        /// <summary>
        /// Fish wandering. With an empty queue it tries a one-cell step into a cell that has more
        /// than 60 water, accepts a chip, and has no climb of 2 or more or drop of more than 1. It
        /// then marks the fish dry when its own cell holds 30 or less water.
        /// </summary>
        public void UpdateFish() {
            int dir = 0;
            int ax = (int)x_;
            int ay = (int)y_;

            if (scriptLength_ == 0) {
                switch (AppData.Random(4)) {
                    case 0:
                        dir = DIRECTION_DOWN;
                        ay = (int)y_ + 1;
                        break;
                    case 1:
                        dir = DIRECTION_RIGHT;
                        ax = (int)x_ + 1;
                        break;
                    case 2:
                        dir = DIRECTION_LEFT;
                        ax = (int)x_ - 1;
                        break;
                    case 3:
                        dir = DIRECTION_UP;
                        ay = (int)y_ - 1;
                        break;
                }
                // An out-of-field or restricted target returns early. This also skips the
                // dry-water check and leaves nothingWater_ unchanged for this frame.
                if (ax < 0 || ax >= 60 || ay < 0 || ay >= 60) return;
                // random範囲制限
                if (ax > form.GameForm.RESTRICT_AREA_X || ay < form.GameForm.RESTRICT_AREA_Y) return;

                // 移動可能か判定
                bool flag = true;
                // 水深1以下は行けない
                if (form.GameForm.GetPointWaterAmount(ax, ay) <= 60) flag = false;
                // The target cell must also pass GameForm.GetCheckChipSetablePoint.
                if (!form.GameForm.GetCheckChipSetablePoint(ax, ay)) flag = false;
                // 段差が出来る場合は進めない
                if (form.GameForm.depthMap_[ax][ay] >= form.GameForm.depthMap_[(int)x_][(int)y_] + 2) flag = false;
                // 段差が、指定の段差以下なら進めない
                if (form.GameForm.depthMap_[ax][ay] < form.GameForm.depthMap_[(int)x_][(int)y_] - 1) flag = false;
                if (flag) {
                    // 移動
                    AddScript(SCR_MOVE, ax, ay, (int)speed_);
                }
                nothingWater_ = false;
                // FLY_AWAY_TIME (30) serves as the dry-water threshold here. A stranded fish jumps
                // with a 1 in 8 chance on each frame that the queue is empty.
                if (form.GameForm.GetPointWaterAmount((int)x_, (int)y_) <= FLY_AWAY_TIME) {
                    nothingWater_ = true;
                    if (AppData.Random(8) == 1) Jump();
                }
            }
        }

        /// <summary>
        /// With an empty queue, a duck child refreshes its parent's position and steps one cell
        /// toward it along the axis with the larger gap. Ties go to y, and a gap of 0 steps -1.
        /// </summary>
        public void UpdateKarugamoChild() {
            if (scriptLength_ == 0) {
                SetParentPos();
                int dir = 0;
                double speed = speed_;
                speed *= (90 + AppData.Random(50)) / 200;
                if (speed < 2) speed = 1;
                double rx = parentX_ - x_;
                double ry = parentY_ - y_;
                double vx = JMath.Abs(rx);
                double vy = JMath.Abs(ry);
                // Manhattan distance to the parent, truncated, scales the speed: above 5 by 2.0,
                // above 4 by 1.6, above 3 by 1.4, above 2 by 1.2.
                int len = (int)(vx + vy);
                if (len > 5) {
                    speed *= 2.0;
                } else if (len > 4) {
                    speed *= 1.6;
                } else if (len > 3) {
                    speed *= 1.4;
                } else if (len > 2) {
                    speed *= 1.2;
                }


                int goalX = (int)x_;
                int goalY = (int)y_;
                // For example, a gap of rx 3 and ry -1 moves one cell along +x, and a gap of rx 0
                // and ry 0 moves one cell along -y.
                if (vx > vy) {
                    if (rx > 0) {
                        goalX++;
                    } else if (rx <= 0) {
                        goalX--;
                    }
                } else {
                    if (ry > 0) {
                        goalY++;
                    } else if (ry <= 0) {
                        goalY--;
                    }
                }
                // The computed speed goes into the command's third argument. Script does not use
                // it and moves at speed_.
                AddScript(SCR_MOVE, goalX, goalY, (int)speed);
            }
        }

        /// <summary>
        /// Bird life cycle, driven by frame_. First it flies from the birth point to the landing
        /// point over FLY_TIME frames. Then it eats on the ground while stayFrame_ counts down,
        /// switching to the move pose for the last few counts. Last it flies to the fly-away point
        /// over FLY_AWAY_TIME frames, after which exist_ is cleared.
        /// </summary>
        public void UpdateBird() {
            if (state_ == STATE_FLY) {
                // Easing works on integers, so cells are scaled by 1000 and divided back, which
                // keeps sub-cell precision. x and y use curve 31. z uses BIRTH_FRAME_END as its
                // last argument.
                int nowx = Graph.Easing(birthX_ * 1000, landX_ * 1000, FLY_TIME, frame_, 31);
                int nowy = Graph.Easing(birthY_ * 1000, landY_ * 1000, FLY_TIME, frame_, 31);
                int nowz = Graph.Easing(birthZ_ * 1000, landZ_ * 1000, FLY_TIME, frame_, BIRTH_FRAME_END);
                x_ = nowx / 1000.0;
                y_ = nowy / 1000.0;
                z_ = nowz / 1000.0;
                // Faces right when the summed x and y travel is zero or positive, and left
                // otherwise.
                if (landX_ - birthX_ + (landY_ - birthY_) >= 0) {
                    dir_ = DIRECTION_RIGHT;
                } else {
                    dir_ = DIRECTION_LEFT;
                }
                if (frame_ >= flyFrame_) {
                    state_ = STATE_EAT;
                }
            } else if (state_ == STATE_EAT || state_ == STATE_MOVE) {
                // With stayFrame_ counting down, counts 10 to 6 switch to the move pose and reset
                // frame_ to 1 each frame, counts 5 to 1 change nothing, and reaching 0 starts the
                // fly-away at frame 1.
                if (stayFrame_ > 0) {
                    stayFrame_--;
                    if (stayFrame_ <= 0) {
                        state_ = STATE_FLYAWAY;
                        frame_ = 1;
                    } else if (stayFrame_ <= 5) {
                    } else if (stayFrame_ <= 10) {
                        frame_ = 1;
                        state_ = STATE_MOVE;
                    }
                }
            } else if (state_ == STATE_FLYAWAY) {
                // The fly-away eases from the landing point to the fly-away point with curve 4,
                // and uses -BIRTH_FRAME_END as the last argument for z.
                int nowx = Graph.Easing(landX_ * 1000, flyawayX_ * 1000, FLY_AWAY_TIME, frame_, 4);
                int nowy = Graph.Easing(landY_ * 1000, flyawayY_ * 1000, FLY_AWAY_TIME, frame_, 4);
                int nowz = Graph.Easing(landZ_ * 1000, flyawayZ_ * 1000, FLY_AWAY_TIME, frame_, -BIRTH_FRAME_END);
                x_ = nowx / 1000.0;
                y_ = nowy / 1000.0;
                z_ = nowz / 1000.0;
                if (flyawayX_ - landX_ + (flyawayY_ - landY_) >= 0) {
                    dir_ = DIRECTION_RIGHT;
                } else {
                    dir_ = DIRECTION_LEFT;
                }
            }
            // Once frame_ reaches FLY_AWAY_TIME during the fly-away, the bird is marked for
            // deletion.
            if (frame_ >= FLY_AWAY_TIME && state_ == STATE_FLYAWAY) {
                exist_ = false;
            }
        }

        /// <summary>
        /// Picks a landing cell 0 to 2 cells along x and 0 to 3 along y from (x, y). The flight
        /// starts 1 to 4 cells past it on both axes, on the larger side or the smaller side by coin
        /// flip. It leaves 2 to 3 cells past it on the same side. Out-of-field landing cells set
        /// nothing.
        /// </summary>
        public void InitBird(int x, int y) {
            if (AppData.Random(2) == 1) {
                int tgx = x + AppData.Random(3);
                int tgy = y + AppData.Random(4);
                if (tgx >= 0 && tgx < 60 && tgy >= 0 && tgy < 60) {
                    // The landing height is the depth map value of the landing cell. The start
                    // height is -10, and the fly-away height is -10 minus 0 to 2.
                    int z = form.GameForm.depthMap_[tgx][tgy];
                    int copyLandX = tgx + (1 + AppData.Random(4));
                    int copyLandY = tgy + (1 + AppData.Random(4));
                    int copyLandZ = -10;
                    int copyFlayawayX = tgx + 2 + AppData.Random(2);
                    int copyFlayawayY = tgy + 2 + AppData.Random(2);
                    int copyFlayawayZ = copyLandZ - AppData.Random(3);
                    // SetSuzume's parameter order is start, land, fly-away. The copyLand* values
                    // are therefore the start point and tgx, tgy, z the landing point.
                    SetSuzume(copyLandX, copyLandY, copyLandZ, tgx, tgy, z, copyFlayawayX, copyFlayawayY, copyFlayawayZ);
                }
            } else {
                int tgx = x + AppData.Random(3);
                int tgy = y + AppData.Random(4);
                if (tgx >= 0 && tgx < 60 && tgy >= 0 && tgy < 60) {
                    int z = form.GameForm.depthMap_[tgx][tgy];
                    int copyLandX = tgx - (1 + AppData.Random(4));
                    int copyLandY = tgy - (1 + AppData.Random(4));
                    int copyLandZ = -10;
                    int copyFlayawayX = tgx - 2 - AppData.Random(2);
                    int copyFlayawayY = tgy - 2 - AppData.Random(2);
                    int copyFlayawayZ = copyLandZ - AppData.Random(3);
                    SetSuzume(copyLandX, copyLandY, copyLandZ, tgx, tgy, z, copyFlayawayX, copyFlayawayY, copyFlayawayZ);
                }
            }
        }

        /// <summary>
        /// Starts a landing flight. The bird is placed at the start cell with z_ at -5 whatever the
        /// given z, frame_ is 1, and it stays 35 to 40 frames on the ground.
        /// </summary>
        public void SetSuzume(int x, int y, int z, int landX, int landY, int landZ, int flyawayX, int flyawayY, int flyawayZ) {
            frame_ = 1;
            x_ = x;
            y_ = y;
            z_ = -5;
            birthX_ = x;
            birthY_ = y;
            birthZ_ = z;
            landX_ = landX;
            landY_ = landY;
            landZ_ = landZ;
            flyawayX_ = flyawayX;
            flyawayY_ = flyawayY;
            flyawayZ_ = flyawayZ;
            state_ = STATE_FLY;
            flyFrame_ = FLY_TIME;
            stayFrame_ = 35 + AppData.Random(6);
            dir_ = DIRECTION_RIGHT;
        }

        /// <summary>
        /// Fills every used row with JInteger.MAX_VALUE before emptying the queue, so stale
        /// commands cannot be read by index afterwards.
        /// </summary>
        public void ClearScript() {
            for (int i = 0; i < scriptLength_; i++) {
                for (int j = 0; j < script_[i].Length; j++) {
                    script_[i][j] = JInteger.MAX_VALUE;
                }
            }
            scriptLength_ = 0;
        }

        public void AddScript(int arg0) {
            Add_script(arg0, JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE);
        }

        public void AddScript(int arg0, int arg1) {
            Add_script(arg0, arg1, JInteger.MAX_VALUE, JInteger.MAX_VALUE);
        }

        public void AddScript(int arg0, int arg1, int arg2) {
            Add_script(arg0, arg1, arg2, JInteger.MAX_VALUE);
        }

        public void AddScript(int arg0, int arg1, int arg2, int arg3) {
            Add_script(arg0, arg1, arg2, arg3);
        }

        /// <summary>
        /// Appends at the tail. When all 10 rows are in use the command is silently dropped.
        /// </summary>
        void Add_script(int arg0, int arg1, int arg2, int arg3) {
            if (scriptLength_ >= script_.Length) return;
            // If the opcode is JInteger.MAX_VALUE, the row keeps its previous contents but is
            // still counted.
            if (arg0 != JInteger.MAX_VALUE) script_[scriptLength_][0] = arg0;
            if (arg0 != JInteger.MAX_VALUE) script_[scriptLength_][1] = arg1;
            if (arg0 != JInteger.MAX_VALUE) script_[scriptLength_][2] = arg2;
            if (arg0 != JInteger.MAX_VALUE) script_[scriptLength_][3] = arg3;
            scriptLength_++;
        }

        public void InsertScript(int arg0, int index) {
            Insert_script(arg0, JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE, index);
        }

        public void InsertScript(int arg0, int arg1, int index) {
            Insert_script(arg0, arg1, JInteger.MAX_VALUE, JInteger.MAX_VALUE, index);
        }

        public void InsertScript(int arg0, int arg1, int arg2, int index) {
            Insert_script(arg0, arg1, arg2, JInteger.MAX_VALUE, index);
        }

        public void InsertScript(int arg0, int arg1, int arg2, int arg3, int index) {
            Insert_script(arg0, arg1, arg2, arg3, index);
        }

        /// <summary>
        /// Inserts at index, moving rows index through the end down by one. index must be between 0
        /// and scriptLength_, and a full queue drops the command.
        /// </summary>
        void Insert_script(int arg0, int arg1, int arg2, int arg3, int index) {
            if (scriptLength_ >= script_.Length) return;
            for (int i = scriptLength_ - 1; i >= index; i--) {
                script_[i + 1][0] = script_[i][0];
                script_[i + 1][1] = script_[i][1];
                script_[i + 1][2] = script_[i][2];
                script_[i + 1][3] = script_[i][3];
            }

            script_[index][0] = arg0;
            script_[index][1] = arg1;
            script_[index][2] = arg2;
            script_[index][3] = arg3;
            scriptLength_++;
        }

        /// <summary>
        /// Removes the row at index, moves later rows up and blanks the freed last row. An empty
        /// queue is left unchanged.
        /// </summary>
        public void RemoveScript(int index) {
            if (scriptLength_ <= 0) return;
            for (int i = index; i < scriptLength_ - 1; i++) {
                script_[i][0] = script_[i + 1][0];
                script_[i][1] = script_[i + 1][1];
                script_[i][2] = script_[i + 1][2];
                script_[i][3] = script_[i + 1][3];
            }
            script_[scriptLength_ - 1][0] = JInteger.MAX_VALUE;
            script_[scriptLength_ - 1][1] = JInteger.MAX_VALUE;
            script_[scriptLength_ - 1][2] = JInteger.MAX_VALUE;
            script_[scriptLength_ - 1][3] = JInteger.MAX_VALUE;
            scriptLength_--;
        }

        /// <summary>
        /// Runs the head command. WAIT and MOVE can finish and fall through to the next command in
        /// the same frame. DELETE, USE_CHIP, JUMP, ROTATE, FOOT and DIG end the frame's processing.
        /// </summary>
        public void Script() {
            int n = 0;
            interactOk_ = true;
            while (scriptLength_ > 0) {
                n++;
                int[] now = script_[0];
                // WAIT
                if (now[0] == SCR_WAIT) {
                    // A WAIT counts down arg1 once per call. For example, AddScript(SCR_WAIT, 10)
                    // is removed on the 10th call, and the next command starts in that same call.
                    // arg2 equal to 1 restarts the animation on every frame of the wait.
                    state_ = STATE_WAIT;
                    if (now[2] == 1) frame_ = 0;
                    now[1]--;
                    if (now[1] <= 0) {
                        RemoveScript(0);
                        continue;
                    } else {
                        break;
                    }
                }
                // MOVE
                if (now[0] == SCR_MOVE) {
                    // A MOVE steps toward cell (arg1, arg2) at speed_. It finishes on arrival,
                    // after a 10 percent chance per neighbouring cell of a wood effect. arg3 is
                    // read but does not affect the movement.
                    state_ = STATE_MOVE;
                    int x = now[1];
                    int y = now[2];
                    int z = now[3];
                    int speed = (int)speed_;
                    z = (int)((z * 100) / 100.0f);
                    // Move clears the whole queue when the next step would drop into a hole. The
                    // next frame then starts from an empty queue.
                    if (Move((float)x_, (float)y_, x, y, speed)) {
                        CheckAroundWoodRelax();
                        RemoveScript(0);
                        continue;
                    } else {
                        break;
                    }
                }
                // DELETE
                if (now[0] == SCR_DELETE) {
                    // Removes the animal at the end of the frame through DeleteFlag. Later queued
                    // commands are not run this frame.
                    exist_ = false;
                    RemoveScript(0);
                    break;
                }
                // USE_CHIP
                if (now[0] == SCR_USE_CHIP) {
                    // Only consumes the command.
                    RemoveScript(0);
                    break;
                }
                // JUMP
                if (now[0] == SCR_JUMP) {
                    // A JUMP launches on its first tick and lasts 16 ticks (the value of
                    // SEB_ANIMAL_DIG_LEFT00). Interaction is blocked until it ends.
                    interactOk_ = false;
                    state_ = STATE_JUMP;
                    if (jumpFrame_ == 0) Jump();
                    jumpFrame_++;
                    if (jumpFrame_ >= SEB_ANIMAL_DIG_LEFT00) {
                        RemoveScript(0);
                        jumpFrame_ = 0;
                        interactOk_ = true;
                    }
                    break;
                }
                // ROTATE
                if (now[0] == SCR_ROTATE) {
                    // A ROTATE also lasts 16 ticks, which is two full spins at 2 ticks per facing
                    // in Draw.
                    state_ = STATE_ROTATE;
                    rotateFrame_++;
                    if (rotateFrame_ >= SEB_ANIMAL_DIG_LEFT00) {
                        RemoveScript(0);
                        rotateFrame_ = 0;
                    }
                    break;
                }
                // FOOT
                if (now[0] == SCR_FOOT) {
                    state_ = STATE_FOOT;
                    footFrame_++;
                    // A FOOT lasts 16 ticks and spawns a heart effect at ticks 8 and 14.
                    if (footFrame_ == 8 || footFrame_ == SEB_ANIMAL_JOY_BOTTOM00) BaseData.apdat_.AddEffectHeart(GetQuaX() + 2, GetQuaY() - 12);
                    if (footFrame_ >= SEB_ANIMAL_DIG_LEFT00) {
                        RemoveScript(0);
                        footFrame_ = 0;
                    }
                    break;
                }
                // DIG
                if (now[0] == SCR_DIG) {
                    // A DIG blocks interaction for 41 ticks and then calls Dig on the block under
                    // the animal.
                    interactOk_ = false;
                    state_ = STATE_DIG;
                    digFrame_++;
                    if (digFrame_ > 40) {
                        Dig();
                        RemoveScript(0);
                        digFrame_ = 0;
                    }
                    break;
                }
            } // while
        }

        /// <summary>
        /// One scratch vector shared by every Animal, used by Move to normalise the step direction.
        /// </summary>
        static Vector3D _vec3d = new Vector3D();

        /// <summary>
        /// Moves one step from (fromX, fromY) toward (toX, toY) and returns true when finished.
        /// Arrival snaps to the target. A step that would leave the 60-cell field also counts as
        /// finished, without moving. A step onto a cell whose depth is not above z_ - 2 clears the
        /// queue and returns false.
        /// </summary>
        public bool Move(float fromX, float fromY, float toX, float toY, double speed) {
            double ts = speed;
            // Already at the target: snap and report finished.
            if (JMath.Abs(toX - fromX) == 0.0f && JMath.Abs(toY - fromY) == 0.0f) {
                x_ = toX;
                y_ = toY;
                return true;
            }
            float vx = toX - fromX;
            float vy = toY - fromY;
            _vec3d.Set(vx, vy, 0);
            _vec3d.Normalize();
            float dx;
            // A step purely along x is scaled by speed/80 instead of speed/100. For example, speed
            // 3 gives dx 0.0375 instead of 0.03.
            if (vy == 0.0f) {
                dx = _vec3d.GetX() * (float)((float)ts / 80f);
            } else {
                dx = _vec3d.GetX() * (float)((float)ts / 100f);
            }
            float dy = _vec3d.GetY() * (float)((float)ts / 100f);

            // 範囲外チェック
            if (x_ + dx >= 60 || y_ + dy >= 60 || x_ + dx < 0 || y_ + dy < 0) {
                return true;
            }

            // The depth check uses the cell the step would enter, compared against the current
            // height z_.
            if (!(form.GameForm.depthMap_[(int)(x_ + dx)][(int)(y_ + dy)] > z_ - 2)) {
                // 穴の中へほうり込み
                try {
                    ClearScript();
                } catch (Exception) {
                }
                return false;
            }

            x_ += dx;
            y_ += dy;

            // Step angle in degrees from the screen-independent field axes: -45 to 45 faces right,
            // 45 to 135 down, -135 to -45 up, and anything else left.
            double radian = JMath.ToDegrees(System.Math.Atan2((double)dy, (double)dx));
            if (radian >= -45 && radian < 45) {
                dir_ = DIRECTION_RIGHT;
            } else if (radian >= 45 && radian < 135) {
                dir_ = DIRECTION_DOWN;
            } else if (radian < -45 && radian >= -135) {
                dir_ = DIRECTION_UP;
            } else {
                dir_ = DIRECTION_LEFT;
            }

            // Finished once the remaining gap on both axes is no larger than one step, so the last
            // step snaps instead of overshooting.
            if ((x_ == toX && y_ == toY) || (JMath.Abs(vx) <= JMath.Abs(dx)) && JMath.Abs(vy) <= JMath.Abs(dy)) {
                x_ = toX;
                y_ = toY;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Bird kinds are listed by kind_, while IsFish tests type_. An instance whose type_ has
        /// not been filled from the master data is therefore never treated as a fish.
        /// </summary>
        public bool IsBird() {
            bool ret = false;
            if (kind_ == KIND_BIRD_1
            || kind_ == KIND_BUNTYOU
            || kind_ == KIND_SUZUME) {
                ret = true;
            }
            return ret;
        }

        public bool IsDog() {
            bool ret = false;
            if (kind_ == KIND_DOG_0
            || kind_ == KIND_DOG_DACKS) {
                ret = true;
            }
            return ret;
        }

        public bool IsFish() {
            bool ret = false;
            if (type_ == TYPE_FISH) ret = true;
            return ret;
        }

        /// <summary>
        /// Dragonflies, butterflies and birds.
        /// </summary>
        public bool IsTouchIgnore() {
            bool ret = false;
            if (IsTonbo() || IsTyoutyo() || IsBird()) ret = true;
            return ret;
        }

        public bool IsCat() {
            bool ret = false;
            if (kind_ == KIND_CAT_0) {
                ret = true;
            }
            return ret;
        }

        public bool IsDuck() {
            bool ret = false;
            if (kind_ == KIND_DUCK_0
            || kind_ == KIND_KARUGAMO_PARENT
            || kind_ == KIND_KARUGAMO_CHILD) {
                ret = true;
            }
            return ret;
        }

        public bool IsTonbo() {
            bool ret = false;
            if (kind_ == KIND_TONBO_0) {
                ret = true;
            }
            return ret;
        }

        public bool IsTyoutyo() {
            bool ret = false;
            if (kind_ == KIND_TYOUTYO_0
            || kind_ == KIND_TYOUTYO_1) {
                ret = true;
            }
            return ret;
        }

        public void SetParentId(int id) {
            parentId_ = id;
        }

        /// <summary>
        /// Scans every animal on the field for a duck parent with the same parentId_. If several
        /// match, the last one wins. With no match, parentX_ and parentY_ keep their previous
        /// values.
        /// </summary>
        public void SetParentPos() {
            if (parentId_ < 0) return;
            if (kind_ != KIND_KARUGAMO_CHILD) return;
            for (int i = 0; i < form.GameForm.allAnimal_.Size(); i++) {
                if (form.GameForm.allAnimal_.ElementAt(i).kind_ == KIND_KARUGAMO_PARENT && form.GameForm.allAnimal_.ElementAt(i).parentId_ == parentId_) {
                    parentX_ = form.GameForm.allAnimal_.ElementAt(i).x_;
                    parentY_ = form.GameForm.allAnimal_.ElementAt(i).y_;
                }
            }
        }

        /// <summary>
        /// False for birds, dragonflies, butterflies, fish and duck children, and true for
        /// everything else.
        /// </summary>
        public bool IsComeHumanAnimal() {
            bool ret = true;
            if (IsBird()) ret = false;
            if (IsTonbo()) ret = false;
            if (IsTyoutyo()) ret = false;
            if (IsFish()) ret = false;
            if (kind_ == KIND_KARUGAMO_CHILD) ret = false;
            return ret;
        }

        public void SetProductId() {
            productId_ = form.GameForm.totalAnimalProductId_;
            // The shared counter wraps to 0 before JInteger.MAX_VALUE.
            form.GameForm.totalAnimalProductId_ = (form.GameForm.totalAnimalProductId_ + 1) % JInteger.MAX_VALUE;
        }

        public void OpenInit() {
            reserved_ = false;
        }

        /* 保存・読み込み */
        public void Serialize(java.io.OutputStream os) {

            // Save format, written in a fixed order that Deserialize reads back field by field.
            // kind_ and type_ come first so the reader knows whether the bird block and fish block
            // follow. type_, str_ and the four action counters are written as single bytes.
            bririlin.unity.util.StreamUtil.WriteInt(os, id_);
            bririlin.unity.util.StreamUtil.WriteInt(os, kind_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)type_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)str_);

            bririlin.unity.util.StreamUtil.WriteDouble(os, x_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, y_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, z_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, vx_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, vy_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, vz_);

            bririlin.unity.util.StreamUtil.WriteInt(os, frame_);
            /* bird */
            if (IsBird()) {
                bririlin.unity.util.StreamUtil.WriteInt(os, birthX_);
                bririlin.unity.util.StreamUtil.WriteInt(os, birthY_);
                bririlin.unity.util.StreamUtil.WriteInt(os, birthZ_);
                bririlin.unity.util.StreamUtil.WriteInt(os, landX_);
                bririlin.unity.util.StreamUtil.WriteInt(os, landY_);
                bririlin.unity.util.StreamUtil.WriteInt(os, landZ_);
                bririlin.unity.util.StreamUtil.WriteInt(os, flyawayX_);
                bririlin.unity.util.StreamUtil.WriteInt(os, flyawayY_);
                bririlin.unity.util.StreamUtil.WriteInt(os, flyawayZ_);
                bririlin.unity.util.StreamUtil.WriteInt(os, flyFrame_);
            }
            // The fish block is decided by type_, and the bird block by kind_.
            if (IsFish()) {
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)fishGetItem_);
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)needLvSport_);
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)needLvNature_);
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)needLvAnimal_);
            }
            /* end bird */

            bririlin.unity.util.StreamUtil.WriteInt(os, stayFrame_);

            bririlin.unity.util.StreamUtil.WriteInt(os, state_);
            bririlin.unity.util.StreamUtil.WriteByte(os, rare_);
            bririlin.unity.util.StreamUtil.WriteInt(os, dir_);
            bririlin.unity.util.StreamUtil.WriteInt(os, limitDepth_);
            bririlin.unity.util.StreamUtil.WriteBoolean(os, exist_);
            bririlin.unity.util.StreamUtil.WriteBoolean(os, first_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, speed_);
            // Each script row is written as a short row length followed by that many ints.
            bririlin.unity.util.StreamUtil.WriteInt(os, scriptLength_);

            for (int i = 0; i < scriptLength_; i++) {
                int[] temp = script_[i];
                bririlin.unity.util.StreamUtil.WriteShort(os, (short)temp.Length);
                for (int j = 0; j < temp.Length; j++) {
                    bririlin.unity.util.StreamUtil.WriteInt(os, temp[j]);
                }
            }
            bririlin.unity.util.StreamUtil.WriteInt(os, parentId_);
            bririlin.unity.util.StreamUtil.WriteBoolean(os, reserved_);
            bririlin.unity.util.StreamUtil.WriteInt(os, productId_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, opt_);
            bririlin.unity.util.StreamUtil.WriteDouble(os, opt2_);
            bririlin.unity.util.StreamUtil.WriteInt(os, satisfaction_);
            bririlin.unity.util.StreamUtil.WriteInt(os, birthFrame_);
            // These action counters fit in a byte, because Script resets them by tick 41 at the
            // latest.
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)rotateFrame_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)footFrame_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)jumpFrame_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)digFrame_);
            bririlin.unity.util.StreamUtil.WriteBoolean(os, interactOk_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)lv_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)status_heal_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)status_charm_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)status_charisma_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)effTime_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)effVal_);
            bririlin.unity.util.StreamUtil.WriteByte(os, (byte)effKind_);
            bririlin.unity.util.StreamUtil.WriteInt(os, staytime_);
            bririlin.unity.util.StreamUtil.WriteInt(os, restTerm_);
            bririlin.unity.util.StreamUtil.WriteInt(os, areaProductId_);
            bririlin.unity.util.StreamUtil.WriteShort(os, (short)love_);
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize wrote them. Any field added to one must be
        /// added to the other at the same position.
        /// </summary>
        public void Deserialize(java.io.InputStream stream) {
            id_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            kind_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            // kind_ and type_ must be restored before the IsBird and IsFish tests below pick the
            // optional blocks.
            type_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            str_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            x_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            y_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            z_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            vx_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            vy_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            vz_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            frame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            /* bird */
            if (IsBird()) {
                birthX_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                birthY_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                birthZ_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                landX_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                landY_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                landZ_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                flyawayX_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                flyawayY_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                flyawayZ_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
                flyFrame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            }
            if (IsFish()) {
                fishGetItem_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
                needLvSport_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
                needLvNature_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
                needLvAnimal_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            }
            /* end bird */

            stayFrame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);

            state_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            rare_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            dir_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            limitDepth_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            exist_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
            first_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
            speed_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            // The queue is emptied before rows are re-added through AddScript. Only the first 10
            // rows are kept, although every saved row is still read from the stream.
            ClearScript();
            scriptLength_ = 0;
            int aaa = 0;
            aaa = bririlin.unity.util.StreamUtil.ReadInt(stream);
            for (int i = 0; i < aaa; i++) {
                int tempxx = bririlin.unity.util.StreamUtil.ReadShort(stream);
                int[] tempar = new int[tempxx];
                for (int j = 0; j < tempxx; j++) {
                    tempar[j] = bririlin.unity.util.StreamUtil.ReadInt(stream);
                }
                // Each saved row must hold at least 4 ints. Serialize writes all 4 columns of
                // every row.
                AddScript(tempar[0], tempar[1], tempar[2], tempar[3]);
            }
            parentId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            reserved_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
            productId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            opt_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            opt2_ = bririlin.unity.util.StreamUtil.ReadDouble(stream);
            satisfaction_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            birthFrame_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            rotateFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            footFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            jumpFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            digFrame_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            interactOk_ = bririlin.unity.util.StreamUtil.ReadBoolean(stream);
            lv_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            status_heal_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            status_charm_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            status_charisma_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            effTime_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            effVal_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
            effKind_ = bririlin.unity.util.StreamUtil.ReadByte(stream);
            staytime_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            restTerm_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            areaProductId_ = bririlin.unity.util.StreamUtil.ReadInt(stream);
            love_ = bririlin.unity.util.StreamUtil.ReadShort(stream);
        }

        /// <summary>
        /// Raises satisfaction and shows the bar for 40 drawn frames.
        /// </summary>
        public void AddSatisfy(int add) {
            satisfaction_ += add;
            showSatisfyFrame_ = 40;
        }

        public void SubSatisfy(int sub) {
            satisfaction_ -= sub;
        }

        /// <summary>
        /// Hidden in watch mode. Each drawn frame lowers showSatisfyFrame_. When it reaches 30, 15
        /// and 0, a music-note effect is spawned. The bar is 20 by 4 px with an 18 px inner fill of
        /// 18 times satisfaction_ over 100, so satisfaction 50 fills 9 px.
        /// </summary>
        public void DrawSatisfy(Graphics g, int x, int y) {
            if (form.GameForm.watchMode_) return;
            if (showSatisfyFrame_ <= 0) return;
            showSatisfyFrame_--;
            if ((showSatisfyFrame_ % SEB_ANIMAL_JOY_LEFT00) == 0) {
                apdat_.AddEffectOnpu(GetQuaX() + 2, GetQuaY() - SEB_ANIMAL_JOY_BOTTOM00);
            }
            int width = 20;
            int height = 4;
            g.SetColor(20, 20, 20);
            g.FillRect(x, y, width, height);
            g.SetColor(60, 60, 60);
            g.FillRect(x + 1, y + 1, width - 2, height - 2);
            int rate = 0;
            int maxWidth = width - 2;
            rate = (maxWidth * satisfaction_) / 100;
            g.SetColor(250, 220, 30);
            g.FillRect(x + 1, y + 1, rate, height - 2);
        }

        /// <summary>
        /// Adds one level and 5 to each of the three base stats.
        /// </summary>
        public void LevelUp() {
            lv_++;
            status_heal_ += 5;
            status_charm_ += 5;
            status_charisma_ += 5;
        }

        /// <summary>
        /// Fish get one of the random hop strengths, and every other animal gets a fixed jump that
        /// also sets the jump state.
        /// </summary>
        public void Jump() {
            if (IsFish()) {
                FishJump();
            } else {
                CommonJump();
            }
        }

        /// <summary>
        /// Ignored while already airborne. vz_ -0.5 lifts the animal for about 11 frames under
        /// Move2's gravity.
        /// </summary>
        public void CommonJump() {
            if (jumpingNow_) return;
            double power = 0.5f;
            vz_ = -power;
            jumpingNow_ = true;
            state_ = STATE_JUMP;
        }

        /// <summary>
        /// Picks a hop strength from 10 equal outcomes: 0.07, 0.1, 0.12 and 0.14 each 2 in 10, and
        /// 0.27 and 0.47 each 1 in 10. Unlike CommonJump, state_ is left unchanged.
        /// </summary>
        public void FishJump() {
            if (jumpingNow_) return;
            double power = 0;
            switch (AppData.Random(10)) {
                case 0:
                    power = (0.07);
                    break;
                case 1:
                    power = (0.1);
                    break;
                case 2:
                    power = (0.12);
                    break;
                case 3:
                    power = (0.14);
                    break;
                case 4:
                    power = (0.07);
                    break;
                case 5:
                    power = (0.1);
                    break;
                case 6:
                    power = (0.12);
                    break;
                case 7:
                    power = (0.14);
                    break;
                case 8:
                    power = (0.27);
                    break;
                case 9:
                    power = (0.47);
                    break;
            }
            vz_ = -power;
            jumpingNow_ = true;
        }

        /// <summary>
        /// Birth sequence: start the birth counter and face left. Then queue a 10-frame wait, a
        /// stamp, a spin and a jump, each lasting 16 ticks in Script, and spawn a firework effect
        /// at the animal's screen position.
        /// </summary>
        public void SetBirth() {
            birthFrame_ = 1;
            dir_ = DIRECTION_LEFT;
            // The raw values match SCR_WAIT, SCR_FOOT, SCR_ROTATE and SCR_JUMP.
            AddScript(0, 10);
            AddScript(6);
            AddScript(7);
            AddScript(5);
            apdat_.AddEffectSummonHanabi(GetQuaX() + 4, GetQuaY());
        }

        /// <summary>
        /// Fixed rarity by kind. Unlisted kinds return 0.
        /// </summary>
        public static int GetRare(int kind) {
            int ret = 0;
            switch (kind) {
                // 0：スズメ
                case KIND_SUZUME:
                    ret = 1;
                    break;
                // 1：ジュウイチ
                case KIND_BIRD_1:
                    ret = 1;
                    break;
                // 2：アヒル
                case KIND_DUCK_0:
                    ret = 1;
                    break;
                // 3：犬
                case KIND_DOG_0:
                    ret = 1;
                    break;
                // 4：猫
                case KIND_CAT_0:
                    ret = 1;
                    break;
                // 5：トンボ
                case KIND_TONBO_0:
                    ret = 0;
                    break;
                // 6：チビ
                case KIND_BUNTYOU:
                    ret = 1;
                    break;
                // 7：カルガモ親
                case KIND_KARUGAMO_PARENT:
                    ret = 1;
                    break;
                // 8：カルガモ子
                case KIND_KARUGAMO_CHILD:
                    ret = 1;
                    break;
                // 9：チョウチョ1
                case KIND_TYOUTYO_0:
                    ret = 0;
                    break;
                // 10：チョウチョ2
                case KIND_TYOUTYO_1:
                    ret = 0;
                    break;
                // 11：ダックス
                case KIND_DOG_DACKS:
                    ret = 1;
                    break;
                // 12：魚影
                case KIND_FISH_SHADOW:
                    ret = 1;
                    break;
                // 13：タイ 
                case KIND_FISH_TAI:
                    ret = 4;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Shared result buffer. GetHatchNeedParam returns this same array every time and
        /// overwrites it on the next call, so callers that keep the values must copy them.
        /// </summary>
        public static int[] hNP_ = new int[6];

        /// <summary>
        /// Fills the shared buffer with six requirements for the kind. Unlisted kinds get
        /// JInteger.MAX_VALUE in all six.
        /// </summary>
        public static int[] GetHatchNeedParam(int kind) {
            switch (kind) {
                case KIND_BIRD_1:
                    SHNP(2000, 2000, 2000, 2000, 2000, 2000);
                    break;
                case KIND_DUCK_0:
                    SHNP(0, 0, 0, 0, 0, 0);
                    break;
                case KIND_KARUGAMO_PARENT:
                    SHNP(0, 0, 0, 0, 0, 0);
                    break;
                case KIND_KARUGAMO_CHILD:
                    SHNP(2000, 2000, 2000, 2000, 2000, 2000);
                    break;
                case KIND_FISH_SHADOW:
                    SHNP(2000, 2000, 2000, 2000, 2000, 2000);
                    break;
                case KIND_FISH_TAI:
                    SHNP(0, 0, 0, 0, 0, 0);
                    break;
                default:
                    SHNP(JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE, JInteger.MAX_VALUE);
                    break;
            }
            return hNP_;
        }

        /// <summary>
        /// Writes the six values into the shared buffer in argument order.
        /// </summary>
        public static void SHNP(int a, int b, int c, int d, int e, int f) {
            hNP_[0] = a;
            hNP_[1] = b;
            hNP_[2] = c;
            hNP_[3] = d;
            hNP_[4] = e;
            hNP_[5] = f;
        }

        /// <summary>
        /// True when the block at the animal's cell, at the depth returned by GetPosDepth, has a
        /// buried item.
        /// </summary>
        public bool CheckFootBuryItem() {
            bool ret = false;
            int depth = form.GameForm.GetPosDepth((int)x_, (int)y_);
            Block block = form.GameForm.allBlock_[(int)x_][(int)y_][depth];
            if (block.buryItem_ != null) return true;
            return ret;
        }

        /// <summary>
        /// Breaks the block at the animal's cell and surface depth. A block of kind 3 is skipped in
        /// favour of the one at depth + 1. When the break yields an item, it shows the get-item and
        /// sparkle effects and starts the item's dig effect.
        /// </summary>
        public void Dig() {
            int depth = form.GameForm.GetPosDepth((int)x_, (int)y_);
            Block block = form.GameForm.allBlock_[(int)x_][(int)y_][depth];
            if (block.kind_ == 3) {
                Log.Print("qwqwqwqwqwqw");
                block = form.GameForm.allBlock_[(int)x_][(int)y_][depth + 1];
            }
            Item item = block.Crash(block, false);
            if (item != null) {
                apdat_.AddEffectGetItem(GetQuaX() + 9, GetQuaY() + 2 + 8, item.kind_);
                DigItemEffect(item.kind_);
                apdat_.AddEffectKirakira(GetQuaX(), GetQuaY());
            }
        }

        public void DigItemEffect(int itemkind) {
            int kind = AppData.itemData_[itemkind].digEffectKind_;
            int value = AppData.itemData_[itemkind].digEffectVal_;
            // The dig effect lasts 100 frames. UpdateDigEff counts it down from Update.
            effTime_ = 100;
            effVal_ = value;
            effKind_ = kind;
        }

        /// <summary>
        /// Clears the effect on the frame the timer reaches 0. A timer already at 0 is left
        /// untouched.
        /// </summary>
        public void UpdateDigEff() {
            if (effTime_ > 0) {
                effTime_--;
                if (effTime_ == 0) {
                    effKind_ = -1;
                    effVal_ = 0;
                }
            }
        }

        public void CountStayTime() {
        }

        /// <summary>
        /// Stores the balloon text, its position and its lifetime in frames. Update counts the
        /// lifetime down and Draw shows it while positive.
        /// </summary>
        public void SetFukidashi(string strOrg, int x, int y, int frame) {
            drawFulidashiTime_ = frame;
            drawFulidashiStr_ = strOrg;
            drawFulidashiX_ = x;
            drawFulidashiY_ = y;
        }

        /// <summary>
        /// Anchors the balloon at the animal's current cell.
        /// </summary>
        public void SetFukidashi(string strOrg, int frame) {
            SetFukidashi(strOrg, (int)x_, (int)y_, frame);
        }

        public void DrawFukidashi(Graphics g) {
            if (drawFulidashiTime_ <= 0) return;
            DrawFukidashiDirect(g, drawFulidashiStr_, (int)x_, (int)y_);
        }

        public void DrawFukidashi(Graphics g, int x, int y) {
            if (drawFulidashiTime_ <= 0) return;
            DrawFukidashiDirect(g, drawFulidashiStr_, x, y);
        }

        /// <summary>
        /// The text is translated through Language.LT and trimmed. A new Balloon is built on every
        /// draw call.
        /// </summary>
        public void DrawFukidashiDirect(Graphics g, string strOrg, int x, int y) {
            string str = Language.LT(strOrg, string.Empty).Trim();
            Balloon balloon = new Balloon(str, -15972869);
            balloon.Draw(g, x, y);
        }

        public void UpdateFukidashi() {
            if (drawFulidashiTime_ > 0) drawFulidashiTime_--;
        }

        public string GetCaption() {
            return caption_;
        }

        /// <summary>
        /// Copies the master-data fields, love_ and the gather table into dst. Position, state,
        /// rarity, type, stats and the script queue are not copied.
        /// </summary>
        public void Copy(Animal dst) {
            dst.id_ = id_;
            dst.name_ = name_;
            dst.caption_ = caption_;
            dst.haveNoItem_ = haveNoItem_;
            dst.firstAppear_ = firstAppear_;
            dst.kind_ = kind_;
            dst.exist_ = exist_;
            dst.str_ = str_;
            dst.eggFlag_ = eggFlag_;
            dst.tomarigi_ = tomarigi_;
            dst.groundType_ = groundType_;
            dst.summonOK_ = summonOK_;
            dst.summonCost_ = summonCost_;
            dst.summonCategory_ = summonCategory_;
            dst.entranceFee_ = entranceFee_;
            dst.paramSport_ = paramSport_;
            dst.paramNature_ = paramNature_;
            dst.paramComfort_ = paramComfort_;
            dst.paramFun_ = paramFun_;
            dst.paramBright_ = paramBright_;
            dst.paramClean_ = paramClean_;
            dst.love_ = love_;
            for (int i = 0; i < 5; i++) {
                for (int j = 0; j < 3; j++) {
                    dst.gatherItemList_[i][j] = this.gatherItemList_[i][j];
                }
            }
        }

        public int[][] GetGatherItemList() {
            return gatherItemList_;
        }

        /// <summary>
        /// Reads the gather table of the master record indexed by kind_. It rolls the chance of row
        /// 0, then row 1, then row 2, and takes the item of the first that succeeds. If the chosen
        /// id is UNUSE it falls back to row 0's item. When no roll succeeds, itemId stays -1. An
        /// UNUSE result returns null.
        /// </summary>
        public Item GetGatherItem() {
            Item item = null;
            int itemId = -1;
            Animal animal = AppData.animalData_[this.kind_];
            int per1 = animal.gatherItemList_[0][0];
            int per2 = animal.gatherItemList_[1][0];
            int per3 = animal.gatherItemList_[2][0];
            if (apdat_.RandPer(per1)) {
                itemId = animal.gatherItemList_[0][1];
            } else if (apdat_.RandPer(per2)) {
                itemId = animal.gatherItemList_[1][1];
            } else if (apdat_.RandPer(per3)) {
                itemId = animal.gatherItemList_[2][1];
            }
            if (itemId == AppData.UNUSE) {
                itemId = animal.gatherItemList_[0][1];
            }
            if (itemId != AppData.UNUSE) {
                item = AppData.GetTargetItem(itemId);
            }
            return item;
        }

        /// <summary>
        /// Indexes the master record by kind_, not by id_.
        /// </summary>
        public string GetName() {
            Animal animal = AppData.GetTargetAnimal(kind_);
            string s = animal.name_;
            return s;
        }

        public int GetSummonCost() {
            int cost = summonCost_;

            return cost;
        }

        public void UpdateRestTerm() {
            if (IsBird() || IsFish() || IsTonbo() || IsTyoutyo()) return;
            if (state_ != STATE_MOVE) return;
        }

        /// <summary>
        /// Adds one love point per call, checks for a level-up, and shows the love gauge for 50
        /// frames.
        /// </summary>
        public void AddLove(int add) {
            love_++;
            CheckFullLove();
            showLoveGauge_ = 50;
        }

        public int GetLove() {
            return love_;
        }

        /// <summary>
        /// Love needed for the next level: loveMax_ plus 10 times the square of GetLv(). For
        /// example, lv_ 0 (GetLv 1) needs 20 and lv_ 2 (GetLv 3) needs 100.
        /// </summary>
        public int GetLimitLove() {
            return loveMax_ + (GetLv() * GetLv()) * 10;
        }

        /// <summary>
        /// Never goes below 0.
        /// </summary>
        public void SubLove(int sub) {
            love_ -= sub;
            if (love_ < 0) love_ = 0;
        }

        /// <summary>
        /// On reaching the limit, the limit is subtracted, keeping any excess, before LevelUp
        /// raises it. The animal then drops a gather item, sparkles, shows the level-up marker for
        /// 50 frames, gains a level, spawns a medal and extends restTerm_ by 1000.
        /// </summary>
        public void CheckFullLove() {
            if (GetLove() >= GetLimitLove()) {
                SubLove(GetLimitLove());
                LoveAct();
                int x = GetQuaX();
                int y = GetQuaY();
                apdat_.AddEffectKirakira2(x, y);
                showLvupFrame_ = 50;
                LevelUp();
                // Medal rank is the new lv_ divided by 10, plus 1, capped at 5. For example, lv_ 1
                // gives rank 1, lv_ 10 gives 2 and lv_ 45 gives 5.
                int rank = lv_ / 10 + 1;
                if (rank > 5) rank = 5;
                form.GameForm.GenerateMedal(x_, y_, 0.0f, rank);
                restTerm_ += 1000;
            }
        }

        /// <summary>
        /// Places the rolled gather item at the animal's position as a field item marked to show
        /// its rarity. Nothing happens when GetGatherItem returns null.
        /// </summary>
        public void LoveAct() {
            Item item = GetGatherItem();
            if (item != null) {
                Item temp = new Item(item.kind_, x_, y_, z_, true);
                temp.drawRareFlag_ = true;
                form.GameForm.dangeonItems_.AddElement(temp);
            }
        }

        public void SetAreaProductId(int val) {
            areaProductId_ = val;
        }

        public int GetAreaProductId() {
            return areaProductId_;
        }

        public void DrawLoveGauge(Graphics g, int x, int y) {
            if (showLoveGauge_ <= 0) return;
            int rate = GetLove();
            int maxRate = GetLimitLove();
            // Hands the current love and the limit to InsertGameObject, anchored 6 px left and 3
            // px below the draw point.
            apdat_.InsertGameObject(FLY_AWAY_TIME, 0, 99999, rate, maxRate, x - 6, y + 3);
        }

        public void DrawLVUP(Graphics g, int x, int y) {
            if (showLvupFrame_ <= 0) return;
            apdat_.InsertGameObject(31, 0, 100000, 0, 0, x - 6, y + 3);
        }

        /// <summary>
        /// Levels are shown one-based, so lv_ 0 is level 1. GetLimitLove and the Get*Param methods
        /// use this value.
        /// </summary>
        public int GetLv() {
            return lv_ + 1;
        }

        /// <summary>
        /// After each finished move, checks the four neighbouring cells for wood. Each start point
        /// is shifted by one cell's screen offset, ±28 px in x and ±14 px in y, matching GetQuaX
        /// and GetQuaY.
        /// </summary>
        public void CheckAroundWoodRelax() {
            int startQuaX = GetQuaX() + SEB_ANIMAL_JOY_BOTTOM00;
            int startQuaY = GetQuaY() + 5;
            int endQuaX = GetQuaX();
            int endQuaY = GetQuaY();
            CheckWoodRelax((int)x_ - 1, (int)y_, startQuaX - 28, startQuaY + SEB_ANIMAL_JOY_BOTTOM00, endQuaX, endQuaY);
            CheckWoodRelax((int)x_ + 1, (int)y_, startQuaX + 28, startQuaY - SEB_ANIMAL_JOY_BOTTOM00, endQuaX, endQuaY);
            CheckWoodRelax((int)x_, (int)y_ - 1, startQuaX - 28, startQuaY - SEB_ANIMAL_JOY_BOTTOM00, endQuaX, endQuaY);
            CheckWoodRelax((int)x_, (int)y_ + 1, startQuaX + 28, startQuaY + SEB_ANIMAL_JOY_BOTTOM00, endQuaX, endQuaY);
        }

        public void CheckWoodRelax(int x, int y, int startQuaX, int startQuaY, int endQuaX, int endQuaY) {
            int randRate = 10;
            // Each neighbour has its own 10 percent chance, and cells outside the field are
            // skipped.
            if (!apdat_.RandPer(randRate)) return;
            if (x >= 0 && x < 60 && y >= 0 && y < 60) {
                // 上から順に
                int[] result = form.GameForm.GetWoodMap(x, y);
                // The effect is spawned only when the first GetWoodMap value is 1. It flies from
                // the neighbour toward the animal and carries id_.
                if (result[0] == 1) {
                    apdat_.AddEffectFlyingObjectFromWood(startQuaX, startQuaY, endQuaX, endQuaY, id_);
                    return;
                }
            }
        }

        /// <summary>
        /// Level-scaled stats from apdat_.GetLvVal, using the one-based level, the base value and
        /// the maximum.
        /// </summary>
        public int GetParamHeal() {
            int val = apdat_.GetLvVal(GetLv(), status_heal_, status_heal_max_);
            return val;
        }

        public int GetParamCharm() {
            int val = apdat_.GetLvVal(GetLv(), status_charm_, status_charm_max_);
            return val;
        }

        public int GetParamCharisma() {
            int val = apdat_.GetLvVal(GetLv(), status_charisma_, status_charisma_max_);
            return val;
        }

        /// <summary>
        /// Returns the entrance fee value as the fishing experience.
        /// </summary>
        public int GetFishExp() {
            int val = entranceFee_;
            return val;
        }

        public void AdjustPos() {
            // アニマル指定以外の場所に存在していたら
            if (GetAreaProductId() != AppData.UNUSE && form.GameForm.GetAreaProductId((int)x_, (int)y_) == AppData.UNUSE) {
                // Runs only for an animal that has an area but stands on a cell with no area. It
                // tries one random orthogonal neighbour, then one random diagonal neighbour, and
                // snaps to the first that belongs to its own area. If both fail it stays put until
                // a later frame.
                bool flag = false;
                int ax = (int)x_;
                int ay = (int)y_;
                switch (AppData.Random(4)) {
                    case 0:
                        ay = (int)y_ + 1;
                        break;
                    case 1:
                        ax = (int)x_ + 1;
                        break;
                    case 2:
                        ax = (int)x_ - 1;
                        break;
                    case 3:
                        ay = (int)y_ - 1;
                        break;
                }
                // 本物のエリアに戻った
                if (form.GameForm.GetAreaProductId(ax, ay) == GetAreaProductId()) {
                    // Snapping to the integer cell drops any fractional position from an
                    // interrupted move.
                    x_ = ax;
                    y_ = ay;
                    flag = true;
                }
                // もう一度　やってダメなら諦める
                if (!flag) {
                    // The diagonal is measured from the unchanged position, since the first
                    // attempt failed and did not move the animal.
                    switch (AppData.Random(4)) {
                        case 0:
                            ax = (int)x_ + 1;
                            ay = (int)y_ + 1;
                            break;
                        case 1:
                            ax = (int)x_ + 1;
                            ay = (int)y_ - 1;
                            break;
                        case 2:
                            ax = (int)x_ - 1;
                            ay = (int)y_ + 1;
                            break;
                        case 3:
                            ax = (int)x_ - 1;
                            ay = (int)y_ - 1;
                            break;
                    }
                    // 本物のエリアに戻った
                    if (form.GameForm.GetAreaProductId(ax, ay) == GetAreaProductId()) {
                        x_ = ax;
                        y_ = ay;
                    }
                }
            }
        }
    }
}
