/*
 * Simulates small animated particles such as stars, notes, medals, combo markers and boxes. Each
 * constructor with parameters sets an id, a size, a start point and a launch velocity, and the
 * owner then calls Update or UpdateSubform once per frame. Update picks a motion mode from fields
 * they share. While absoluteVx_ and absoluteVy_ are both zero, Move applies gravity, a ground
 * bounce and wall reflection. Once SetSpeed fills those fields, AbsoluteMove glides in a straight
 * line with no gravity. frame_ counts updates in both modes.
 */
using System;
using bririlin.unity.ui;
using main;
using form;
using data;

namespace data
{
	// エフェクト(星・メダル・お箱など)
	public class Effect
	{
		// 重力
		public const float G = 0.4f;
		// 地面
		public const int GROUND_DEFAULT = 173;
		// 左端
		public const int MIN_X = -5;
		// 右端
		public const int MAX_X = 120;
		/// <summary>
		/// Share of the downward speed kept, reversed, on hitting the ground in Move and
		/// MoveSubform; a landing speed of 6 becomes -1.5.
		/// </summary>
		public const float E = 0.25f;
		/// <summary>
		/// Each ground contact multiplies defVx_ by this, so a horizontal speed of 2 falls to 1.6,
		/// then 1.28, over successive bounces.
		/// </summary>
		public const float FRICTION = 0.8f;
		// アニメの時間
		public const int EFFECT_TIME = 42;
		public const int EFFECT_TIME_SHOP = 62;
		public const int EFFECT_TIME_DENDOU = 36;
		public const int POS_PARAM_APPEARANCE_X = 104;
		public const int POS_PARAM_APPEARANCE_Y = 217;
		public const int POS_PARAM_TASTE_X = 104;
		public const int POS_PARAM_TASTE_Y = 231;
		public const int POS_PARAM_FLAVOR_X = 104;
		public const int POS_PARAM_FLAVOR_Y = 245;
		public const int MOVE_FRAME = 10;		//回収完了までのかかる時間[frame]

		public const int POS_COMMON_X = 62;
		public const int POS_COMMON_Y = 216;
		public const int POS_DENDOU_UPPER_X = 62;
		public const int POS_DENDOU_UPPER_Y = 156;

		public const int ID_STAR = 0;
		public const int ID_ONPU = 1;
		public const int ID_COMBO = 2;
		public const int COMBO_SAME_FRUIT = 0;		// 同じ模様
		public const int COMBO_BOTTOM_IS_DISH = 1;	// 次がお皿
		public const int COMBO_SAUCE_AND_DISH = 2;	// 重なっているのが中身の柔らかいabdedかどうか
		public const int COMBO_SWEET_SWEET = 3;		// ２単スイーツ
		public const int COMBO_TWICE_DECO = 4;		// ２回２種盛
		public const int ID_MEDAL = 3;

		public const int ID_BOX_BLOND = 5;
		public const int ID_BOX_SILVER = 6;
		public const int ID_BOX_GOLD = 7;


		// 方向
		public const int DIR_RIGHT = 0;
		public const int DIR_LEFT = 1;
	
		// x座標
		public float x_;
		// y座標
		public float y_;

		// 速度x
		internal float vx_;
		// 速度y
		internal float vy_;
		// 減衰を考慮しない、本来の速度x
		internal float defVx_;
		// 減衰を考慮しない、本来の速度y
		internal float defVy_;

		// 絶対移動量X
		internal float absoluteVx_;
		// 絶対移動量Y
		internal float absoluteVy_;

		// フレーム
		public int frame_;
		// 地面
		public int ground_height_;
		// 種類 (0:星 1:音符)
		public int id_;
		// コンボ種類 (0:同じ模様 1:次がお皿 2:重なっているのが中身の柔らかいabdedかどうか 3:２単スイーツ)
		public int comboImgId_;
		// 追加する統計数値 (0:追加しない 1　料理リーチ  2:イベントリーチ)
		public int addThisParam_;
		// 方向
		internal int dir_;
		// サイズ (0:通常 1:大きい)
		public int size_;
	
		// ランダム
		internal java.util.JRandom random_ = new java.util.JRandom();

