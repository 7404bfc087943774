/*
 * Holds the per-character state of one simulated person in the game world: the state and script
 * command codes, route-search node field indices, position, stats and effect slots, and the
 * drawing code that turns that state into sprites. The constructor runs Init to reset the fields,
 * then SetProductId to take a number from a counter held on GameForm. SetCharacter must then copy
 * a data.Character's values in, and DecideName reads male_, so it needs SetCharacter first. Draw
 * picks a per-state routine from state_ and passes it the picture centre worked out from the feet
 * position. All Humans share the static apdat_, routeMap_ and entrance and exit coordinates.
 */
using bririlin.unity.m3d4.util3d;
using java.util;
using bririlin.unity.ui;
using main;
using bririlin.unity.util;

namespace game
{
public partial class Human
{ 
public const int SHOW_EXP_LAG_TIME =33;
public const int SHOW_EXP_LAG_TIME_WAIT =15;
public const int GET_REWARD_LV_1 =1;
public const int GET_REWARD_LV_2 =7;
public const int GET_REWARD_LV_3 =14;
public const int REWARD_TYPE_RANDOM =0;
public const int REWARD_TYPE_CHIP =1;
public const int REWARD_TYPE_ANIMAL =2;
public const int REWARD_TYPE_INVEST =3;
public const int REWARD_TYPE_RESEARCH =4;
public const int REWARD_TYPE_QUEST =5;
public const int REWARD_TYPE_LABO =6;
public const int REWARD_TYPE_CHALLENGE =7;
public const int REWARD_TYPE_ITEM =8;
public const int REWARD_TYPE_BLOCK =9;
public const int REWARD_TYPE_EVENT =10;
public const int TYPE_ALLY =0;
public const int TYPE_ENEMY =1;
public const int TYPE_FRIEND =2;
public const int LV_MAX =999;
public const int AGE_CHILD =0;
public const int AGE_YOUNG =1;
public const int AGE_MIDDLE =2;
public const int AGE_ELDER =3;
public const int PHYSIQUE_CHILD =1;
public const int PHYSIQUE_ELDER =2;
public const int DIRECTION_UP =0;
public const int DIRECTION_RIGHT =1;
public const int DIRECTION_DOWN =2;
public const int DIRECTION_LEFT =3;
public const int DIRECTION_WAIT_DOWN =4;
/// <summary>
/// These are the values of state_ that Draw branches on. STATE_INVISIBLE, STATE_SLEEP and STATE_SIT
/// draw no body, and any value Draw does not list falls through to DrawMove.
/// </summary>
public const int STATE_WAIT =0;
public const int STATE_MOVE =1;
public const int STATE_GETITEM =2;
public const int STATE_KNOCK_DOWN =3;
public const int STATE_INTERACT =4;
public const int STATE_SIT =5;
public const int STATE_FISHING =6;
public const int STATE_KICK =7;
public const int STATE_DIG =8;
public const int STATE_USE_CHIP =9;
public const int STATE_SIT_GROUND =10;
public const int STATE_WATER_FEED =11;
public const int STATE_JUMP =12;
public const int STATE_WAITONLY =13;
public const int STATE_JUMPMISS =14;
public const int STATE_MOVE_FAST =15;
public const int STATE_FISHING_WAIT =16;
public const int STATE_FISHING_CHALLENGE =17;
public const int STATE_HAVEMOVE =18;
public const int STATE_TAKE =19;
public const int STATE_JOURO =20;
public const int STATE_HANABI =21;
public const int STATE_SLEEP =22;
public const int STATE_INVISIBLE =23;
public const int STATE_EGG  =24;
public const int STATE_NAWATOBI  =25;
public const int STATE_CAMERA  =26;
public const int STATE_SHABON  =27;
public const int STATE_RAZIKON  =28;
public const int STATE_TAIKYOKU =29;
/// <summary>
/// These are script command codes. Draw compares script_[0][0] with SCR_RIDE_VEHICLE, so the first
/// column of the first script_ row holds the current command.
/// </summary>
public const int SCR_WAIT =0;
public const int SCR_MOVE =1;
public const int SCR_GETITEM =2;
public const int SCR_MOVE_ROUTE =3;
public const int SCR_DELETE =4;
public const int SCR_USE_CHIP =5;
public const int SCR_MAKE_BUILD =6;
public const int SCR_INTERACT =7;
public const int SCR_FISHING =8;
public const int SCR_WAIT_EVENT =9;
public const int SCR_DO_EVENT =10;
public const int SCR_DIG =11;
public const int SCR_ACT_RANDOM =12;
public const int SCR_RIDE_VEHICLE =13;
public const int SCR_STOP_VEHICLE =14;
public const int SCR_SELL_ITEM =15;
public const int SCR_GATHER =16;
public const int SCR_JOURO =17;
public const int SCR_SLEEP_AT_HOME =18;
public const int SCR_USE_CHIP_HOME =19;
public const int SCR_ENTER =20;
public const int SCR_LOOK_ANIMAL =21;
public const int SCR_GET_VEHICLE =22;
public const int SCR_EGG =23;
/// <summary>
/// The node field indices run from 0 to 10, and NODE_TYPE_END equals their count, 11.
/// </summary>
public const int NODE_TYPE_ID =0;
public const int NODE_TYPE_MIN_COST =1;
public const int NODE_TYPE_MIN_DONE =2;
public const int NODE_TYPE_EDGE_COST_UP =3;
public const int NODE_TYPE_EDGE_COST_DOWN =4;
public const int NODE_TYPE_EDGE_COST_LEFT =5;
public const int NODE_TYPE_EDGE_COST_RIGHT =6;
public const int NODE_TYPE_EDGE_COST_UP_TO_ID =7;
public const int NODE_TYPE_EDGE_COST_DOWN_TO_ID =8;
public const int NODE_TYPE_EDGE_COST_LEFT_TO_ID =9;
public const int NODE_TYPE_EDGE_COST_RIGHT_TO_ID =10;
public const int NODE_TYPE_END =11;
public const int DIG_TIME_MAX =101;
public const int DIG_WALK_TIME_MAX =5;
public const int EFFECT_USE_MONEY =0;
public const int EFFECT_SATISFACTION =1;
public const int EFFECT_USE_MONEY_FRAME =20;
public const int EFFECT_SATISFACTION_FRAME =50;
public const int DONT_MOVE_COST =100000;
public const int THINK_ANIMAL =0;
public const int THINK_CHIP =1;
public const int THINK_FISH =2;
public const int THINK_DIG =3;
public const int THINK_JOURO =4;
public const int THINK_LIVEHOME =5;
public const int THINK_EGG =6;
public const int THINK_ALL =7;
public const int BAND_ENTRANCE_SPEED =8;
public const int EXP_COMP =0;
public const int TEMP_AREA_PRODUCT_ID =0;
public const int TEMP_AREA_X =1;
public const int TEMP_AREA_Y =2;
public bool	onceCostInvalid_ = false;
/// <summary>
/// One instance, shared by every Human, that Init fills on the first call. All the draw methods
/// dereference it, so they rely on at least one Human having been initialized.
/// </summary>
private static AppData apdat_;
private static Canvas canvas_;
public int flash_;
public static int SHOW_DIG_GAUGE_TIME = 30;


public static readonly int[] EFFECT_FRAME = new int[]{EFFECT_USE_MONEY_FRAME, EFFECT_SATISFACTION};
public int friendId_;
public data.Character chara_;
public string name_;
public int reservGoHome_;
public int jobId_;
public bool challengeActioned_ =false;
private float[] end_move_ = new float[3];
public int state_;
public int direction_;
public int body_;
public int head_;
public int hand_;
public int useChipAdjustDepth_;
public int lookFrame_;
public int fishExp_;
public int id_;
public int characterIndex_;
public int type_;
public float x_;
public float y_;
public float z_;
public int h_;
public float vx_;
public float vy_;
public float vz_;
public double speed_;
public bool male_;
public bool flagCustomer_;
public bool flagClerk_;
public int frame_;
public int thinkCount_;
public int staSport_;
public int staIQ_;
public int staSense_;
public int staCharm_;
public int satisfaction_;
public int fukidashi_;
public int fukidashiFrame_;
public int fukidashiWait_;
public string fukidashiStr_;
public bool exist_;
public int defaultMoney_;
public int sales_;
public bool live_;
public bool dashNow_;
public bool fireNowYellow_;
public bool fireNowRed_;
public bool fireNowRainbow_;
public bool fireNowYellowInvisible_;
public bool fireNowRedInvisible_;
public bool fireNowRainbowInvisible_;
public  bool routeSearch_;
public bool firstComeInShop_;
public int item_boost_make;
public int item_boost_speed;
public int item_boost_charge;
public int limitDepth_;
public int getItemKind_;
public int goalX_;
public int goalY_;
public bool jumpNow_;
public int comeAmountLimit_;
public bool deleteFlag_;
public int beforeX_;
public int beforeY_;
public int interest_;
public bool returnHome_;
public data.Chip targetChip_;
public int haveBlockKind_;
public int haveBlockAmount_;
public bool worker_;
public data.Animal likeAnimal_;
public int likeAnimalProductId_;
public int animalInteractAmount_;
public int interactFrame_;
public bool ignoreHeight_;
public int[] block_rare_;
public int afterZ_;
public int nowZ_;
public int useChipFrame_;
public int fishDir_;
public int sleepTime_;
/// <summary>
/// Init restores this to -1.
/// </summary>
public float nowUpExp_ =-1f;
public int nowUpExpKind_;
public int nowUpExpTime_;
public float nowUpExpRest_; 
/// <summary>
/// Init restores this to -1, and nowEventAttendId_ as well.
/// </summary>
public int nowEventProductId_ = -1;
public data.EventArea nowEvent_;
public int nowEventAttendId_=-1;
public int productId_;
public bool entered_;
public int digTime_;
public int resetPermitMapCount_;
/// <summary>
/// Init restores both of these to -1.
/// </summary>
public int beforeUseChipX_ = -1;
public int beforeUseChipY_ = -1;
public int checkFootBlockKind_ = -1;
public data.Block footBlock_ = new data.Block();
public int cantWaitFrame_;
/// <summary>
/// There are four flags, the same count as the DIRECT rows and the DIRECTION_UP to DIRECTION_LEFT
/// codes.
/// </summary>
public bool[] moveDir_ = new bool[4];
/// <summary>
/// There is one flag per chip kind, and Init clears them all.
/// </summary>
public bool[] useChip_ = new bool[data.Chip.KIND_CHIP_ALL];
/// <summary>
/// This is a 60 by 60 grid, the same size as the shared routeMap_. Init calls InitPermitMap on it
/// each time.
/// </summary>
public bool[][] permitMap_ = JTool.MakeArray<bool[][]>(new int[]{60,60});
public int useChipOrder_;
public bool nowFishingSuccess_;
public data.Vehicle rideVehicle_;
public int invalidAct_;
public int rideOnFrame_;
public int rideStopFrame_;
public int haveItemAmount_;
public int lv_;
public float exp_;
public bool band_;
public int myHomeProductId_;
public int stayHome_;
public bool kyorokyoro_=true;
public int scriptLength_;
public int effTime_;
public int effVal_;
public int effKind_;
/// <summary>
/// There are four parallel effect slots. Init sets effect_ and effectWait_ to int.MaxValue,
/// effectFrame_ to -1 and effectValue_ to 0.
/// </summary>
public int[] effect_ = new int[4];
public int[] effectValue_ = new int[4];
public int[] effectFrame_ = new int[4];
public int[] effectWait_ = new int[4];
public int showExpComp_;
public int showLvComp_;
public bool firstFlag_;
internal System.Collections.Generic.List<Node> queue = new System.Collections.Generic.List<Node>();
/// <summary>
/// There is one slot per DIRECT row, so four neighbours.
/// </summary>
private Node[] toNodes = new Node[DIRECT.Length];
public int[] thinkOrder_ = new int[7];
private Node[] tempInitNode_ = new Node[60];
public int[] digAnimFrame_ = new int[]{3, 3, 3, 3, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0};
public int[] digAnimHeadOffX_ = new int[]{0, -1, 2, 2};
public int[] tUpStaList_ = new int[4];
public int healEffectFrame_;
public int showDigGauge_;
public int physique_;
public static int DASH_MAG = 15;
public string explain_;
public int age_;
public bool useChipOK_;
public int useChipOKProductId_;
public int likeAnimalKind_;
public int likeChipKind_;
private static bririlin.unity.m3d4.util3d.Vector3D _vec3d = new bririlin.unity.m3d4.util3d.Vector3D();
public bool beforeUseChip_;
public bool bicycle_;
public int backTime_;
public int needChipLvComp_;
public int[] reward_A_;
public int[] reward_B_;
public int[] reward_C_;
public bool[] getReward_=new bool[3];
public int preVoteNum_;
/// <summary>
/// Indexed by a DIRECTION_ code, each row gives the {dx, dy} step for that direction. For example,
/// DIRECTION_UP (0) gives {0, -1}, so y decreases, and DIRECTION_LEFT (3) gives {-1, 0}.
/// </summary>
public static int[][] DIRECT = new int[][]{new int[]{ 0, -1},new int[]{ 1, 0},new int[]{ 0, 1},new int[]{ -1, 0}};
public int dirChangeRest_;
public int dirChangeKind_;
/// <summary>
/// There are 555 rows of four ints. Draw reads row 0, column 0 as the command code currently in
/// effect.
/// </summary>
public int[][] script_ = JTool.MakeArray<int[][]>(new int[]{555,4});
public Vector effectBurst_ = new Vector();
public  int fukidashiOffX_;
public int fukidashiOffY_;
public int tempNum;

/// <summary>
/// This route grid is static, so every Human's search works on the same 60 by 60 set of Node
/// objects rather than a grid of its own.
/// </summary>
public static Node[][] routeMap_ = JTool.MakeArray<Node[][]>(new int[]{60,60});
public bool[][] nowNearArea_;
public int noActFrame_;
public int noActAttemptCount_;


public static int entrance_x = 9;
public static int entrance_y = 55;
public static int exit_x = 11;
public static int exit_y = 52;

/// <summary>
/// Init runs first and does not touch productId_, so the number SetProductId assigns survives any
/// later call to Init.
/// </summary>
public Human()
{
    Init();
    SetProductId();
}

/// <summary>
/// Takes the shared counter's current value and then advances it modulo int.MaxValue. For example,
/// when the counter is int.MaxValue-1, this Human gets that value and the counter becomes
/// (int.MaxValue-1+1)%int.MaxValue = 0, so it wraps to zero instead of going negative.
/// </summary>
public void SetProductId()
{
    productId_ = form.GameForm.totalHumanProductId_;
    form.GameForm.totalHumanProductId_ = (form.GameForm.totalHumanProductId_+1)%int.MaxValue;
}

/// <summary>
/// Resets per-character state to defaults, which includes setting chara_ to null, the stats to 0
/// and body_ and head_ to -1. It does not set name_, type_ or the other fields SetCharacter copies,
/// so a reused Human keeps those until SetCharacter runs again.
/// </summary>
public void Init()
{
    if(apdat_ == null){
        apdat_ = AppData.GetInstance();
    }
	onceCostInvalid_ =false;
	x_= 0;
	y_= 0;
	z_= 0;
	vx_= 0;
	vy_= 0;
	vz_= 0;
	chara_=null;
		
	frame_=-1;		//　絵の１リズムの時間
	state_=STATE_MOVE;
	body_=-1;
	head_=-1;
	hand_=-1;
	flagClerk_=false;
	for(int i=0;i<effect_.Length;++i)
	{
		effect_[i]=  int.MaxValue;
		effectValue_[i]=0;
		effectFrame_[i]=-1;	
		effectWait_[i]= int.MaxValue;	
	}
	InitFukidashi();
    defaultMoney_=0;
	firstComeInShop_=false;
    exist_ = false;
    sales_ = 0;
    live_ = false;
    direction_=DIRECTION_RIGHT;
    item_boost_make = 0;
    item_boost_speed = 0;
    item_boost_charge = 0;
    friendId_ = -1;
    limitDepth_ = 0;
    showDigGauge_ = 0;
    InitGoal();
    jumpNow_ = false;
    comeAmountLimit_ = 1;
    deleteFlag_ = false;
    routeSearch_ = true;
    beforeX_ = 0;
    beforeY_ = 0;
    // interest_ starts at 100 plus the bonus GameForm returns. Draw prints this value when
    // GameForm.drawInterestFlag_ is set.
    interest_ = 100;
    interest_ += form.GameForm.GetBlockBonusStay();
    returnHome_=false;
    targetChip_=null;
    noActFrame_=0;
    noActAttemptCount_=0;
    InitHaveBlock();
    likeAnimalProductId_=-1;
    animalInteractAmount_=0;
    interactFrame_=0;
    getItemKind_=-1;
    likeAnimal_=null;
    ignoreHeight_=false;
    // This is an empty array rather than null, so code that reads its length needs no null check.
    block_rare_ = new int[0];
    nowZ_ = 0;
    afterZ_ = 0;
    useChipFrame_ = 0;
    nowUpExp_ = -1;
    nowUpExpKind_ = 0;
    nowUpExpTime_ = 0;
    nowUpExpRest_ =0;
     nowEventProductId_ = -1;
    nowEventAttendId_=-1;
    for(int i=0;i<useChip_.Length;++i){
        useChip_[i]=false;
    }
    entered_ = false;
    digTime_ = 0;
    resetPermitMapCount_ = 0;
    useChipOrder_ = 0;
    InitUseChipEndMove();
    InitPermitMap();
    nowFishingSuccess_ = false;
    rideVehicle_ = null;
    needChipLvComp_ = 0;
    rideOnFrame_ = 0;
    rideStopFrame_ = 0;
    staSport_ = 0;
    staIQ_ = 0;
    staSense_ = 0;
    staCharm_ = 0;
    preVoteNum_ = -1;
    firstFlag_ = false;
    haveItemAmount_ = 0;
    band_ = false;
    for(int i=0;i<getReward_.Length;++i){
        getReward_[i] = false;
    }
    lv_ = 0;
    sleepTime_ = 0;
    myHomeProductId_ = -1;
    invalidAct_ = 0;
    lookFrame_ = 0;
    reservGoHome_ = 0;
    beforeUseChip_ = false;
    beforeUseChipX_ = -1;
    beforeUseChipY_ = -1;
    challengeActioned_ = false;
}

/// <summary>
/// Returns true whatever the state, including STATE_INVISIBLE.
/// </summary>
public bool Visible()
{
	return true;
}

/// <summary>
/// Draws nothing while preVoteNum_ holds the -1 that Init sets. Otherwise it draws the number with
/// sequence 233 of resCom_, offset from the truncated position by -7+17 = +10 in x and -30+4 = -26
/// in y.
/// </summary>
public void DrawConcVoteNumber( Graphics g)
{
    if(preVoteNum_ == -1)
    {
        return;
    }
    
    int sx = (int)(x_);
    int sy = (int)(y_);
    apdat_.resCom_.DrawSeb(g, sx-7+17, sy-30+4, 233, preVoteNum_);
}	

/// <summary>
/// Uses the current position, truncated to int, as the feet coordinates.
/// </summary>
public void Draw(Graphics g)
{
	Draw(g,(int)x_,(int)y_,0, false);
}
public void Draw(Graphics g,int x,int y)
{
	Draw(g,x,y,0, false);
}

/**######################
　　　　　　　　　　　ｘｙは足元座標になってます
*######################*/
public void Draw(Graphics g,int x,int y,int frame,bool drawItemInfo)
{
    // The picture centre is the feet point moved 14 right and 4 down. For example, feet at
    // (100,200) give a centre of (114,204), and every per-state routine below takes this centre.
    var x_core = x + 14; //絵の中心のｘ
    var y_core = y+4; //絵の中心のｙ
    
    // The fire is drawn before the body, so it appears behind it. Only one colour is drawn, with
    // yellow winning over red and red over rainbow, and the variant numbers are 0, 6 and 9. Its
    // animation frame is frame_/3.
    if(fireNowYellow_){
        DrawFire(g,x-9,y- 30, frame_/3,0);
    }else  if(fireNowRed_){
        DrawFire(g,x-9,y- 30, frame_/3,6);
    }else  if(fireNowRainbow_){
        DrawFire(g,x-9,y- 30, frame_/3,9);
    }
	// Exceptions from the per-state routines are logged here rather than thrown, so the experience
	// display, the heal effect and the interest number below are still drawn.
	try{
		if(state_==STATE_INVISIBLE){
		} else if(state_==STATE_INTERACT){//ｘｙは人間の足元
			// The last argument is the timing divisor that routines such as DrawMove use as
			// frame/timing. A smaller value changes frames faster: with frame 12, timing 4 gives
			// frame 12/4 % 4 = 3, while timing 3 gives 12/3 % 4 = 0.
			DrawInteract(g, x_core, y_core, body_, head_, hand_, 1, type_, frame_, 8);
		} else if(state_==STATE_FISHING){
			DrawFishing(g, x_core, y_core, body_, head_, hand_, fishDir_, type_, frame_, 8);
		} else if(state_==STATE_FISHING_CHALLENGE){
			DrawFishingChallenge(g, x_core, y_core, body_, head_, hand_, fishDir_, type_, frame_, 2);
		} else if(state_==STATE_FISHING_WAIT){
			DrawFishingWait(g, x_core, y_core, body_, head_, hand_, fishDir_, type_, frame_, 8);
		} else if(state_==STATE_KICK){
			DrawKick(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_==STATE_SLEEP){
		}
		else if(state_==STATE_WAIT){
			DrawWait(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 16);
		} else if(state_==STATE_WAITONLY){
			DrawWaitOnly(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 16);
		}else if(state_==STATE_MOVE){
            // This runs while a vehicle is held but the current command is not SCR_RIDE_VEHICLE.
            // If NowUseChip is true the walking pose is drawn, and otherwise the vehicle pose is.
            // When the ride command is current, the next branch draws the normal riding pose.
            if(rideVehicle_ !=null && script_[0][0] !=SCR_RIDE_VEHICLE)
            {
                if(NowUseChip()){
                    DrawMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
                }
                else{
                    DrawVehicle(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 1);
                }
            }
            else if(rideVehicle_ != null)
            {
                DrawVehicleRideNormal(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 1);
            }else if(getItemKind_!=-1){
				DrawHaveMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
			} else {
				DrawMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
    	}
		} else if(state_==STATE_MOVE_FAST){
			DrawMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 3);
		} else if(state_==STATE_SIT){
		} else if(state_==STATE_SIT_GROUND){
			// The frame is fixed at 0, so the body does not cycle. The slow bob in DrawMove's
			// sitting branch comes from frame_ instead.
			DrawMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, 0, 4);
		} else if(state_==STATE_WATER_FEED){
			DrawWaterFeed(g, x_core, y_core, body_, head_, hand_, direction_, type_, 0, 4);
		} else if(state_==STATE_JUMP){
			DrawJump(g, x_core, y_core, body_, head_, hand_, direction_, type_, 0, 4);
		} else if(state_==STATE_JUMPMISS){
			DrawJumpMiss(g, x_core, y_core, body_, head_, hand_, direction_, type_, 0, 4);
		} else if(state_==STATE_GETITEM) {
			DrawGetItem(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_==STATE_HAVEMOVE){
			DrawHaveMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_==STATE_TAKE){
			DrawTake(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if (state_ == STATE_DIG) {
			DrawDig(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if (state_ == STATE_USE_CHIP) {
			DrawUseChip(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if (state_ == STATE_JOURO) {
			DrawJouro(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_ == STATE_EGG){
			DrawEgg(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_ == STATE_NAWATOBI){
			DrawNawatobi(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_ == STATE_CAMERA){
			DrawCamera(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		} else if(state_ == STATE_SHABON){
			DrawShabon(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
        } else if(state_==STATE_RAZIKON){
			DrawRazikon(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
        }
        else if(state_ == STATE_HANABI) {
            DrawHanabi(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
        }else if(state_ == STATE_TAIKYOKU) {
            DrawTaikyokuken(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
        } else {//特設定しなかったらとりあえずwait
            DrawMove(g, x_core, y_core, body_, head_, hand_, direction_, type_, frame_, 4);
		}

	}catch(System.Exception ee){
		Log.Info(ee);
	}

	// The experience display sits 30 above the feet, and the interest number is drawn at (x+8,
	// y-20).
	DrawExpVarios(g,x,y-30);

     DrawHealEffect(g,x,y);

	if(form.GameForm.drawInterestFlag_){
		apdat_.DrawNumImage(g,16,interest_,x+8,y-20);
	}
}

/// <summary>
/// A null argument is logged and ignored, leaving every field unchanged. Otherwise the values are
/// copied, and the Human is marked as a customer and not a clerk. needChipLvComp_ ends at 0
/// whatever the character holds. The reward arrays are the character's own array objects, so a
/// change made through either reference shows in both.
/// </summary>
public void SetCharacter(data.Character chara)
{
    if (chara == null)
    {
        Log.Print("■■■■ Human.SetCharcter エラー");
        return;
    }
    chara_ = chara;
    name_ = chara.name_;
    jobId_ = chara.jobId_;
    flagCustomer_ = true;
    flagClerk_ = false;
    male_ = chara.male_;
    type_ = chara.type_;
    id_ = chara.id_;
    speed_ = chara.speed_;
    body_ = chara_.GetBody(false);
    head_ = chara_.GetHead(false);
    defaultMoney_ = chara.money_;
    worker_ = chara.worker_;
    physique_ = chara.physique_;
    speed_ = chara.speed_;
    age_ = chara.age_;
    likeAnimalKind_ =chara.likeAnimalKind_;
    likeChipKind_ = chara.likeChipKind_;
    bicycle_ = chara.bicycle_;
    backTime_ = chara.backTime_;
    explain_ = chara.explain_;
    needChipLvComp_ = chara.needChipLvComp_;
    needChipLvComp_ = 0;
    reward_A_ = chara.reward_A_;
    reward_B_ = chara.reward_B_;
    reward_C_ = chara.reward_C_;
    staSport_ = chara.sta_1;
    staIQ_ = chara.sta_2;
    staSense_ = chara.sta_3;
    staCharm_ = chara.sta_4;
    firstFlag_ =chara.firstFlag_;
 }

/// <summary>
/// Reads rows of GameForm.nameData_ as object[]: index 1 is the text passed through LT, index 2 is
/// the sex flag and index 3 is a level from 0 to 5. It needs male_ already set and at least one row
/// in each level group it draws from for that sex. The result is the last name followed directly by
/// the first name, with no separator.
/// </summary>
public void DecideName()
{
	 string firstName =string.Empty;
	 string lastName =string.Empty;
 java.util.Vector<object[]> bigDatas =new java.util.Vector<object[]>();
 java.util.Vector<object[]> countryData =new java.util.Vector<object[]>();
 java.util.Vector<object[]> japanData =new java.util.Vector<object[]>();
 for(int i=0;i<form.GameForm.nameData_.Size();++i){
	 bigDatas.AddElement((object[])form.GameForm.nameData_.ElementAt(i));
 }
 //対になっている性別じゃない方を消す
 for(int i=bigDatas.Size()-1;i>=0;--i) {//ループの中で配列をいじるから
	 // For a male Human, rows flagged 1 are dropped, and for a female one, rows flagged 0 are
	 // dropped.
	 int nowSexMale =(int)bigDatas.ElementAt(i)[2];
	 if(male_ && nowSexMale==1){
		 bigDatas.RemoveElementAt(i);
	 } else if(!male_ && nowSexMale==0){
		 bigDatas.RemoveElementAt(i);
	 }
 }
// load1 is 0 or 1 and chooses the last-name form. With 0 only level-0 rows are kept, and with 1
// level 0 is removed so that levels 1 and 2 remain.
int load1 =main.AppData.Random(2);//入門編か応用編か
 // load2 is 2 or 3 and chooses the first-name form. With 2, levels 4 and 5 are removed so that
 // level 3 remains, and with 3, level 3 is removed.
 int load2 =main.AppData.Random(2) +2;//２・３か４・５か
 for(int i=bigDatas.Size()-1;i>=0;--i) {//ループの中で配列をいじるから
	 int nowLoadNum =(int)bigDatas.ElementAt(i)[3];
	 if(load1==0){
		 if(nowLoadNum==1 || nowLoadNum==2){
			 bigDatas.RemoveElementAt(i);
			 continue;
		 }
	 }
	 if(load1==1){//応用編
		 if(nowLoadNum==0){
			 bigDatas.RemoveElementAt(i);
		 }
	 }
 }
 for(int i=bigDatas.Size()-1;i>=0;--i) {//ループの中で配列をいじるから
	 int nowLoadNum2 =(int)bigDatas.ElementAt(i)[3];
	 if(load2==2){
		 if(nowLoadNum2==4 || nowLoadNum2==5){
			 bigDatas.RemoveElementAt(i);
			 continue;
		 }
	 }
	 if(load2==3){
		 if(nowLoadNum2==3){
			 bigDatas.RemoveElementAt(i);
		 }
	 }
 }
 // After filtering, levels of 3 and above go to japanData and the rest go to countryData, so each
 // list then holds only the levels of its chosen form.
 for(int i=bigDatas.Size()-1;i>=0;--i) {
	 int nowLoadNum =(int)bigDatas.ElementAt(i)[3];

	 if(nowLoadNum >=3){
		 japanData.AddElement(bigDatas.ElementAt(i));
	 } else{
		 countryData.AddElement(bigDatas.ElementAt(i));
	 }
 }

 java.util.Vector<object[]> li1 =new java.util.Vector<object[]>();
 java.util.Vector<object[]> li2 =new java.util.Vector<object[]>();
 // For load1 0 the last name is one random level-0 entry. For load1 1 it is a level-1 entry
 // followed by a level-2 entry. For example, with load1 1 and load2 2 the full name is two
 // level-1/level-2 pieces, then one level-3 piece.
 if(load1==0){
	 int size =countryData.Size();
	 int num =main.AppData.Random(size);
	 lastName =LT((string)countryData.ElementAt(num)[1]);
 }else if(load1==1){//応用編
	 for(int i=0;i<countryData.Size();++i){
		 int nowLoadNum  =(int)countryData.ElementAt(i)[3];
		 if(nowLoadNum ==1){
			 li1.AddElement(countryData.ElementAt(i));
		 }else if(nowLoadNum ==2){
			 li2.AddElement(countryData.ElementAt(i));
		 }
	 }
	 int size1 =li1.Size();
	 int size2 =li2.Size();
	 int num1 =main.AppData.Random(size1);
	 int num2 =main.AppData.Random(size2);
	 lastName +=LT((string)li1.ElementAt(num1)[1]);
	 lastName +=LT((string)li2.ElementAt(num2)[1]);
 }

 //vectorの再利用出来るし捨てない
 for(int i=li1.Size()-1;i>=0;--i) {
	 li1.RemoveElementAt(i);
 }
 for(int i= li2.Size()-1;i>=0;--i) {
	 li2.RemoveElementAt(i);
 }

 // This mirrors the last-name step: load2 2 takes one level-3 entry, and load2 3 joins a level-4
 // entry and a level-5 entry.
 if(load2==2){
	 int size =japanData.Size();
	 int num =main.AppData.Random(size);
	 firstName =LT((string)japanData.ElementAt(num)[1]);
 } else if(load2==3){//応用編
	 for(int i=0;i<japanData.Size();++i){
		 int nowLoadNum  =(int)japanData.ElementAt(i)[3];
		 if(nowLoadNum ==4){
			 li1.AddElement(japanData.ElementAt(i));
		 }else if(nowLoadNum ==5){
			 li2.AddElement(japanData.ElementAt(i));
		 }
	 }
	 int size1 =li1.Size();
	 int size2 =li2.Size();
	 int num1 =main.AppData.Random(size1);
	 int num2 =main.AppData.Random(size2);

	 firstName +=LT((string)li1.ElementAt(num1)[1]);
	 firstName +=LT((string)li2.ElementAt(num2)[1]);
 }

	name_ =lastName +firstName;

}

/// <summary>
/// Draws nothing without a target chip. Otherwise the chip supplies the body sequence for
/// useChipOrder_, and the frame wraps at that sequence's length: with frame 10 and a four-frame
/// sequence, frame 2 is drawn. DrawSebHuman draws the body and the head together, taking physique_
/// into account. A drawing failure is logged with the values involved rather than thrown.
/// </summary>
public void DrawUseChip(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing) {
	if (targetChip_ == null) {
		return;
	}
	
	int seb_body = 0;
	int seb_head = 0;
	seb_body = targetChip_.GetUseSeb(useChipOrder_);
	seb_head = targetChip_.GetUseSeb(useChipOrder_);
	int offsetX=0;
	int offsetY = -9;
	int offsetHeadX = 0;
	int drawFrame = frame % apdat_.resBody_.seb[seb_body].GetMaxFrame();
	try{
	//描画
		apdat_.DrawSebHuman(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body], drawFrame, apdat_.resBody_, img_head,physique_);
		
	}catch(System.Exception){
			Log.Print("DrawUseChip エラー :  seb_body : "+seb_body+" img_body : "+img_body+" x:"+x+" y"+y+" img_head : "+img_head+" drawFrame : "+drawFrame);
	}
}
/// <summary>
/// The body sequence comes from SEB_BODY_MOVE for the direction and the head from SEB_HEAD_SIT. The
/// body cycles through four frames at frame/timing % 4, and the head bobs at frame/timing % 2 plus
/// the offsets. For example, frame 13 with timing 4 gives body frame 3 and a bob of 1, so with no
/// physique change the head sits at y+1-9 = y-8.
/// </summary>
public void DrawMove(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing)
{
	int seb_body = data.Character.SEB_BODY_MOVE[(int)direction];
	int seb_head = data.Character.SEB_HEAD_SIT[direction];
	int offsetX=0;
	int offsetY = -9;
	int offsetHeadX = 0;

    // Sitting on the ground creates an empty Chip when none is targeted, so targetChip_ is
    // non-null afterwards. It also switches to body sequence 38, and the head rises and falls by 1
    // every 30 frames of frame_: frames 0 to 29 add 0 and frames 30 to 59 add 1.
    if(state_==STATE_SIT_GROUND)
    {
        if(targetChip_ == null)
        {
            targetChip_ = new data.Chip();
        }
        seb_body = 38;
        offsetY = -4;
        offsetY += ((frame_/30) % 2);
    }
	// The elder adjustments apply only to moving, waiting and ground sitting, and they shift the
	// head one pixel by direction: down and left also lower it one pixel, while up and right only
	// shift it sideways. This check goes through GetPhysique(), while the child check reads
	// physique_ directly and lowers the head one pixel.
	if(GetPhysique() == PHYSIQUE_ELDER)
    {
        if(state_ == STATE_MOVE || state_ == STATE_WAIT || state_ == STATE_SIT_GROUND )
        {
            if(direction_ == DIRECTION_DOWN)
            {
                offsetHeadX ++;
                offsetY ++;
            }else if(direction_ == DIRECTION_LEFT)
            {
                offsetHeadX --;
                offsetY ++;
            }else if(direction_ == DIRECTION_UP)
            {
                offsetHeadX --;
            }else if(direction_ == DIRECTION_RIGHT)
            {
                offsetHeadX ++;
            }
        }
	}else if(physique_ == PHYSIQUE_CHILD)
    {
    	offsetY ++;
    }

    // Sequence 44 is drawn before the body, and only for the left and down directions, using
    // frames 1 and 0.
    if (state_ == STATE_SIT_GROUND) {//縮むエフェクト
        if (direction == DIRECTION_LEFT) {
            apdat_.resBody_.DrawSeb(g, x, y, 44, 1);//左
        }
        if (direction == DIRECTION_DOWN) {
            apdat_.resBody_.DrawSeb(g, x, y, 44, 0);//正面
        }
    }
	apdat_.DrawSeb(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body], frame/ timing	% 4);
	apdat_.DrawSeb(g, x+offsetHeadX, y + (frame/ timing	% 2)+offsetY+offsetX	 , apdat_.resHead_.seb[seb_head], apdat_.resHead_.img[img_head] ,0);
}


/// <summary>
/// A single two-frame value, frame/timing % 2, serves as both the body frame and the head bob. For
/// example, timing 16 at frame 20 gives 1, so the head is drawn at y-9+1 = y-8 before any physique
/// change. The body sequence follows the direction argument, but the head sequence is indexed
/// directly by the direction_ field.
/// </summary>
public void DrawWaitOnly(Graphics g, int x, int y, int img_body, int img_head, int seb_hand, int direction, int type, int frame, int timing) {
	int seb_body = data.Character.SEB_BODY_WAIT[(int)direction];
	int seb_head = data.Character.SEB_HEAD_WAIT[direction];
	int offsetX=0;
	int offsetY=0;
	int offsetWaitY = frame/ timing	% 2;
	apdat_.DrawSeb(g, x, y, apdat_.resBody_.seb[seb_body], apdat_.resBody_.img[img_body], offsetWaitY);
	int offsetHeadY = 0;
	int offsetDepth = -9;
   int offsetHeadX = 0;
	// The physique offsets match DrawMove's: a child's head is one pixel lower, and an elder's is
	// shifted by direction. Here the elder shift applies in every call rather than only for
	// certain states.
	if(physique_ == PHYSIQUE_CHILD){
		offsetDepth ++;
	}
	if(physique_ == PHYSIQUE_ELDER)
    {
        if(direction_ == DIRECTION_DOWN)
        {
            offsetHeadX ++;
            offsetDepth ++;
        }else if(direction_ == DIRECTION_LEFT)
        {
            offsetHeadX --;
            offsetDepth ++;
        }else if(direction_ == DIRECTION_UP)
        {
            offsetHeadX --;
        }else if(direction_ == DIRECTION_RIGHT)
        {
            offsetHeadX ++;
        }
	}
	apdat_.DrawSeb(g, x+offsetHeadX, y+offsetDepth+offsetHeadY+offsetWaitY, apdat_.resHead_.seb[direction_] , apdat_.resHead_.img[img_head] ,0);
}
}
}
