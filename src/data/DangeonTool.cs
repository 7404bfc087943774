/*
 * Holds one object shown on the map and gives it simple per-frame physics, a rule for when it can
 * be removed, a quarter-view screen position and save/load support. Every constructor first clears
 * the fields with Init, then Set fixes the kind, position and ground depth, and some constructors
 * then add a starting speed. The game form calls Update each frame, checks DeleteFlag to remove
 * finished objects, and uses the quarter-view methods and Draw to place and render them.
 */
using java.io;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace data
{
	/// <summary>
	/// マップの上に出る物 (GameForm.dangeonTools_)。
	/// 座標は Item と同じで、z_ は下向き (limitDepth_ が地面)。
	///
	/// kind_
	///	0	: 卵 (type_ が -1 なら大会用)
	///	1	: 落ちてくるブロック (type_ = ブロックの種類、地面に着くとブロックになる)
	///	2	: 雲 (左へ流れていく)
	///	3	: イベントの物 (time_ フレームで消える)
	///	4	: 落ちてくるブロックの影 (ブロックが着けば消える)
	///	8	: イベントの物 (time_ フレームで消える)
	///	9	: イベントで出る物 (time_ フレームで消える)
	///	10	: メダル (飛び散って消える、type_ = 何枚目か)
	///	13	: イベントの物 (time_ フレームで消える)
	/// </summary>
	public class DangeonTool : BaseData
	{
		public const int KIND_EGG = 0;
		public const int KIND_FALL_BLOCK = 1;
		public const int KIND_CLOUD = 2;
		public const int KIND_FALL_SHADOW = 4;
		public const int KIND_MEDAL = 10;

		public const int MEDAL_LIFE = 60;

		public int kind_;
		public int type_;
		public double x_;
		public double y_;
		public double z_;
		public double vx_;
		public double vy_;
		public double vz_;
		public int frame_;
		public int time_;
		public int limitDepth_;
		public bool get_;			// 拾った後 (上へ飛んで消える)
		public bool challenge_;		// 大会の対象
		public Item item_;			// 中に入っているアイテム

		public DangeonTool()
		{
			Init();
		}

		public DangeonTool(int kind, double x, double y, double z, int type, Item item)
			: this(kind, x, y, z, type, item, false, 0)
		{
		}

		public DangeonTool(int kind, double x, double y, double z, int type, Item item, bool get, int time)
		{
			Init();
			Set(kind, x, y, z, type, item);
			get_ = get;
			time_ = time;
			// A medal's upward speed grows with type_: type 4 gives vz_ = -0.6 - 0.2 = -0.8.
			// Because z_ points down, a more negative value throws it higher.
			if (kind_ == KIND_MEDAL)
			{
				vx_ = (main.AppData.random.NextInt(20) - 10.0F) / 150;
				vy_ = (main.AppData.random.NextInt(20) - 10.0F) / 150;
				vz_ = -0.6 - type_ * 0.05;
			}
			// A picked-up object always starts rising at -0.8, replacing any medal speed set
			// above.
			if (get_)
			{
				vz_ = -0.8;
			}
		}

		// vx, vy, vz は 1/100 単位の初速
		public DangeonTool(int kind, double x, double y, double z, int type, Item item, int vx, int vy, int vz, int time)
		{
			Init();
			Set(kind, x, y, z, type, item);
			vx_ = vx / 100.0;
			vy_ = vy / 100.0;
			vz_ = vz / 100.0;
			time_ = time;
		}

		public void Init()
		{
			kind_ = 0;
			type_ = 0;
			x_ = 0;
			y_ = 0;
			z_ = 0;
			vx_ = 0;
			vy_ = 0;
			vz_ = 0;
			frame_ = 0;
			time_ = 0;
			limitDepth_ = 0;
			get_ = false;
			challenge_ = false;
			item_ = null;
		}

		private void Set(int kind, double x, double y, double z, int type, Item item)
		{
			kind_ = kind;
			x_ = x;
			y_ = y;
			z_ = z;
			type_ = type;
			item_ = item;
			challenge_ = (kind_ == KIND_EGG && type_ == -1);
			// Only positions inside the 60 by 60 grid look up the real ground depth. Anything
			// outside uses its own current height as the ground.
			if (x_ >= 0 && x_ < 60 && y_ >= 0 && y_ < 60)
			{
				limitDepth_ = form.GameForm.GetPosDepth((int)x_, (int)y_);
			}
			else
			{
				limitDepth_ = (int)z_;
			}
			if (kind_ == KIND_CLOUD)
			{
				vx_ = -0.02;
			}
		}

		/// <summary>
		/// 毎フレームの動き (Item.Update と同じく GameForm から呼ぶ)
		/// </summary>
		public void Update()
		{
			// The modulo keeps the counter from overflowing: int.MaxValue - 1 plus 1 gives
			// int.MaxValue, and the modulo turns that into 0.
			frame_ = (frame_ + 1) % int.MaxValue;
			if (kind_ == KIND_EGG || kind_ == KIND_FALL_SHADOW)
			{
				return;
			}
			// A block that has reached the ground stops moving. DeleteFlag then reports it as
			// finished.
			if (kind_ == KIND_FALL_BLOCK && z_ >= limitDepth_)
			{
				return;
			}
			x_ += vx_;
			y_ += vy_;
			z_ += vz_;
			// Clouds drift at a steady speed, with no gravity, friction or ground contact.
			if (kind_ == KIND_CLOUD)
			{
				return;
			}
			// Picked-up objects skip the ground check so they can fly upward freely.
			if (!get_ && z_ > limitDepth_)
			{
				z_ = limitDepth_;
				if (kind_ == KIND_FALL_BLOCK)
				{
					// 着地してブロックになる
					form.GameForm.SetBlock(type_, (int)x_, (int)y_);
					return;
				}
				// The bounce reverses the speed and halves it, so vz_ 0.6 becomes -0.3.
				vz_ *= -0.5;
			}
			vx_ *= 0.96;
			vy_ *= 0.96;
			// Small speeds are set to exactly zero so that the 0.96 friction does not leave
			// objects creeping forever.
			if (apdat_.Abs(vx_) <= 0.001)
			{
				vx_ = 0;
			}
			if (apdat_.Abs(vy_) <= 0.001)
			{
				vy_ = 0;
			}
			// Gravity pulls down because z_ grows downward. A pickup starting at -0.8 is still
			// rising after 21 frames, since -0.8 + 0.036 × 21 is about -0.04, and it is removed
			// after frame 20.
			vz_ += 0.036;
		}

		public bool DeleteFlag()
		{
			switch (kind_)
			{
				case KIND_EGG:
					return false;
				case KIND_FALL_BLOCK:
					return z_ >= limitDepth_;
				case KIND_CLOUD:
					return x_ < 0;
				case KIND_FALL_SHADOW:
					// A shadow stays while any falling block in the same whole-number cell has not
					// yet landed.
					for (int i = 0; i < form.GameForm.dangeonTools_.Size(); i++)
					{
						DangeonTool t = form.GameForm.dangeonTools_.ElementAt(i);
						if (t.kind_ == KIND_FALL_BLOCK && (int)t.x_ == (int)x_ && (int)t.y_ == (int)y_ && !t.DeleteFlag())
						{
							return false;
						}
					}
					return true;
				case KIND_MEDAL:
					return frame_ > MEDAL_LIFE;
				default:
					return get_ ? frame_ > 20 : frame_ > time_;
			}
		}

		public bool IsCloud()
		{
			return kind_ == KIND_CLOUD;
		}

		public bool IsEgg()
		{
			return kind_ == KIND_EGG;
		}

		public bool IsChallengeNow()
		{
			return challenge_;
		}

		/// <summary>
		/// 地面の深さ (z を与えればその高さへ移す、-1 ならそのまま)
		/// </summary>
		public void SetLimitDepth(int depth, int z)
		{
			limitDepth_ = depth;
			if (z >= 0)
			{
				z_ = z;
			}
		}

		public void Draw(Graphics g, int x, int y)
		{
			if (kind_ == KIND_MEDAL)
			{
				// Medals use a single fixed sprite. Other kinds alternate between two frames every
				// 4 updates.
				apdat_.resCom_.DrawSeb(g, x, y, 246);
				return;
			}
			apdat_.resEffect_.DrawSeb(g, x, y, kind_, frame_ / 4 % 2);
		}

		public int CulcDepth()
		{
			// This matches GetQuaY without the height term, so objects can be ordered by screen
			// row regardless of how high they are.
			return (int)(14 * (y_ - x_));
		}

		//============================================================
		// クォータービューの座標
		public int GetQuaX()
		{
			// For x_ = 2, y_ = 3, z_ = -4, GetQuaX gives 28 × 5 = 140 and GetQuaY gives 14 × 1 -
			// 20 = -6.
			return (int)(28 * (y_ + x_));
		}

		public int GetQuaY()
		{
			int qy = (int)(14 * (y_ - x_));
			qy += (int)(5 * z_);
			return qy;
		}

		//============================================================
		// セーブ (中のアイテムは保存しない)
		public void Serialize(OutputStream os)
		{
			StreamUtil.WriteInt(os, kind_);
			StreamUtil.WriteInt(os, type_);
			StreamUtil.WriteDouble(os, x_);
			StreamUtil.WriteDouble(os, y_);
			StreamUtil.WriteDouble(os, z_);
			StreamUtil.WriteDouble(os, vx_);
			StreamUtil.WriteDouble(os, vy_);
			StreamUtil.WriteDouble(os, vz_);
			StreamUtil.WriteInt(os, frame_);
			StreamUtil.WriteInt(os, time_);
			StreamUtil.WriteInt(os, limitDepth_);
			StreamUtil.WriteBoolean(os, get_);
			StreamUtil.WriteBoolean(os, challenge_);
		}

		/// <summary>
		/// Fields must be read in the same order Serialize writes them. item_ is not restored and
		/// keeps its current value.
		/// </summary>
		public void Deserialize(InputStream stream)
		{
			kind_ = StreamUtil.ReadInt(stream);
			type_ = StreamUtil.ReadInt(stream);
			x_ = StreamUtil.ReadDouble(stream);
			y_ = StreamUtil.ReadDouble(stream);
			z_ = StreamUtil.ReadDouble(stream);
			vx_ = StreamUtil.ReadDouble(stream);
			vy_ = StreamUtil.ReadDouble(stream);
			vz_ = StreamUtil.ReadDouble(stream);
			frame_ = StreamUtil.ReadInt(stream);
			time_ = StreamUtil.ReadInt(stream);
			limitDepth_ = StreamUtil.ReadInt(stream);
			get_ = StreamUtil.ReadBoolean(stream);
			challenge_ = StreamUtil.ReadBoolean(stream);
		}
	}
}