		/// <summary>
		/// Leaves the particle at rest at the origin as a star; frame_, dir_ and the absolute move
		/// amounts keep their zero defaults, so Update runs Move heading right.
		/// </summary>
		public Effect()
		{
			x_ = 0;
			y_ = 0;
			vx_ = 0;
			vy_ = 0;
			id_ = ID_STAR;
			size_ = 0;
			addThisParam_ = 0;
		}

		// 星・音符
		public Effect(int id, int size, int x, int y)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			// vx_ is a magnitude and dir_ decides its sign in Move; y grows downward, so if
			// Random(4) gives 2 here and 1 below, the star starts with vx_ 3 and vy_ -4, moving
			// up.
			vx_ = AppData.Random(4) + 1;
			vy_ = AppData.Random(4) - 5;
			// defVx_ keeps the launch speed so each bounce can rebuild vx_ from it after applying
			// FRICTION.
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			frame_ = 0;
			absoluteVx_ = 0;
			absoluteVy_ = 0;
			addThisParam_ = 1;
		}

		// リーチでキラっとするエフェクト
		public Effect(int id, int size, int x, int y, int ground_height, bool dummy)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			vx_ = AppData.Random(1) + 1;
			vy_ = AppData.Random(3) - 4;
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			frame_ = 0;
			ground_height_ = ground_height;
			absoluteVx_ = 0;
			absoluteVy_ = 0;

