/*
 * Models one ground cell of the map and also serves as the per-kind template: rows parsed by Load
 * fill the blocks stored in main.AppData.blockData_, and live cells take their stats from the
 * template for their kind through Copy (from the kind constructor, SetKind and both Deserialize
 * methods). A live block keeps a grid position (arrayX_..arrayZ_) and a continuous position (x_,
 * y_, z_); Move advances that position, runs the fall curve and clamps z through AdjustLimitZ.
 * Crash digs the cell once, spawning items through EmitItem or EmitBuryItem and updating shared
 * form.GameForm state (crash reservations, static ids, the Dijkstra update list, smoke effects).
 * Drawing picks a sprite id from the template, with snow and wither overrides, and keeps the
 * random frame choice in mitameRand_, which Serialize saves with the kind and the crash flag.
 */
using System;
using java.lang;
using java.util;
using java.io;
using Assets.Scripts.data;
using data;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace data
{
	
	
	public class Block: BaseData
	{
		/// <summary>
		/// Name prefix shown by GetName(true); CulcPrefix sets it to null, after which GetName and
		/// GetPrefixName show no prefix.
		/// </summary>
		public BlockPrefix prefix_ = new BlockPrefix();
		
		/// <summary>
		/// Isometric step sizes: W and H scale x_+y_ and y_-x_ in GetQuaX, GetQuaY and CulcDepth,
		/// and D scales z_ in GetQuaY.
		/// </summary>
		public const int BLOCK_SIZE_W = 28;
		
		public const int BLOCK_SIZE_H = 14;
		
		public const int BLOCK_SIZE_D = 5;
		
		/// <summary>
		/// Declared new static and so hides any member of the same name in BaseData.
		/// </summary>
		public new static int KIND_ALL = 61;
		
		public const int CATEGORY_GRASS = 0;
		
		public const int CATEGORY_WATER = 1;
		
		public const int CATEGORY_ROAD = 2;
		
		public const int CATEGORY_FLOWER = 3;
		
		public const int CATEGORY_MUD = 4;
		
		public const int CATEGORY_SAND = 5;
		
		public const int CATEGORY_METAL = 6;
		
		public const int CATEGORY_HEAT = 7;
		
		/// <summary>
		/// The four DIR values index fence_, and DrawFence uses each value as the frame of sprite
		/// 22 for that side.
		/// </summary>
		public static int DIR_DOWN = 0;
		
		public static int DIR_LEFT = 1;
		
		public static int DIR_UP = 2;
		
		public static int DIR_RIGHT = 3;
		
		public const double GRAVITY = 0.045;
		
		public const int KIND_TURF = 0;
		
		public const int KIND_SIDE_WALK_1 = 1;
		
		public const int KIND_GRASS = 2;
		
		public const int KIND_WATER = 3;
		
		public const int KIND_OUTSIDE_SIDEWALK = 4;
		
		/// <summary>
		/// Crash compares kind_ with the literal 5, the value of this constant, and returns at once
		/// for such cells.
		/// </summary>
		public const int KIND_UNBREAKABLE = 5;
		
		public const int KIND_SIDE_WALK_2 = 6;
		
		public const int KIND_PARK_AROUND_1 = 7;
		
		public const int KIND_PARK_AROUND_2 = 8;
		
		public const int KIND_FLOWER_1 = 9;
		
		public const int KIND_FLOWER_2 = 10;
		
		public const int KIND_BRIDGE_0 = 11;
		
		public const int KIND_UNDER_BRIDGE = 12;
		
		public const int KIND_MUD = 13;
		
		public const int KIND_DESERT = 14;
		
		public const int KIND_WOOD = 15;
		
		public const int KIND_SOIL = 16;
		
		public const int KIND_SNOW = 32;
		
		public const int KIND_FALLEN = 36;
		
		public const int KIND_NONE = -1;
		
		/// <summary>
		/// Continuous position; SetArrayPos and SetPos set it to whole grid values, and Move adds
		/// the velocity to it each call.
		/// </summary>
		public double x_;
		
		public double y_;
		
		public double z_;
		
		public double vx_;
		
		public double vy_;
		
		public double vz_;
		
		/// <summary>
		/// Counter advanced by Update; the modulo wraps it to 0 one step before int.MaxValue, so it
		/// never goes negative.
		/// </summary>
		public int frame_;
		
		/// <summary>
		/// Grid position; Get2D_* return it, and AdjustLimitZ uses arrayZ_ as the resting height
		/// while the block is not crashed.
		/// </summary>
		public int arrayX_;
		
		public int arrayY_;
		
		public int arrayZ_;
		
		/// <summary>
		/// 0 means not falling; Fall sets 1, and Move counts it up until AdjustLimitZ resets it to
		/// 0 on landing.
		/// </summary>
		public int fallFrame_;
		
		/// <summary>
		/// Cached image size, filled by SetImageSize only while both are 0; Init resets both to 0.
		/// </summary>
		public int image_h;
		
		public int image_w;
		
		public string name_;
		
		public int moveCost_;
		
		public int moveSpeed_;
		
		public int digCost_;
		
		/// <summary>
		/// True when the template column for it held any non-empty text; CheckIgnoreBlock returns
		/// it.
		/// </summary>
		public bool ignoreFlag_;
		
		public int sebId_;
		
		public int hutiKind_;
		
		public bool areaAroundHuti_;
		
		/// <summary>
		/// One flag per side, indexed by the DIR_* values; InitFence clears all four.
		/// </summary>
		public bool[] fence_ = new bool[4];
		
		public bool buryOK_;
		
		public Vector<int> haveZone_ = new Vector<int>();
		
		/// <summary>
		/// Base and max values of these five stats and of the four param_* stats are passed to
		/// apdat_.GetLvVal with the kind's level by the getters near the end of the class.
		/// </summary>
		public int p_nature_;
		
		public int p_water_;
		
		public int p_stone_;
		
		public int p_metal_;
		
		public int p_fire_;
		
		public int p_nature_max_;
		
		public int p_water_max_;
		
		public int p_stone_max_;
		
		public int p_metal_max_;
		
		public int p_fire_max_;
		
		public int param_nature_;
		
		public int param_comfort_;
		
		public int param_fun_;
		
		public int param_sport_;
		
		public int param_nature_max_;
		
		public int param_comfort_max_;
		
		public int param_fun_max_;
		
		public int param_sport_max_;
		
		public int rare_;
		
		public int category_;
		
		public int categoryVal_;
		
		/// <summary>
		/// Three drop tiers: each has a minimum kind level, an item kind and a chance that
		/// GetDigCompAdjust_1..3 adjust; Init sets each limit level to 1.
		/// </summary>
		public int dropItem_LimitLv_1_;
		
		public int dropItem_1_;
		
		public int dropItemKakuritu_1_;
		
		public int dropItem_LimitLv_2_;
		
		public int dropItem_2_;
		
		public int dropItemKakuritu_2_;
		
		public int dropItem_LimitLv_3_;
		
		public int dropItem_3_;
		
		public int dropItemKakuritu_3_;
		
		/// <summary>
		/// Frame index into the block's sprite; -1 means none chosen yet, and Draw then picks one
		/// at random and keeps it for later draws and for Serialize.
		/// </summary>
		public int mitameRand_;
		
		public int waterQua_;
		
		public int haveExp_;
		
		public bool setable_;
		
		/// <summary>
		/// Item set into the cell; Crash returns it when not collecting and otherwise spawns a copy
		/// through EmitBuryItem. DeserializeBrief clears it.
		/// </summary>
		public Item buryItem_;
		
		public int kind_;
		
		/// <summary>
		/// Set to WATER_AMOUNT_MAX for water kinds and 0 for all others by both Deserialize
		/// methods.
		/// </summary>
		public int waterAmount_;
		
		public const int WATER_AMOUNT_MAX = 100;
		
		/// <summary>
		/// Set once by Crash; while true, Crash does nothing, Draw draws nothing and AdjustLimitZ
		/// takes its limit from GameForm.depthMap_.
		/// </summary>
		public bool crashNow_;
		
		public int par_scene_;
		
		public int par_charm_;
		
		public int par_atmos_;
		
		public int bright_;
		
		public int nature_;
		
		public int clean_;
		
		public int comfort_;
		
		public int fun_;
		
		public int sport_;
		
		public bool snow_;
		
		public bool wither_;
		
		public int lv_;
		
		public string caption_;
		
		public bool sample_;
		
		public bool hutiForce_;
		
		/// <summary>
		/// Countdown lowered by one per Update while above 0.
		/// </summary>
		public int flashFrame_;
		
		public static int tempProductId_;
		
		public new static Vector<Block> tempAroundBlockList_ = new Vector<Block>();
		
		
		/// <summary>
		/// Blank block; kind_ stays 0 and no template data is copied in.
		/// </summary>
		public Block()
		{
			Init();
		}
		
		/// <summary>
		/// Live block of the given kind; blockData_ must already hold a template at that index,
		/// since its fields are copied in.
		/// </summary>
		public Block(int kind)
		{
			Init();
			kind_ = kind;
			main.AppData.blockData_[kind_].Copy(this);
		}
		
		/// <summary>
		/// Builds a template from one data row; id_ and kind_ take the row number, but Load then
		/// overwrites id_ with the row's first column.
		/// </summary>
		public Block(int no, string src)
		{
			// Sets the shared apdat_ lazily so the drawing code can use it.
			if (apdat_ == null)
			{
				apdat_ = main.AppData.GetInstance();
			}
			Init();
			id_ = no;
			kind_ = no;
			Load(src);
		}
		
		/// <summary>
		/// Parses one tab-separated template row of 43 columns in fixed order: id, name, three
		/// costs, ignore flag, sprite id, hutiKind, three flag columns, exp, the five p_* values
		/// then their maxima, the four param_* values then their maxima, rare, category and its
		/// value, three drop tiers of (limit level, item, chance), and the caption. A shorter row
		/// ends in an index error.
		/// </summary>
		public void  Load(string src)
		{
			int cnt = 0;
			string[] a = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(a[cnt++]);
			name_ = a[cnt++];
			moveCost_ = JInteger.ParseInt(a[cnt++]);
			moveSpeed_ = JInteger.ParseInt(a[cnt++]);
			digCost_ = JInteger.ParseInt(a[cnt++]);
			// Kept as text and turned into ignoreFlag_ only after the rest of the row is read; the
			// flag depends on this column alone.
			string IGNOREFLAG = a[cnt++];
			sebId_ = JInteger.ParseInt(a[cnt++]);
			hutiKind_ = JInteger.ParseInt(a[cnt++]);
			// Flag columns count as true for any non-empty text, so even "0" sets the flag; only
			// an empty column gives false.
			if (a[cnt++] != string.Empty)
			{
				areaAroundHuti_ = true;
			}
			else
			{
				areaAroundHuti_ = false;
			}
			if (a[cnt++] != string.Empty)
			{
				hutiForce_ = true;
			}
			else
			{
				hutiForce_ = false;
			}
			if (a[cnt++] != string.Empty)
			{
				buryOK_ = true;
			}
			else
			{
				buryOK_ = false;
			}
			haveExp_ = JInteger.ParseInt(a[cnt++]);
			p_nature_ = JInteger.ParseInt(a[cnt++]);
			p_water_ = JInteger.ParseInt(a[cnt++]);
			p_stone_ = JInteger.ParseInt(a[cnt++]);
			p_metal_ = JInteger.ParseInt(a[cnt++]);
			p_fire_ = JInteger.ParseInt(a[cnt++]);
			p_nature_max_ = JInteger.ParseInt(a[cnt++]);
			p_water_max_ = JInteger.ParseInt(a[cnt++]);
			p_stone_max_ = JInteger.ParseInt(a[cnt++]);
			p_metal_max_ = JInteger.ParseInt(a[cnt++]);
			p_fire_max_ = JInteger.ParseInt(a[cnt++]);
			param_nature_ = JInteger.ParseInt(a[cnt++]);
			param_comfort_ = JInteger.ParseInt(a[cnt++]);
			param_fun_ = JInteger.ParseInt(a[cnt++]);
			param_sport_ = JInteger.ParseInt(a[cnt++]);
			param_nature_max_ = JInteger.ParseInt(a[cnt++]);
			param_comfort_max_ = JInteger.ParseInt(a[cnt++]);
			param_fun_max_ = JInteger.ParseInt(a[cnt++]);
			param_sport_max_ = JInteger.ParseInt(a[cnt++]);
			rare_ = JInteger.ParseInt(a[cnt++]);
			category_ = JInteger.ParseInt(a[cnt++]);
			categoryVal_ = JInteger.ParseInt(a[cnt++]);
			dropItem_LimitLv_1_ = JInteger.ParseInt(a[cnt++]);
			dropItem_1_ = JInteger.ParseInt(a[cnt++]);
			dropItemKakuritu_1_ = JInteger.ParseInt(a[cnt++]);
			dropItem_LimitLv_2_ = JInteger.ParseInt(a[cnt++]);
			dropItem_2_ = JInteger.ParseInt(a[cnt++]);
			dropItemKakuritu_2_ = JInteger.ParseInt(a[cnt++]);
			dropItem_LimitLv_3_ = JInteger.ParseInt(a[cnt++]);
			dropItem_3_ = JInteger.ParseInt(a[cnt++]);
			dropItemKakuritu_3_ = JInteger.ParseInt(a[cnt++]);
			caption_ = a[cnt++];
			
			if (IGNOREFLAG != string.Empty)
			{
				ignoreFlag_ = true;
			}
			else
			{
				ignoreFlag_ = false;
			}
		}
		
		/// <summary>
		/// Resets the motion, fence, display and stat fields to defaults; kind_, frame_, name_, the
		/// costs and sebId_ are left alone, so the constructors set or copy them afterwards.
		/// </summary>
		public void  Init()
		{
			x_ = 0;
			y_ = 0;
			z_ = 0;
			vx_ = 0;
			vy_ = 0;
			vz_ = 0;
			crashNow_ = false;
			arrayX_ = 0;
			arrayY_ = 0;
			arrayZ_ = 0;
			fallFrame_ = 0;
			waterAmount_ = 0;
			InitFence();
			par_scene_ = 2;
			par_charm_ = 2;
			par_atmos_ = 2;
			bright_ = 5;
			nature_ = 5;
			clean_ = 5;
			comfort_ = 5;
			fun_ = 5;
			sport_ = 5;
			image_h = 0;
			image_w = 0;
			p_nature_ = 0;
			p_water_ = 0;
			p_stone_ = 0;
			p_metal_ = 0;
			p_fire_ = 0;
			p_nature_max_ = 0;
			p_water_max_ = 0;
			p_stone_max_ = 0;
			p_metal_max_ = 0;
			p_fire_max_ = 0;
			param_nature_ = 0;
			param_comfort_ = 0;
			param_fun_ = 0;
			param_sport_ = 0;
			param_nature_max_ = 0;
			param_comfort_max_ = 0;
			param_fun_max_ = 0;
			param_sport_max_ = 0;
			rare_ = 0;
			category_ = 0;
			categoryVal_ = 0;
			dropItem_1_ = 0;
			dropItem_2_ = 0;
			dropItem_3_ = 0;
			dropItemKakuritu_1_ = 0;
			dropItemKakuritu_2_ = 0;
			dropItemKakuritu_3_ = 0;
			dropItem_LimitLv_1_ = 1;
			dropItem_LimitLv_2_ = 1;
			dropItem_LimitLv_3_ = 1;
			snow_ = false;
			wither_ = false;
			// -1 makes the next Draw choose a random frame.
			mitameRand_ = -1;
			lv_ = 1;
			buryItem_ = null;
			setable_ = false;
			hutiKind_ = -1;
			areaAroundHuti_ = false;
			hutiForce_ = false;
			buryOK_ = false;
			sample_ = false;
		}
		
		/// <summary>
		/// Per-tick step: advances frame_ and runs down flashFrame_ toward 0.
		/// </summary>
		public void  Update()
		{
			frame_ = (frame_ + 1) % 2147483647;
			if (flashFrame_ > 0)
			{
				flashFrame_--;
			}
		}
		
		public void  SetArrayPos(int x, int y, int z)
		{
			SetArrayPos(x, y, z, false);
		}
		
		/// <summary>
		/// Puts the block on a grid cell and sets the continuous position to the same values; with
		/// firstinit only kind_ becomes KIND_TURF, without copying template fields.
		/// </summary>
		public void  SetArrayPos(int x, int y, int z, bool firstinit)
		{
			arrayX_ = x;
			arrayY_ = y;
			arrayZ_ = z;
			x_ = x;
			y_ = y;
			z_ = z;
			if (firstinit)
			{
				kind_ = KIND_TURF;
			}
		}
		
		/// <summary>
		/// Moves by the current velocity, then sets the next fall speed. After Fall, the first call
		/// raises fallFrame_ to 2 and sets vz_ to 0.01, the next sets 0.03, then each call
		/// multiplies by 1.2 (0.036, 0.0432, ...). Since z_ moves before vz_ changes, each new
		/// speed applies from the following call. AdjustLimitZ then stops the fall.
		/// </summary>
		public void  Move()
		{
			x_ += vx_;
			y_ += vy_;
			z_ += vz_;
			if (fallFrame_ > 0)
			{
				fallFrame_ = (fallFrame_ + 1) % 2147483647;
				if (fallFrame_ == 1)
				{
					vz_ = 0.05;
				}
				else if (fallFrame_ == 2)
				{
					vz_ = 0.01;
				}
				else if (fallFrame_ == 3)
				{
					vz_ = 0.03;
				}
				else
				{
					vz_ *= 1.2;
				}
			}
			AdjustLimitZ();
		}
		
		/// <summary>
		/// True while a fall is running, that is while fallFrame_ is above 0.
		/// </summary>
		public bool  CheckFall()
		{
			if (fallFrame_ > 0)
				return true;
			return false;
		}
		
		public void  Fall()
		{
			fallFrame_ = 1;
		}
		
		public int GetSebId()
		{
			return sebId_;
		}
		
		public int GetMovingCost()
		{
			return moveCost_;
		}
		
		public string GetName()
		{
			return GetName(false);
		}
		
		/// <summary>
		/// The name always comes from the kind's template in blockData_, since Copy does not copy
		/// name_; the prefix is wrapped in a color tag only when requested and present.
		/// </summary>
		public string GetName(bool prefix)
		{
			string ret = string.Empty;
			if (prefix && prefix_ != null)
			{
				ret = ret + "<co=2222FF>" + prefix_.GetName() + "</co>";
			}
			ret += main.AppData.blockData_[kind_].name_;
			return ret;
		}
		
		public bool  CheckIgnoreBlock()
		{
			return ignoreFlag_;
		}
		
		public void  SetPos(int x, int y, int z)
		{
			x_ = x;
			y_ = y;
			z_ = z;
		}
		
		/// <summary>
		/// Equals the first term of GetQuaY, so cells with larger y_-x_ get a larger value; x_=3,
		/// y_=5 gives 14*2 = 28.
		/// </summary>
		public int CulcDepth()
		{
			int ret = (int) (BLOCK_SIZE_H * (y_ - x_));
			return ret;
		}
		
		/// <summary>
		/// Screen x of the cell: for x_=3, y_=5 it is 28*8 = 224.
		/// </summary>
		public int GetQuaX()
		{
			int ret = (int) (BLOCK_SIZE_W * (y_ + x_));
			return ret;
		}
		
		/// <summary>
		/// Screen y: the y_-x_ term plus 5 per unit of z_, so a larger z_ draws lower; x_=3, y_=5,
		/// z_=2 gives 28 + 10 = 38.
		/// </summary>
		public int GetQuaY()
		{
			int ret = (int) (BLOCK_SIZE_H * (y_ - x_));
			ret += (int) (BLOCK_SIZE_D * z_);
			return ret;
		}
		
		/// <summary>
		/// Clamps the fall: the floor is arrayZ_, or the depthMap_ value once crashed. When z_
		/// reaches or passes it, z_ snaps to it and velocity and fall both stop.
		/// </summary>
		public void  AdjustLimitZ()
		{
			int z = Get2D_Z();
			if (CheckCrash())
			{
				z = form.GameForm.depthMap_[arrayX_][arrayY_];
			}
			
			if (z_ >= z)
			{
				z_ = z;
				vz_ = 0;
				fallFrame_ = 0;
			}
		}
		
		public int Get2D_X()
		{
			return arrayX_;
		}
		
		public int Get2D_Y()
		{
			return arrayY_;
		}
		
		public int Get2D_Z()
		{
			return arrayZ_;
		}
		
		public void  Draw(Graphics g, int x, int y)
		{
			Draw(g, x, y, false);
		}
		
		/// <summary>
		/// Draws the cell unless it has been crashed. Water keeps its sprite; otherwise snow
		/// replaces the sprite, and wither only applies when there is no snow, with KIND_FLOWER_2
		/// getting its own ids in both cases.
		/// </summary>
		public void  Draw(Graphics g, int x, int y, bool showDebug)
		{
			if (crashNow_)
				return;
			int sebId = main.AppData.blockData_[kind_].GetSebId();
			if (sebId == KIND_WATER)
			{
			}
			else if (snow_)
			{
				if (kind_ == KIND_FLOWER_2)
				{
					sebId = 52;
				}
				else
				{
					sebId = KIND_SNOW;
				}
			}
			else if (wither_)
			{
				if (kind_ == KIND_FLOWER_2)
				{
					sebId = 51;
				}
				else
				{
					sebId = KIND_FALLEN;
				}
			}
			
			int max = 0;
			// The frame count is needed to choose mitameRand_; if the lookup throws, the kind is
			// logged and max stays 0.
			try
			{
				max = apdat_.resBlock_.seb[sebId].GetMaxFrame();
			}
			catch (System.Exception)
			{
				bririlin.unity.util.Log.Print("▲▲▲▲Block Draw ERROR  :  kind_ : " + kind_);
			}
			
			if (mitameRand_ == -1)
			{
				mitameRand_ = main.AppData.Random(max);
			}
			// Water is always drawn with frame 0, whatever was stored.
			if (sebId == KIND_WATER)
				mitameRand_ = 0;
			
			if (!sample_ && !form.GameForm.GetOpenMap((int)x_, (int)y_) && (int)y_ < 55)
			{
				apdat_.resBlock_.DrawSeb(g, (float) x, (float) y, sebId, mitameRand_);
			}
			else
			{
				apdat_.resBlock_.DrawSeb(g, (float) x, (float) y, sebId, mitameRand_);
			}
			
			// When nowSetArea_ is not 1, a cell marked as not settable gets a marker overlay, but
			// only on the block at the top layer given by depthMap_.
			if (form.GameForm.nowSetArea_ != 1)
			{
				// マスが設置できない
				if (!form.GameForm.settableMap_[(int)x_][(int)y_])
				{
					int blockKai = form.GameForm.depthMap_[(int)x_][(int)y_];
					if (z_ == blockKai)
					{
						main.AppData.GetInstance().resGame_.DrawSeb(g, (float) x, (float) y, 100 + 1, 2);
					}
				}
			}
			DrawWaterHuti(g, x, y);
		}
		
		/// <summary>
		/// Maps hutiKind_ 0-13 to sprite id 300 + hutiKind_, e.g. 5 gives 305; 8 and any other
		/// value give -1.
		/// </summary>
		public int GetSebIdFromHutiKind()
		{
			int ret = - 1;
			switch (hutiKind_)
			{
				
				
				case 0: 
					ret = 300;
					break;
				
				case 1: 
					ret = 301;
					break;
				
				case 2: 
					ret = 302;
					break;
				
				case 3: 
					ret = 303;
					break;
				
				case 4: 
					ret = 304;
					break;
				
				case 5: 
					ret = 305;
					break;
				
				case 6: 
					ret = 306;
					break;
				
				case 7: 
					ret = 307;
					break;
				
				case 8: 
					ret = - 1;
					break;
				
				case 9: 
					ret = 309;
					break;
				
				case 10: 
					ret = 310;
					break;
				
				case 11: 
					ret = 311;
					break;
				
				case 12: 
					ret = 312;
					break;
				
				case 13: 
					ret = 313;
					break;
			}
			return ret;
		}
		
		/// <summary>
		/// Draws edge parts over an open water cell from the bit value in waterHutiMap_: bits 8, 4,
		/// 2 and 1 draw frames 0, 1, 2 and 3. Each drawn bit is subtracted from the map, so a value
		/// of 5 draws frames 1 and 3 and leaves the cell at 0; drawn again, the cell shows no parts
		/// until the map is refilled.
		/// </summary>
		public void  DrawWaterHuti(Graphics g, int x, int y)
		{
			// Parts are drawn 6 pixels above the block position.
			y -= 6;
			if (!form.GameForm.GetOpenMap(arrayX_, arrayY_)) return ;
			if (kind_ != KIND_WATER) return ;
			
			if (form.GameForm.waterHutiMap_[arrayX_][arrayY_] >= 8)
			{
				form.GameForm.waterHutiMap_[arrayX_][arrayY_] -= 8;
				apdat_.DrawSeb(g, x, y, apdat_.resGame_.seb[501], apdat_.resGame_.img[400], 0);
			}
			if (form.GameForm.waterHutiMap_[arrayX_][arrayY_] >= 4)
			{
				form.GameForm.waterHutiMap_[arrayX_][arrayY_] -= 4;
				apdat_.DrawSeb(g, x, y, apdat_.resGame_.seb[501], apdat_.resGame_.img[400], 1);
			}
			if (form.GameForm.waterHutiMap_[arrayX_][arrayY_] >= 2)
			{
				form.GameForm.waterHutiMap_[arrayX_][arrayY_] -= 2;
				apdat_.DrawSeb(g, x, y, apdat_.resGame_.seb[501], apdat_.resGame_.img[400], 2);
			}
			if (form.GameForm.waterHutiMap_[arrayX_][arrayY_] >= 1)
			{
				form.GameForm.waterHutiMap_[arrayX_][arrayY_] -= 1;
				apdat_.DrawSeb(g, x, y, apdat_.resGame_.seb[501], apdat_.resGame_.img[400], 3);
			}
		}
		
		/// <summary>
		/// Draws a kind's image centred on (x, y). It tries the image index (element 1 of
		/// GetSprite) of parts 0 to 3 of frame 0 in turn and draws nothing if all four are
		/// negative. Integer halving means a width of 27 shifts by 13.
		/// </summary>
		public static void  DrawBlockCenter(Graphics g, int kind, int x, int y)
		{
			int sebId = main.AppData.blockData_[kind].GetSebId();
			int imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 0)[1];
			if (imgNo < 0)
			{
				imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 1)[1];
			}
			if (imgNo < 0)
			{
				imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 2)[1];
			}
			if (imgNo < 0)
			{
				imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 3)[1];
			}
			if (imgNo < 0)
				return ;
			// Index 3 is replaced by 510 here and in both scaled methods.
			if (imgNo == 3)
				imgNo = 510;
			
			int h = apdat_.resBlock_.img[imgNo].GetHeight();
			int w = apdat_.resBlock_.img[imgNo].GetWidth();
			g.DrawImage(apdat_.resBlock_.img[imgNo], (float) (x - (w / 2)), (float) (y - (h / 2)));
		}
		
		/// <summary>
		/// Draws the kind's full sprite at (x, y) without choosing a frame.
		/// </summary>
		public static void  DrawBlock(Graphics g, int kind, int x, int y)
		{
			int sebId = main.AppData.blockData_[kind].GetSebId();
			apdat_.resBlock_.DrawSeb(g, (float) x, (float) y, sebId);
		}
		
		/// <summary>
		/// Scaled draw blended by trans, clamped to 0-255. The offsets keep the image centred:
		/// width 28 at scale 1.5 gives fw = 42 and Dx = -(14)/2 = -7. The cast happens before the
		/// halving, so 5.6 becomes 5 and then -2. The render mode is reset afterwards, so the blend
		/// does not carry over to later draws.
		/// </summary>
		public static void  DrawBlockScaled(Graphics g, int kind, int x, int y, float scale, int trans)
		{
			if (trans < 0)
				trans = 0;
			if (trans > 255)
				trans = 255;
			g.SetRenderMode(1, 255 - trans, trans);
			int sebId = main.AppData.blockData_[kind].GetSebId();
			int imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 0)[1];
			if (imgNo == 3)
				imgNo = 510;
			int w = apdat_.resBlock_.img[imgNo].GetWidth();
			int h = apdat_.resBlock_.img[imgNo].GetHeight();
			float fw = w * scale;
			float fh = h * scale;
			int Dx = - (int) (fw - w) / 2;
			int Dy = - (int) (fh - h) / 2;
			g.DrawScaledImage(apdat_.resBlock_.img[imgNo], x + Dx, y + Dy, w * scale, h * scale, 0, 0, w, h);
			g.SetRenderMode();
		}
		
		/// <summary>
		/// Same centred scaling as DrawBlockScaled, without changing the render mode.
		/// </summary>
		public static void  DrawBlockOnlyScaled(Graphics g, int kind, int x, int y, float scale)
		{
			int sebId = main.AppData.blockData_[kind].GetSebId();
			int imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 0)[1];
			if (imgNo == 3)
				imgNo = 510;
			int w = apdat_.resBlock_.img[imgNo].GetWidth();
			int h = apdat_.resBlock_.img[imgNo].GetHeight();
			float fw = w * scale;
			float fh = h * scale;
			int Dx = - (int) (fw - w) / 2;
			int Dy = - (int) (fh - h) / 2;
			g.DrawScaledImage(apdat_.resBlock_.img[imgNo], x + Dx, y + Dy, w * scale, h * scale, 0, 0, w, h);
		}
		
		/// <summary>
		/// The Crash overloads fill in defaults in a chain: getBlockEffect true, rareBoost false,
		/// HumanDig false.
		/// </summary>
		public Item Crash(Block b, bool get)
		{
			return Crash(b, get, true);
		}
		
		public Item Crash(Block b, bool get, bool getBlockEffect)
		{
			return Crash(b, get, getBlockEffect, false);
		}
		
		public Item Crash(Block b, bool get, bool getBlockEffect, bool rareBoost)
		{
			return Crash(b, get, getBlockEffect, rareBoost, false);
		}
		
		
		/// <summary>
		/// Digs the cell once and returns the buried item when one exists and get is false;
		/// otherwise null. HumanDig and get each run their own emission, so both true emit twice.
		/// With get true, b must be non-null, since its kind is checked for a bridge.
		/// </summary>
		public Item Crash(Block b, bool get, bool getBlockEffect, bool rareBoost, bool HumanDig)
		{
			Item ret = null;
			
			// Repeat calls and unbreakable cells return null with no side effects, so the crash
			// updates below run at most once per block.
			if (crashNow_ || kind_ == 5)
				return ret;
			crashNow_ = true;
			// 地面を削った時点で土地に埋めてあったアイテムが発掘
			if (HumanDig)
			{
				if (buryItem_ == null)
				{
					EmitItem(rareBoost);
				}
				else
				{
					EmitBuryItem();
				}
			}
			// 発掘
			if (get)
			{
				if (buryItem_ == null)
				{
					EmitItem(rareBoost);
				}
				else
				{
					EmitBuryItem();
				}
			}
			else
			{
				// Not collecting: the buried item goes back to the caller instead of being spawned
				// into the map.
				if (buryItem_ != null)
				{
					ret = buryItem_;
				}
			}
			if (get && !CheckIsBridge(b.kind_) && getBlockEffect)
			{
				// Records the dug kind at this cell in crashReservList_ only when collecting with
				// block effect on and b is not a bridge.
				form.GameForm.crashReservList_[(int)x_][(int)y_] = kind_;
			}
			// Snaps the block to its grid layer, which the static-id reset below uses as its
			// lowest layer.
			z_ = arrayZ_;
			if (CheckIsBridge(kind_))
			{
				form.GameForm.CrashBridge(arrayX_, arrayY_);
			}

			// 掘る範囲の配列IDを操作
			{
				// Resets static ids on the dug layer and the one above when that is below 6;
				// arrayZ_ 2 resets 2, 3 and 2 again, while arrayZ_ 5 skips 6.
				int min = (int)z_;
				int max = min + 1;
				form.GameForm.ResetStaticId(arrayZ_);
				if (max < 6)
				{
					form.GameForm.ResetStaticId(max);
				}
				form.GameForm.ResetStaticId(min);
			}
			// Dijkstra用データ更新
			form.GameForm.AddUpdateDijkstraMapList((int)x_, (int)y_);
			// 土煙エフェクト追加
			apdat_.AddEffectBlockSmoke(GetQuaX() + 2, (GetQuaY() - 4) + 6);
			// Three smoke puffs across the top of the block at (qx+2, qy+2), (qx+8, qy+6) and
			// (qx+14, qy+2).
			apdat_.AddEffectBlockSmoke(GetQuaX() + 8, (GetQuaY() + 0) + 6);
			apdat_.AddEffectBlockSmoke(GetQuaX() + 14, (GetQuaY() - 4) + 6);
			return ret;
		}
		
		public bool  CheckCrash()
		{
			return crashNow_;
		}
		
		/// <summary>
		/// Changes the kind and takes on the template's stats; Copy writes into this block, since
		/// the template is the source.
		/// </summary>
		public void  SetKind(int kind)
		{
			kind_ = kind;
			main.AppData.blockData_[kind_].Copy(this);
		}
		
		/// <summary>
		/// Saves kind_, crash state and frame choice. Both numbers are cast to byte, so only their
		/// low 8 bits are stored. Position is not written.
		/// </summary>
		public void  Serialize(OutputStream os)
		{
			StreamUtil.WriteByte(os, (byte) kind_);
			StreamUtil.WriteBoolean(os, crashNow_);
			StreamUtil.WriteByte(os, (byte) mitameRand_);
		}
		
		/// <summary>
		/// Reads the fields in the order Serialize wrote them, then restores template stats, water
		/// amount and image size; buryItem_ is left as it was.
		/// </summary>
		public void  Deserialize(InputStream stream)
		{
			kind_ = StreamUtil.ReadByte(stream);
			crashNow_ = StreamUtil.ReadBoolean(stream);
			mitameRand_ = StreamUtil.ReadByte(stream);
			main.AppData.blockData_[kind_].Copy(this);
			if (kind_ == KIND_WATER)
			{
				waterAmount_ = WATER_AMOUNT_MAX;
			}
			else
			{
				waterAmount_ = 0;
			}
			SetImageSize();
		}
		
		public void  SerializeBrief(OutputStream os)
		{
			StreamUtil.WriteByte(os, (byte) kind_);
		}
		
		/// <summary>
		/// Kind-only load: clears any buried item and, apart from crash state and frame choice,
		/// rebuilds the block the same way as Deserialize.
		/// </summary>
		public void  DeserializeBrief(InputStream stream)
		{
			kind_ = StreamUtil.ReadByte(stream);
			buryItem_ = null;
			main.AppData.blockData_[kind_].Copy(this);
			if (kind_ == KIND_WATER)
			{
				waterAmount_ = WATER_AMOUNT_MAX;
			}
			else
			{
				waterAmount_ = 0;
			}
			SetImageSize();
		}
		
		/// <summary>
		/// Copies template stats from this block into dis. name_, sebId_, ignoreFlag_, id_, fence_
		/// and image sizes are not copied, which is why GetName and Draw read name and sprite from
		/// the template. haveZone_ in dis is cleared and refilled element by element.
		/// </summary>
		public void  Copy(Block dis)
		{
			dis.kind_ = this.kind_;
			dis.par_scene_ = this.par_scene_;
			dis.par_charm_ = this.par_charm_;
			dis.par_atmos_ = this.par_atmos_;
			dis.bright_ = this.bright_;
			dis.nature_ = this.nature_;
			dis.clean_ = this.clean_;
			dis.comfort_ = this.comfort_;
			dis.fun_ = this.fun_;
			dis.sport_ = this.sport_;
			dis.moveCost_ = this.moveCost_;
			dis.moveSpeed_ = this.moveSpeed_;
			dis.digCost_ = this.digCost_;
			dis.p_nature_ = this.p_nature_;
			dis.p_water_ = this.p_water_;
			dis.p_stone_ = this.p_stone_;
			dis.p_metal_ = this.p_metal_;
			dis.p_fire_ = this.p_fire_;
			dis.p_nature_max_ = this.p_nature_max_;
			dis.p_water_max_ = this.p_water_max_;
			dis.p_stone_max_ = this.p_stone_max_;
			dis.p_metal_max_ = this.p_metal_max_;
			dis.p_fire_max_ = this.p_fire_max_;
			dis.param_nature_ = this.param_nature_;
			dis.param_comfort_ = this.param_comfort_;
			dis.param_fun_ = this.param_fun_;
			dis.param_sport_ = this.param_sport_;
			dis.param_nature_max_ = this.param_nature_max_;
			dis.param_comfort_max_ = this.param_comfort_max_;
			dis.param_fun_max_ = this.param_fun_max_;
			dis.param_sport_max_ = this.param_sport_max_;
			dis.rare_ = this.rare_;
			dis.category_ = this.category_;
			dis.categoryVal_ = this.categoryVal_;
			dis.dropItem_1_ = this.dropItem_1_;
			dis.dropItemKakuritu_1_ = this.dropItemKakuritu_1_;
			dis.dropItem_2_ = this.dropItem_2_;
			dis.dropItemKakuritu_2_ = this.dropItemKakuritu_2_;
			dis.dropItem_3_ = this.dropItem_3_;
			dis.dropItemKakuritu_3_ = this.dropItemKakuritu_3_;
			dis.dropItem_LimitLv_1_ = this.dropItem_LimitLv_1_;
			dis.dropItem_LimitLv_2_ = this.dropItem_LimitLv_2_;
			dis.dropItem_LimitLv_3_ = this.dropItem_LimitLv_3_;
			dis.hutiKind_ = this.hutiKind_;
			dis.areaAroundHuti_ = this.areaAroundHuti_;
			dis.hutiForce_ = this.hutiForce_;
			dis.buryOK_ = this.buryOK_;
			dis.haveZone_.RemoveAllElements();
			for (int i = 0; i < haveZone_.Size(); i++)
			{
				dis.haveZone_.AddElement(haveZone_.ElementAt(i));
			}
			dis.haveExp_ = this.haveExp_;
			dis.caption_ = this.caption_;
		}
		
		public static bool  CheckBridgeUnder(int kind)
		{
			if (kind == KIND_UNDER_BRIDGE)
				return true;
			return false;
		}
		
		public bool  CheckIsBridge()
		{
			return CheckIsBridge(kind_);
		}
		
		public static bool  CheckIsBridge(int kind)
		{
			if (kind == KIND_BRIDGE_0)
				return true;
			return false;
		}
		
		/// <summary>
		/// Draws one fence part per set side; the frame of sprite 22 equals that side's DIR index.
		/// </summary>
		public void  DrawFence(Graphics g, int x, int y)
		{
			if (fence_[Block.DIR_UP])
			{
				apdat_.resGame_.DrawSeb(g, (float) x, (float) y, 22, 2);
			}
			if (fence_[Block.DIR_RIGHT])
			{
				apdat_.resGame_.DrawSeb(g, (float) x, (float) y, 22, 3);
			}
			if (fence_[Block.DIR_DOWN])
			{
				apdat_.resGame_.DrawSeb(g, (float) x, (float) y, 22, 0);
			}
			if (fence_[Block.DIR_LEFT])
			{
				apdat_.resGame_.DrawSeb(g, (float) x, (float) y, 22, 1);
			}
		}
		
		public void  InitFence()
		{
			for (int i = 0; i < fence_.Length; i++)
			{
				fence_[i] = false;
			}
		}
		
		/// <summary>
		/// First true only for turf, grass, both flowers and soil. If the cell belongs to an area
		/// product (id &gt;= 0), that result is replaced: false when a neighbour in range has a
		/// different id, x or y is 0, or the area kind is 14, and true otherwise, whatever the
		/// kind. An inner cell of an area on water therefore returns true.
		/// </summary>
		public bool IsNaegiEnable()
		{
			bool retBool = false;
			if (kind_ == KIND_GRASS || kind_ == KIND_TURF || kind_ == KIND_FLOWER_1 || kind_ == KIND_FLOWER_2 || kind_ == KIND_SOIL)
			{
				retBool = true;
			}
			
			int x = (int) x_;
			int y = (int) y_;
			int id = form.GameForm.GetAreaProductId(x, y);
			int areaKind = form.GameForm.GetAreaKind(x, y);
			if (id >= 0)
			{
				bool isEdge = false;
				if (( ! isEdge ) && x + 1 < 60 && form.GameForm.GetAreaProductId(x + 1, y) != id)
				{
					isEdge = true;
				}
				if (( ! isEdge ) && x - 1 >= 0 && form.GameForm.GetAreaProductId(x - 1, y) != id)
				{
					isEdge = true;
				}
				if (( ! isEdge ) && y + 1 < 60 && form.GameForm.GetAreaProductId(x, y + 1) != id)
				{
					isEdge = true;
				}
				if (( ! isEdge ) && y - 1 >= 0 && form.GameForm.GetAreaProductId(x, y - 1) != id)
				{
					isEdge = true;
				}
				if (( ! isEdge ))
				{
					if (x - 1 < 0 || y - 1 < 0)
					{
						isEdge = true;
					}
				}
				if (areaKind == 14)
				{
					isEdge = true;
				}
				if (isEdge)
				{
					retBool = false;
				}
				else
				{
					retBool = true;
				}
			}
			return retBool;
		}
		
		/// <summary>
		/// Fills the cached size only once, while both values are 0; height comes from the first
		/// part's image of frame 0 and width is fixed at 28, the same value as BLOCK_SIZE_W.
		/// </summary>
		public void  SetImageSize()
		{
			if (image_h == 0 && image_w == 0)
			{
				int sebId = main.AppData.blockData_[kind_].GetSebId();
				int imgNo = apdat_.resBlock_.seb[sebId].GetSprite(0, 0)[1];
				image_h = apdat_.resBlock_.img[imgNo].GetHeight();
				image_w = 28;
			}
		}
		
		/// <summary>
		/// Level-scaled p_* values in the order nature, water, stone, metal, fire.
		/// </summary>
		public int [] GetGouseiParam()
		{
			int[] retValue = new int[]{GetP_nature_(), GetP_water_(), GetP_stone_(), GetP_metal_(), GetP_fire_()};
			return retValue;
		}
		
		/// <summary>
		/// Each p_* getter passes the kind's current level with the base and max columns to
		/// apdat_.GetLvVal.
		/// </summary>
		public int GetP_nature_()
		{
			int lv = this.GetLv();
			return apdat_.GetLvVal(lv, p_nature_, p_nature_max_);
		}
		
		public int GetP_water_()
		{
			int lv = this.GetLv();
			return apdat_.GetLvVal(lv, p_water_, p_water_max_);
		}
		
		public int GetP_stone_()
		{
			int lv = this.GetLv();
			return apdat_.GetLvVal(lv, p_stone_, p_stone_max_);
		}
		
		public int GetP_metal_()
		{
			int lv = this.GetLv();
			return apdat_.GetLvVal(lv, p_metal_, p_metal_max_);
		}
		
		public int GetP_fire_()
		{
			int lv = this.GetLv();
			return apdat_.GetLvVal(lv, p_fire_, p_fire_max_);
		}
		
		/// <summary>
		/// The param getters use the same level scaling and then divide by 100, so 150 gives 1.5.
		/// </summary>
		public float GetParamNature_()
		{
			int lv = this.GetLv();
			float ret = apdat_.GetLvVal(lv, param_nature_, param_nature_max_);
			ret /= 100.0f;
			return ret;
		}
		
		public float GetParamComfort_()
		{
			int lv = this.GetLv();
			float ret = apdat_.GetLvVal(lv, param_comfort_, param_comfort_max_);
			ret /= 100.0f;
			return ret;
		}
		
		public float GetParamFun_()
		{
			int lv = this.GetLv();
			int ret = apdat_.GetLvVal(lv, param_fun_, param_fun_max_);
			return ret / 100.0f;
		}
		
		public float GetParamSport_()
		{
			int lv = this.GetLv();
			int ret = apdat_.GetLvVal(lv, param_sport_, param_sport_max_);
			return ret / 100.0f;
		}
		
		/// <summary>kindを指定してそのkindのlvを取得する</summary>
		public static int GetLv(int kind)
		{
			// Levels are kept per kind in GameForm.blockLvAll_, so all blocks of one kind share
			// one level; lv_ is not read here.
			return form.GameForm.blockLvAll_[kind];
		}
		
		/// <summary>現在のkindのlvを取得する</summary>
		public int GetLv()
		{
			return GetLv(kind_);
		}
		
		public void  CulcPrefix()
		{
			prefix_ = null;
		}
		
		public string GetPrefixName()
		{
			if (prefix_ != null)
			{
				return prefix_.GetName();
			}
			return string.Empty;
		}
		
		public string GetCaption()
		{
			return caption_;
		}
		
		/// <summary>現在のkindのQuality段階を取得する( 主に画像等 )</summary>
		public int GetQuality()
		{
			int ret = 10;
			return ret;
		}
		
		public int GetPop()
		{
			int ret = 10;
			return ret;
		}
		
		/// <summary>
		/// Only turf, grass and KIND_FLOWER_2 qualify.
		/// </summary>
		public static bool IsRestOK(int kind)
		{
			bool retBool = false;
			if (kind == KIND_TURF || kind == KIND_GRASS || kind == KIND_FLOWER_2)
			{
				retBool = true;
			}
			return retBool;
		}
		
		public bool GetHutiForce()
		{
			return hutiForce_;
		}
		
		/// <summary>
		/// Takes the kind template's tier chance: 0 or below is returned unchanged and means the
		/// tier is off. Otherwise it adds the position adjustment and clamps to 3-80, so base 20
		/// with -25 gives 3 and with +70 gives 80.
		/// </summary>
		public int GetDigCompAdjust_1()
		{
			int adj = main.AppData.blockData_[kind_].dropItemKakuritu_1_;
			if (adj <= 0)
				return adj;
			adj += form.GameForm.GetDigCompAdjust((int)x_, (int)y_, 1);
			
			if (adj < 3)
				adj = 3;
			if (adj > 80)
				adj = 80;
			return adj;
		}
		
		public int GetDigCompAdjust_2()
		{
			int adj = main.AppData.blockData_[kind_].dropItemKakuritu_2_;
			if (adj <= 0)
				return adj;
			adj += form.GameForm.GetDigCompAdjust((int)x_, (int)y_, 2);
			
			if (adj < 3)
				adj = 3;
			if (adj > 80)
				adj = 80;
			return adj;
		}
		
		public int GetDigCompAdjust_3()
		{
			int adj = main.AppData.blockData_[kind_].dropItemKakuritu_3_;
			if (adj <= 0)
				return adj;
			adj += form.GameForm.GetDigCompAdjust((int)x_, (int)y_, 3);
			
			if (adj < 3)
				adj = 3;
			if (adj > 80)
				adj = 80;
			return adj;
		}
		
		/// <summary>
		/// Rolls one item without spawning it or touching any counters; the caller gets the Item or
		/// null. The tier thresholds are checked in order against the same roll and are not summed.
		/// With chances 20 and 50, a roll of 10 gives item 1 and a roll of 30 gives item 2. A level
		/// below the tier-1 limit, or a tier-1-only miss, returns null.
		/// </summary>
		public Item GatherItem()
		{
			int ret_kind = - 1;
			int rand = main.AppData.Random(100, true);
			
			int lv = this.GetLv();
			int getLimitLv1 = dropItem_LimitLv_1_;
			int getLimitLv2 = dropItem_LimitLv_2_;
			int getLimitLv3 = dropItem_LimitLv_3_;
			
			if (lv >= getLimitLv3)
			{
				if (rand < GetDigCompAdjust_1())
				{
					ret_kind = dropItem_1_;
				}
				else if (rand < GetDigCompAdjust_2())
				{
					ret_kind = dropItem_2_;
				}
				else if (rand < GetDigCompAdjust_3())
				{
					ret_kind = dropItem_3_;
				}
				else
				{
					ret_kind = dropItem_1_;
				}
			}
			else if (lv >= getLimitLv2)
			{
				if (rand < GetDigCompAdjust_1())
				{
					ret_kind = dropItem_1_;
				}
				else if (rand < GetDigCompAdjust_2())
				{
					ret_kind = dropItem_2_;
				}
				else
				{
					ret_kind = dropItem_1_;
				}
			}
			else if (lv >= getLimitLv1)
			{
				if (rand < GetDigCompAdjust_1())
				{
					ret_kind = dropItem_1_;
				}
			}
			else
			{
				ret_kind = - 1;
			}
			
			if (ret_kind == - 1)
				return null;
			
			// ゲット！
			return new Item(ret_kind, x_, y_, z_, false){drawRareFlag_ = true};
		}
		
		public void  EmitItem()
		{
			EmitItem(false);
		}
		
		/// <summary>
		/// Rolls a drop with the rarest tier checked first and spawns it into dangeonItems_. Each
		/// threshold is the adjusted chance plus GameForm's per-kind counter for that tier. Winning
		/// a tier re-initialises its counter and lower wins count up the rarer ones, so a rarer
		/// drop becomes likelier the longer it has not dropped.
		/// </summary>
		public void  EmitItem(bool rareBoost)
		{
			// アイテムレア度情報更新
			int ret_kind = 0;
			int rand = main.AppData.Random(110, true);
			
			int lv = this.GetLv();
			int getLimitLv1 = dropItem_LimitLv_1_;
			int getLimitLv2 = dropItem_LimitLv_2_;
			int getLimitLv3 = dropItem_LimitLv_3_;
			
			int rare1 = GetDigCompAdjust_1() + form.GameForm.GetDigBlockAndRare(kind_, 0);
			int rare2 = GetDigCompAdjust_2() + form.GameForm.GetDigBlockAndRare(kind_, 1);
			int rare3 = GetDigCompAdjust_3() + form.GameForm.GetDigBlockAndRare(kind_, 2);
			
			// Boost moves odds toward rare tiers: thresholds 10/30/60 become 40/50/40, capped at
			// 90 and with a floor of 10 for tier 1. A roll of 25 then gives item 3 instead of item
			// 2.
			if (rareBoost)
			{
				rare3 += 30;
				rare2 += 20;
				rare1 -= 20;
				if (rare3 >= 90)
				{
					rare3 = 90;
				}
				if (rare2 >= 90)
				{
					rare2 = 90;
				}
				if (rare1 < 10)
				{
					rare1 = 10;
				}
			}
			
			if (lv >= getLimitLv3)
			{
				if (rand < rare3)
				{
					ret_kind = dropItem_3_;
					form.GameForm.InitDigBlockAndRare(kind_, 2);
				}
				else if (rand < rare2)
				{
					ret_kind = dropItem_2_;
					form.GameForm.CountDigBlockAndRare(kind_, 2);
					form.GameForm.InitDigBlockAndRare(kind_, 1);
				}
				else if (rand < rare1)
				{
					ret_kind = dropItem_1_;
					form.GameForm.CountDigBlockAndRare(kind_, 1);
					form.GameForm.CountDigBlockAndRare(kind_, 2);
					form.GameForm.InitDigBlockAndRare(kind_, 0);
				}
				else
				{
					ret_kind = dropItem_1_;
					form.GameForm.CountDigBlockAndRare(kind_, 1);
					form.GameForm.CountDigBlockAndRare(kind_, 2);
					form.GameForm.InitDigBlockAndRare(kind_, 0);
				}
			}
			else if (lv >= getLimitLv2)
			{
				if (rand < rare2)
				{
					ret_kind = dropItem_2_;
					form.GameForm.InitDigBlockAndRare(kind_, 1);
				}
				else if (rand < rare1)
				{
					ret_kind = dropItem_1_;
					form.GameForm.CountDigBlockAndRare(kind_, 1);
					form.GameForm.InitDigBlockAndRare(kind_, 0);
				}
				else
				{
					ret_kind = dropItem_1_;
					form.GameForm.CountDigBlockAndRare(kind_, 1);
					form.GameForm.InitDigBlockAndRare(kind_, 0);
				}
			}
			else if (lv >= getLimitLv1)
			{
				if (rand < rare1)
				{
					ret_kind = dropItem_1_;
					form.GameForm.CountDigBlockAndRare(kind_, 0);
					form.GameForm.InitDigBlockAndRare(kind_, 0);
				}
			}
			
			// At a flower count of 4, KIND_FLOWER_2 always yields its tier-3 item, whatever was
			// rolled.
			if (kind_ == KIND_FLOWER_2 && form.GameForm.digFlowerCount_ == 4)
			{
				ret_kind = dropItem_3_;
			}
			
			// ゲット！
			
			if (ret_kind >= 0)
			{
				Item item = new Item(ret_kind, x_, y_, z_, true);
				item.drawRareFlag_ = true;
				form.GameForm.dangeonItems_.AddElement(item);
			}
		}
		
		/// <summary>
		/// Spawns a new item of the buried kind at the block's position; buryItem_ must be non-null
		/// and is not cleared here.
		/// </summary>
		public void  EmitBuryItem()
		{
			Item item = new Item(buryItem_.kind_, x_, y_, z_, true);
			item.drawRareFlag_ = true;
			form.GameForm.dangeonItems_.AddElement(item);
		}
		
		/// <summary>
		/// Delegates to GameForm with the cell's whole-number map position.
		/// </summary>
		public int GetDigNeedAdjust()
		{
			return form.GameForm.GetDigNeedAdjust((int)x_, (int)y_);
		}
	}
}