			addThisParam_ = 0;
			// Medals drop the random launch and start straight up with vx_ 0 and vy_ -4.
			if (id == ID_MEDAL)
			{
				vx_ = 0;
				vy_ = -4;
				vx_ *= (AppData.Random(40) + 80) / 100.0f;
			}
		}

		//「無造作」パーティクル
		public Effect(int id, int size, int x, int y, int ground_height, bool dummy, int vx)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			vx_ = AppData.Random(1) + 1;
			vy_ = AppData.Random(3) - 4;
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			frame_ = 0;
			ground_height_ = ground_height;
			absoluteVx_ = 0;
			absoluteVy_ = 0;

			addThisParam_ = 0;
			// Medals launch up at -4 with the caller's vx scaled by (Random(40)+80)/100; a random
			// 0 turns vx 5 into 4.0. defVx_ was taken before this, so after the first ground
			// contact vx_ is rebuilt from the earlier random speed, not from vx.
			if (id == ID_MEDAL)
			{
				vx_ = vx;
				vy_ = -4;
				vx_ *= (AppData.Random(40) + 80) / 100.0f;
			}
			
			//箱
			if (id == ID_BOX_BLOND || id == ID_BOX_SILVER || id == ID_BOX_GOLD)
			{
				// Boxes scale vx by (Random(5)+MOVE_FRAME)/10 in double arithmetic to avoid
				// integer truncation; a random 2 turns vx 4 into 4*12/10 = 4.8.
				vx_ = (float)(vx * (AppData.Random(5)+MOVE_FRAME) / 10.0);
				// Two independent random draws; values 1 and 0 give (1-6)*(0+10)/10 = -5, an
				// upward throw.
				vy_ = (float)((AppData.Random(5)-6) * (AppData.Random(5)+MOVE_FRAME) / 10.0);
			}
		}

		// パーティクルサーバ
		public Effect(int id, int size, int x, int y, int ground_height, bool dummy, bool dummy2, float vx2)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			vx_ = AppData.Random(1) + 1;
			vy_ = AppData.Random(3) - 4;
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			// A random starting frame_ keeps particles made together from sharing the same count.
			frame_ = AppData.Random(4);
			ground_height_ = ground_height;
			absoluteVx_ = 0;
			absoluteVy_ = 0;

			addThisParam_ = 0;
			// vx2 is divided by 10, so 25 gives vx_ 2.5, and dir_ follows its sign.
			vx_ = vx2 / 10.0f;
			if (vx_ >= 0)
			{
				dir_ = DIR_RIGHT;
			}
			else
			{
				dir_ = DIR_LEFT;
			}
		}





		// お箱
		public Effect(int id, int size, int x, int y, int ground_height, bool dummy, int dummy2, int dummy3)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			vx_ = AppData.Random(1) + 1;
			vy_ = -3;
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			frame_ = 0;
			ground_height_ = ground_height;
			absoluteVx_ = 0;
			absoluteVy_ = 0;

			addThisParam_ = 0;
		}


		public Effect(int id, int size, int x, int y, int ground_height, bool dummy, int dummy2, int dummy3, int dummy4)
		{
			id_ = id;
			size_ = size;
			x_ = x;
			y_ = y;
			// Here the horizontal start can be negative; a random 0 gives vx_ -3.
			vx_ = AppData.Random(7)-3;
			vy_ = AppData.Random(3)-5;

			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);


			frame_ = 0;
			ground_height_ = ground_height;
			absoluteVx_ = 0;
			absoluteVy_ = 0;
			addThisParam_ = 1;
		}
		
		// コンボ成功
		public Effect(int id, int comboImgId, int size, int x, int y)
		{
			id_ = id;
			comboImgId_ = comboImgId;
			size_ = size;
			x_ = x;
			y_ = y;
			vx_ = AppData.Random(3) + 1;
			vy_ = AppData.Random(6) - 7;
			defVx_ = vx_;
			defVy_ = vy_;
			dir_ = AppData.Random(2);
			frame_ = 0;
			absoluteVx_ = 0;
			absoluteVy_ = 0;
			addThisParam_ = 0;
		}

		// 描画
		public void Draw(Graphics g)
		{
		}


	// 時間経過
	public void Update()
	{
		// A nonzero absolute move amount keeps the particle in straight-line mode, since nothing
		// shown resets those fields.
		if (absoluteVx_ != 0 || absoluteVy_ != 0)
		{
			AbsoluteMove();
		}
		else
		{
			Move();
		}
		frame_++;
	}

	/// <summary>
	/// Always runs MoveSubform, even when SetSpeed has set absolute move amounts.
	/// </summary>
	public void UpdateSubform()
	{
		MoveSubform();
		frame_++;
	}
	
	// 位置変更
	public void AbsoluteMove()
	{
		x_ += absoluteVx_;
		y_ += absoluteVy_;
	}

	// 位置変更
	public void Move()
	{
		// Gravity is added before the position step, so a particle launched at vy_ -4 first rises
		// by 3.6.
		vy_ += G;
		y_ += vy_;
		if (y_ >= GROUND_DEFAULT)
		{
			y_ = GROUND_DEFAULT;
			vy_ = -(vy_ * E);
			defVx_ = defVx_ * FRICTION;
			vx_ = defVx_;
		}

		if (dir_ == DIR_RIGHT)
		{
			x_ += vx_;
		}
		if (dir_ == DIR_LEFT)
		{
			x_ -= vx_;
		}
		// Hitting a side edge clamps x_ and turns the particle back toward the inside.
		if (x_ < MIN_X)
		{
			x_ = MIN_X;
			dir_ = DIR_RIGHT;
		}
		if (x_ > MAX_X)
		{
			x_ = MAX_X;
			dir_ = DIR_LEFT;
		}
	}

	public void MoveSubform()
	{
		vy_ += G;
		y_ += vy_;
		// Uses a local floor of 251 that hides the class constant 173, and a right edge of 240
		// instead of MAX_X; the left edge stays MIN_X.
		int GROUND_DEFAULT = 251;
		if (y_ >= GROUND_DEFAULT)
		{
			y_ = GROUND_DEFAULT;
			vy_ = -(vy_ * E);
			defVx_ = defVx_ * FRICTION;
			vx_ = defVx_;
		}
		
		if (dir_ == DIR_RIGHT)
		{
			x_ += vx_;
		}
		if (dir_ == DIR_LEFT)
		{
			x_ -= vx_;
		}
		if (x_ < MIN_X)
		{
			x_ = MIN_X;
			dir_ = DIR_RIGHT;
		}
		if (x_ > 240)
		{
			x_ = 240;
			dir_ = DIR_LEFT;
		}
	}



	//時間を決める
	public void SetSpeed(int x, int y, int frame)
	{
		// Sets the per-frame steps toward (x, y) only while no absolute move is set. Integer
		// division truncates: from x_ 10 to x 75 over 10 frames gives 6, reaching 70. If both
		// steps truncate to 0, the particle stays in Move mode. A frame of 0 throws
		// DivideByZeroException.
		if (absoluteVx_ == 0 && absoluteVy_ == 0)
		{
			int w = (int)(x - x_);
			int h = (int)(y - y_);
			int vx = w/frame;
			int vy = h/frame;
			absoluteVx_ = vx;
			absoluteVy_ = vy;
		}
	}
	}
}
