/*
 * Holds one item's catalog data and, for items dropped on the map, its position, velocity and
 * frame counter. Item(int, string) and Load build catalog entries from tab-separated rows;
 * main.AppData.itemData_ holds them by kind, and SetItem, Copy and the static lookups read from
 * there. Each tick Update advances the frame counter, bounces the item inside the map and lets it
 * fall to limitDepth_, and the Draw methods resolve a sprite through the kind's seb id. Serialize
 * and Deserialize move the same fields in the same order, while level and exp live on the shared
 * catalog entry of each kind.
 */
using java.io;
using java.lang;
using bririlin.unity.ui;
using bririlin.unity.util;
namespace data
{
	
	public class Item:BaseData
	{
		/// <summary>
		/// Values for type_, which Load reads from the data row; Init sets TYPE_FOOD as the
		/// default.
		/// </summary>
		public const int TYPE_FOOD = 0;
		public const int TYPE_JWELRY = 1;
		public const int TYPE_STONE = 2;
		public const int TYPE_PLANT = 3;
		public const int TYPE_FISH = 4;
		public const int TYPE_BARGAIN = 5;
		/// <summary>
		/// Values for digEffectKind_, which Load reads and Copy passes on; nothing in this class
		/// branches on them.
		/// </summary>
		public const int DIG_EFFECT_SPEED = 0;
		public const int DIG_EFFECT_INTEREST = 1;
		public const int DIG_EFFECT_EXP_SPORT = 2;
		public const int DIG_EFFECT_EXP_ANIMAL = 3;
		public const int DIG_EFFECT_EXP_NATURE = 4;
		/// <summary>
		/// Kind ids index main.AppData.itemData_; EMERALD_1, SHADOW_S and FALLEN are the only ones
		/// this class treats specially.
		/// </summary>
		public const int ITEM_FLAGMENT_SAND = 0;
		public const int ITEM_FLAGMENT_SHADOW_S = 1;
		public const int ITEM_FLAGMENT_EMERALD_1 = 2;
		public const int ITEM_FLAGMENT_KINOKO = 3;
		public const int ITEM_BLOCK_WOOD = 4;
		public const int ITEM_FLAGMENT_EGG = 5;
		public const int ITEM_FALLEN = 41;
		public const int ITEM_EXP_1 = 42;
		public const int ITEM_EXP_2 = 43;
		public const int ITEM_EXP_3 = 44;
		
		public const int NOTHING = - 1;
		
		/// <summary>
		/// Map position: Move keeps x and y inside 0..60, and z grows each tick under gravity until
		/// it passes limitDepth_.
		/// </summary>
		public double x_;
		public double y_;
		public double z_;
		public double vx_;
		public double vy_;
		public double vz_;
		/// <summary>
		/// Counts Update calls; DeleteFlag, Getable and the sparkle animation all read it.
		/// </summary>
		public int frame_;
		public int rare_;
		public int kind_;
		/// <summary>
		/// Serialize writes this as one byte, so values outside a byte's range do not come back
		/// unchanged.
		/// </summary>
		public int limitDepth_;
		/// <summary>
		/// Set by Move when the item first passes limitDepth_; the Getable method checks frame_
		/// instead of this field.
		/// </summary>
		public bool getable_;
		
		public int par_scene_;
		public int par_charm_;
		public int par_atmos_;
		
		public int bright_;
		public int nature_;
		public int clean_;
		
		public int comfort_;
		public int fun_;
		public int sport_;
		public int quality_;
		public int lv_;
		public int exp_;
		
		public string name_;
		
		public int image_w;
		public int image_h;
		public string caption_;
		
		public int sellPrice_;
		
		public int type_;
		
		/// <summary>
		/// Each p_ value pairs with its _max_ value; the GetP_ accessors pass both, with 99, to
		/// apdat_.GetLvVal rather than returning the field.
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
		
		/// <summary>
		/// Sprite-set id; GetSebFromKind reads it from the catalog entry, not from the instance.
		/// </summary>
		private int sebId_;
		
		public int digEffectKind_;
		public int digEffectVal_;
		
		public int haveExp_;
		
		/// <summary>
		/// When true, Draw adds one marker per rarity point above the sprite.
		/// </summary>
		public bool drawRareFlag_;
		
		
		
		/// <summary>
		/// アイテムの生成
		/// x y z で指定した位置から、それぞれランダムな速度ベクトルを持ってアイテムが生成されます
		/// getがtrueに指定すると、拾った後の挙動になります
		/// </summary>
		public Item(int kind, double x, double y, double z, bool get)
		{
			// SetItem resets the instance and then takes its catalog values.
			SetItem(kind, x, y, z);
			// A fresh Item goes on the info list, built with the four-argument constructor so the
			// add does not repeat. Because x_ already holds SetItem's +0.3, that listed item sits
			// at x+0.6, y+0.6, z+0.4.
			if (get) {
				//所持数を増やし、所持リストに追加する
				//セーブデータリストに追加する
				form.GameForm.AddHaveItem(kind);
				form.GameForm.AddItemInfoList(new Item(kind, x_, y_, z_));
			}
		}
		
		/// <summary>
		/// アイテムの生成、パラメータはマップと同じ
		/// </summary>
		public Item(int kind, double x, double y, double z)
		{
			SetItem(kind, x, y, z);
		}
		
		/// <summary>
		/// Initialize
		/// 【追加】
		/// アイテムデータ読み取り用のコンストラクタ
		/// </summary>
		public Item(int no, string src)
		{
			// apdat_ is shared by all BaseData objects and must be set before any draw or Move
			// call.
			if (BaseData.apdat_ == null) {
				BaseData.apdat_ = main.AppData.GetInstance();
			}
			// Init runs first so fields the data row lacks still get defaults; kind_ is set to the
			// row number so catalog lookups by kind find this entry.
			Init();
			id_ = no;
			kind_ = no;
			Load(src);
		}
		
		
		public static int ITEM_ALL;
		
		/// <summary>
		/// セットアイテム
		/// </summary>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public void SetItem(int kind, double x, double y, double z)
		{
			// Init clears every field, and the offsets then place the item relative to the given
			// map cell.
			Init();
			x_ = x + 0.3;
			y_ = y + 0.3;
			z_ = z + 0.2;
			// NextInt(20) drives the sideways speed: a draw of 0 gives -10/150 ≈ -0.067, a draw of
			// 19 gives 9/150 = 0.06, and 10 gives no drift.
			vx_ = (main.AppData.random.NextInt(20) - 10.0F) / 150;
			vy_ = (main.AppData.random.NextInt(20) - 10.0F) / 150;
			// Positive vz_ moves z toward limitDepth_.
			vz_ = 1.05;
			kind_ = kind;
			
			p_nature_ = 2;
			p_water_ = 2;
			p_stone_ = 2;
			p_metal_ = 2;
			p_fire_ = 2;
			
			if (kind_ == ITEM_FLAGMENT_EMERALD_1)
			{
				p_nature_ = 50;
				p_water_ = 50;
				p_stone_ = 50;
				p_metal_ = 50;
				p_fire_ = 50;
			}
			
			p_nature_max_ = 2;
			p_water_max_ = 2;
			p_stone_max_ = 2;
			p_metal_max_ = 2;
			p_fire_max_ = 2;
			
			
			//数値はデータから持たせる！
			main.AppData.itemData_[kind_].Copy(this);
			
			
			// Needs kind_ set, since the size comes from the image of this kind's first sprite
			// frame.
			SetImageSize();
		}
		
		
		/// <summary>
		/// Init this instance.
		/// </summary>
		public void Init()
		{
			// Catalog entries keep this far-off position and zero velocity; SetItem and
			// Deserialize overwrite them.
			x_ = int.MaxValue;
			y_ = int.MaxValue;
			z_ = int.MaxValue;
			vx_ = 0;
			vy_ = 0;
			vz_ = 0;
			frame_ = 0;
			kind_ = 0;
			limitDepth_ = 0;
			name_ = "テスト";
			getable_ = false;
			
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
			sebId_ = 0;
			
			sellPrice_ = 0;
			
			digEffectKind_ = 0;
			digEffectVal_ = 0;
			
			quality_ = 0;
			// For catalog entries these are the level and exp that GetLv, AddExp and CheckLvUp use
			// for every item of the kind.
			lv_ = 1;
			exp_ = 0;
			
			drawRareFlag_ = false;
			
			type_ = TYPE_FOOD;
			
			caption_ = string.Empty;
			
			
		}
		
		
		
		
		/// <summary>
		/// Load the specified src.
		/// 【追加】
		/// </summary>
		public void Load(string src)
		{
			// A row has 20 tab-separated columns in this order: id, name, seb, sell price,
			// haveExp, type, five p_ values, five p_ max values, rare, dig effect kind, dig effect
			// value and caption. A shorter row throws when the index passes the array end.
			int pointer = 0;
			string[] tokens = StringUtil.Split(src, "\t");
			
			id_ = JInteger.ParseInt(tokens[pointer++]);
			
			name_ = tokens[pointer++];
			
			sebId_ = JInteger.ParseInt(tokens[pointer++]);
			
			sellPrice_ = JInteger.ParseInt(tokens[pointer++]);
			haveExp_ = JInteger.ParseInt(tokens[pointer++]);
			
			type_ = JInteger.ParseInt(tokens[pointer++]);
			
			p_nature_ = JInteger.ParseInt(tokens[pointer++]);
			p_water_ = JInteger.ParseInt(tokens[pointer++]);
			p_stone_ = JInteger.ParseInt(tokens[pointer++]);
			p_metal_ = JInteger.ParseInt(tokens[pointer++]);
			p_fire_ = JInteger.ParseInt(tokens[pointer++]);
			
			p_nature_max_ = JInteger.ParseInt(tokens[pointer++]);
			p_water_max_ = JInteger.ParseInt(tokens[pointer++]);
			p_stone_max_ = JInteger.ParseInt(tokens[pointer++]);
			p_metal_max_ = JInteger.ParseInt(tokens[pointer++]);
			p_fire_max_ = JInteger.ParseInt(tokens[pointer++]);
			
			rare_ = JInteger.ParseInt(tokens[pointer++]);
			
			digEffectKind_ = JInteger.ParseInt(tokens[pointer++]);
			digEffectVal_ = JInteger.ParseInt(tokens[pointer++]);
			
			caption_ = tokens[pointer++];
			
		}
		
		
		
		/// <summary>
		/// Copy this instance.
		/// </summary>
		public void Copy(Item dis)
		{
			// Copies catalog values onto dis. Position, velocity, frame, kind_, type_, lv_, exp_,
			// getable_, drawRareFlag_ and image size are left as they were, so an instance's type_
			// keeps the Init default, while GetType reads the catalog.
			dis.par_scene_ = par_scene_;
			dis.par_charm_ = par_charm_;
			dis.par_atmos_ = par_atmos_;
			
			dis.bright_ = bright_;
			dis.nature_ = nature_;
			dis.clean_ = clean_;
			
			dis.comfort_ = comfort_;
			dis.fun_ = fun_;
			dis.sport_ = sport_;
			
			dis.name_ = name_;
			
			dis.p_nature_ = p_nature_;
			dis.p_water_ = p_water_;
			dis.p_stone_ = p_stone_;
			dis.p_metal_ = p_metal_;
			dis.p_fire_ = p_fire_;
			
			dis.p_nature_max_ = p_nature_max_;
			dis.p_water_max_ = p_water_max_;
			dis.p_stone_max_ = p_stone_max_;
			dis.p_metal_max_ = p_metal_max_;
			dis.p_fire_max_ = p_fire_max_;
			
			dis.rare_ = rare_;
			dis.sebId_ = sebId_;
			
			dis.sellPrice_ = sellPrice_;
			
			dis.digEffectKind_ = digEffectKind_;
			dis.digEffectVal_ = digEffectVal_;
			
			dis.quality_ = quality_;
			dis.haveExp_ = haveExp_;
			
			dis.caption_ = caption_;
			
		}
		
		
		/// <summary>
		/// Update this instance.
		/// </summary>
		public void Update()
		{
			// The modulo keeps the counter from overflowing: at int.MaxValue - 1 the increment
			// gives int.MaxValue, and the modulo turns that into 0.
			frame_++;
			// < Integer.MAX_VALUE 
			frame_ %= int.MaxValue;
			// The move runs before the quality update.
			Move();
			
			CulcQuality();
		}
		
		
		/// <summary>
		/// Deletes the flag.
		/// </summary>
		/// <returns>
		/// The flag.
		/// </returns>
		public bool DeleteFlag()
		{
			// Returns true once the item has lived more than 100 updates.
			bool ret = false;
			if (frame_ > 100) {
				// 消えるアイテムはスッとフレームの経過で消える
				ret = true;
			}
			
			return ret;
		}
		
		
		
		/// <summary>
		/// Move this instance.
		/// </summary>
		public void Move()
		{
			
			// Checks test the next position, and a reflection keeps 80% of the speed: vx 0.05 at x
			// 59.98 becomes -0.04.
			if (x_ + vx_ < 0) {
				ReflectVx();
			}
			if (x_ + vx_ > 60) {
				ReflectVx();
			}
			if (y_ + vy_ < 0) {
				ReflectVy();
			}
			if (y_ + vy_ > 60) {
				ReflectVy();
			}
			// Passing the floor flips vz and halves it, so the first bounce turns 1.05 into
			// -0.525.
			if (z_ + vz_ > limitDepth_) {
				//遠くあたりまで落ちた時の挙動
				vz_ *= - 0.5;
				getable_ = true;
			}
			// FALLEN items lose any upward speed, so they rest at the floor instead of bouncing.
			if (kind_ == ITEM_FALLEN) {
				if (vz_ < 0) {
					vz_ = 0;
				}
			}
			
			
			x_ += vx_;
			y_ += vy_;
			z_ += vz_;
			
			// With 0.96 friction per tick, a speed of 0.06 drops to 0.001 in about 100 ticks and
			// is then set to zero.
			vx_ *= 0.96; //摩擦係数
			vy_ *= 0.96;
			if (apdat_.Abs(vx_) <= 0.001) {
				vx_ = 0;
			}
			if (apdat_.Abs(vy_) <= 0.001) {
				vy_ = 0;
			}
			// Gravity is added after the move, so it changes the next tick's step.
			vz_ += 0.036; //重力
		}
		
		
		
		/// <summary>
		/// Keeps 80% of the horizontal speed and reverses its sign.
		/// </summary>
		public void ReflectVx()
		{
			vx_ *= -0.8;
		}
		
		public void ReflectVy()
		{
			vy_ *= -0.8;
		}
		
		
		public void SetLimitDepth(int d)
		{
			limitDepth_ = d;
		}
		
		
		/// <summary>
		/// Uses only the frame count: pickup opens after 40 updates, whether or not the item has
		/// landed.
		/// </summary>
		public bool Getable()
		{
			if (frame_ > 40) {
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Draw the specified g p_p_ x y.
		/// </summary>
		public void Draw(Graphics g, int x, int y)
		{
			// Entry 1 of the seb's first sprite picks the frame, and entries 4 and 5 of that
			// frame's sprite serve as width and height to center the image on (x, y).
			int seb = GetSebFromKind(kind_);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			int sprH = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[5];
			int sprW = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[4];
			int sx = x - sprW / 2;
			int sy = y - sprH / 2;
			apdat_.resItem_.DrawSeb(g, sx, sy, seb, 0);
			
			DrawKirakira(g, x, y);
			
			// Markers are 5 px apart, starting 3 px left of and 7 px above the sprite corner; rare
			// 3 puts them at sx-3, sx+2 and sx+7.
			if (drawRareFlag_) {
				int rare = GetRareFromKind(kind_);
				int add = 5;
				for (int i = 0; i < rare; ++i) {
					int xx = sx - 3 + i * add;
					int yy = sy - 7;
					apdat_.resCom_.DrawSeb(g, xx, yy, 97);
				}
			}
		}
		
		/// <summary>
		/// Draws the direct.
		/// UIやショップなどのSTGとは違う場所でアイテムを描画したい場合はDrawの変わりにコレを使います
		/// </summary>
		/// <param name='g'>
		/// G.
		/// </param>
		/// <param name='x'>
		/// X.
		/// </param>
		/// <param name='y'>
		/// Y.
		/// </param>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static void DrawDirect(Graphics g, int x, int y, int kind)
		{
			// Draws the frame image without the seb call, sparkle or rarity markers.
			int seb = GetSebFromKind(kind);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			int sprH = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[5];
			int sprW = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[4];
			g.DrawImage(apdat_.resItem_.img[sebFrm], x - sprW / 2, y - sprH / 2);
		}
		
		public static void DrawDirectClipping(Graphics g, int x, int y, int kind, int clip_w, int clip_h)
		{
			int seb = GetSebFromKind(kind);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			int sprH = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[5];
			int sprW = apdat_.resItem_.seb[sebFrm].GetSprite(0, 0)[4];
			
			int sx = x - sprW / 2;
			int sy = y - sprH / 2;
			
			// The clip starts at the sprite's top-left corner and is cleared afterwards so later
			// draws are not clipped.
			g.SetImageClip(sx, sy, clip_w, clip_h);
			g.DrawImage(apdat_.resItem_.img[sebFrm], x - sprW / 2, y - sprH / 2);
			g.ClearImageClip();
		}
		
		public static void DrawDirectScaledTransImage(Graphics g, int x, int y, int kind, float scale, int trans)
		{
			// trans is clamped to 0..255 before it goes to the render mode, and SetRenderMode()
			// restores the default after drawing.
			if(trans < 0) { trans = 0; }
			if(trans > 255) { trans = 255; }
			g.SetRenderMode(1, 255-trans, trans);
			
			int seb = GetSebFromKind(kind);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			// The scaled image's top-left corner sits at (x, y).
			int w = apdat_.resItem_.img[sebFrm].GetWidth();
			int h = apdat_.resItem_.img[sebFrm].GetHeight();
			
			g.DrawScaledImage(apdat_.resItem_.img[sebFrm],
			                  x, y,
			                  w * scale, h * scale,
			                  0, 0,
			                  w, h);
			g.SetRenderMode();
		}
		
		public static void DrawDirectScaledTransImageCenter(Graphics g, int x, int y, int kind, float scale, int trans)
		{
			if(trans < 0) { trans = 0; }
			if(trans > 255) { trans = 255; }
			g.SetRenderMode(1, 255-trans, trans);
			
			int seb = GetSebFromKind(kind);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			int w = apdat_.resItem_.img[sebFrm].GetWidth();
			int h = apdat_.resItem_.img[sebFrm].GetHeight();
			
			// Offsets by half the scaled size: w 32 at scale 1.5 draws 48 wide with xx = -24.
			int xx = - (int)(w * scale / 2);
			int yy = - (int)(h * scale / 2);
			
			g.DrawScaledImage(apdat_.resItem_.img[sebFrm],
			                  x + xx, y + yy,
			                  w * scale, h * scale,
			                  0, 0,
			                  w, h);
			g.SetRenderMode();
		}
		
		public void DrawScaledTransImage(Graphics g, int x, int y, float scale, int trans)
		{
			if(trans < 0) { trans = 0; }
			if(trans > 255) { trans = 255; }
			g.SetRenderMode(1, 255-trans, trans);
			
			int seb = GetSebFromKind(kind_);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			int w = apdat_.resItem_.img[sebFrm].GetWidth();
			int h = apdat_.resItem_.img[sebFrm].GetHeight();
			
			// Grows around the unscaled image's center: w 32 at scale 2 starts at x-16 and is 64
			// wide.
			g.DrawScaledImage(apdat_.resItem_.img[sebFrm],
			                  x - w * (scale - 1) / 2, y - h * (scale - 1) / 2,
			                  w * scale, h * scale,
			                  0, 0,
			                  w, h);
			g.SetRenderMode();
		}
		
		/// <summary>
		/// Culcs the depth.
		/// </summary>
		/// <returns>
		/// The depth.
		/// </returns>
		public int CulcDepth()
		{
			// Same value as GetQuaY without the z term, so it depends only on map x and y.
			int dep = (int) (14 * (y_ - x_));
			return dep;
		}
		
		//============================================================
		// クォータービューの座標指定いろいろ
		public int GetQuaX()
		{
			// Quarter-view projection: x=1, y=2, z=0 gives screen x 28*3 = 84 and y 14*1 = 14, and
			// each unit of z moves the item 5 px down.
			int qx = (int) (28 * (y_ + x_));
			return qx;
		}
		
		public int GetQuaY()
		{
			int qy = (int) (14 * (y_ - x_));
			qy += (int) (5 * z_);
			return qy;
		}
		
		/// <summary>
		/// These overloads ignore their arguments and use the instance position.
		/// </summary>
		public int GetQuaX(int x, int y)
		{
			int qx = (int) (28 * (y_ + x_));
			return qx;
		}
		
		public int GetQuaY(int x, int y, int z)
		{
			int qy = (int) (14 * (y_ - x_));
			qy += (int) (5 * z_);
			return qy;
		}
		
		//============================================================
		
		
		/// <summary>
		/// Gets the seb from kind.
		/// </summary>
		/// <returns>
		/// The seb from kind.
		/// </returns>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static int GetSebFromKind(int kind)
		{
			// Reads the catalog entry for the kind, so the kind must be a valid index into
			// itemData_.
			return main.AppData.itemData_[kind].sebId_;
		}
		
		/// <summary>
		/// Gets the type from kind.
		/// 【追加】
		/// </summary>
		/// <returns>
		/// The type from kind.
		/// </returns>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static int GetTypeFromKind(int kind)
		{
			return main.AppData.itemData_[kind].type_;
		}
		
		/// <summary>
		/// Shares its name with object.GetType; a call on an Item-typed reference returns this int,
		/// and a call through an object reference returns the runtime Type.
		/// </summary>
		public int GetType()
		{
			return GetTypeFromKind(kind_);
		}
		
		
		/// <summary>
		/// GetKirakiraSeb from rare
		/// </summary>
		/// <returns>
		/// The rare.
		/// </returns>
		public int GetKirakiraSebFromRare()
		{
			// Rarity 20 or more picks sparkle seb 0; lower rarity returns -1, meaning no sparkle.
			int ret = 0;
			if (rare_ >= 20) {
				ret = 0;
			} else {
				ret = - 1;
			}
			return ret;
		}
		
		public void DrawKirakira(Graphics g, int x, int y)
		{
			int seb = GetKirakiraSebFromRare();
			if (seb == - 1) {
				return;
			}
			
			// The sparkle frame steps every two updates and loops: frame_ 7 with 4 frames shows
			// frame 3.
			apdat_.resEffect_.DrawSeb(g, x - 2, y - 2, seb, frame_ / 2 % apdat_.resEffect_.seb[seb].GetMaxFrame());
		}
		
		/// <summary>
		/// Gets the rare from kind.
		/// </summary>
		/// <returns>
		/// The rare from kind.
		/// </returns>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static int GetRareFromKind(int kind)
		{
			return main.AppData.itemData_[kind].rare_;
		}
		
		/// <summary>
		/// Checkswaht the ignor item.
		/// </summary>
		/// <returns>
		/// The swaht ignor item.
		/// </returns>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static bool CheckIgnoreItem(int kind)
		{
			// SHADOW_S is the only kind that returns true.
			bool ret = false;
			switch (kind) {
			case ITEM_FLAGMENT_SHADOW_S:
				ret = true;
				break;
			}
			return ret;
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>
		/// The name.
		/// </returns>
		public string GetName()
		{
			return name_;
		}
		
		/// <summary>
		/// Gets the name.
		/// </summary>
		/// <returns>
		/// The name.
		/// </returns>
		/// <param name='kind'>
		/// Kind.
		/// </param>
		public static string GetName(int kind)
		{
			return main.AppData.itemData_[kind].name_;
		}
		
		/// <summary>
		/// Gets the caption.
		/// </summary>
		/// <returns>
		/// The caption.
		/// </returns>
		public string GetCaption()
		{
			// Reads the caption from the catalog entry, not the instance's caption_.
			return GetCaption(kind_);
		}
		
		public static string GetCaption(int id)
		{
			return main.AppData.itemData_[id].caption_;
		}
		
		
		
		public void Serialize(OutputStream os)
		{
			// Deserialize must read these fields in exactly this order and width.
			StreamUtil.WriteDouble(os, x_);
			StreamUtil.WriteDouble(os, y_);
			StreamUtil.WriteDouble(os, z_);
			StreamUtil.WriteDouble(os, vx_);
			StreamUtil.WriteDouble(os, vy_);
			StreamUtil.WriteDouble(os, vz_);
			// frame_ passes through short before it is written as an int, so 40000 is saved as
			// -25536.
			StreamUtil.WriteInt(os, (int)(short)frame_);
			
			StreamUtil.WriteByte(os, (byte)rare_);
			
			StreamUtil.WriteShort(os, (short)kind_);
			
			
			StreamUtil.WriteByte(os, (byte)limitDepth_);
			
			StreamUtil.WriteBoolean(os, getable_);
			StreamUtil.WriteShort(os, (short)par_scene_);
			StreamUtil.WriteShort(os, (short)par_charm_);
			
			StreamUtil.WriteShort(os, (short)par_atmos_);
			StreamUtil.WriteShort(os, (short)bright_);
			StreamUtil.WriteShort(os, (short)nature_);
			StreamUtil.WriteShort(os, (short)clean_);
			
			StreamUtil.WriteShort(os, (short)comfort_);
			StreamUtil.WriteShort(os, (short)fun_);
			StreamUtil.WriteShort(os, (short)sport_);
			
			StreamUtil.WriteShort(os, (short)quality_);
			StreamUtil.WriteShort(os, (short)lv_);
			StreamUtil.WriteInt(os, exp_);
			
		}
		
		/// <summary>
		/// Restores only what Serialize wrote; catalog values such as name, price and p_ values are
		/// not read here.
		/// </summary>
		public void Deserialize(InputStream stream)
		{
			x_ = StreamUtil.ReadDouble(stream);
			y_ = StreamUtil.ReadDouble(stream);
			z_ = StreamUtil.ReadDouble(stream);
			vx_ = StreamUtil.ReadDouble(stream);
			vy_ = StreamUtil.ReadDouble(stream);
			vz_ = StreamUtil.ReadDouble(stream);
			frame_ = StreamUtil.ReadInt(stream);
			
			rare_ = (int)StreamUtil.ReadByte(stream);
			
			kind_ = StreamUtil.ReadShort(stream);
			
			limitDepth_ = (int)StreamUtil.ReadByte(stream);
			
			getable_ = StreamUtil.ReadBoolean(stream);
			par_scene_ = StreamUtil.ReadShort(stream);
			par_charm_ = StreamUtil.ReadShort(stream);
			
			par_atmos_ = StreamUtil.ReadShort(stream);
			bright_ = StreamUtil.ReadShort(stream);
			nature_ = StreamUtil.ReadShort(stream);
			clean_ = StreamUtil.ReadShort(stream);
			
			comfort_ = StreamUtil.ReadShort(stream);
			fun_ = StreamUtil.ReadShort(stream);
			sport_ = StreamUtil.ReadShort(stream);
			
			quality_ = StreamUtil.ReadShort(stream);
			lv_ = StreamUtil.ReadShort(stream);
			exp_ = StreamUtil.ReadInt(stream);
			
			// Image size is not saved, so it is recomputed from the restored kind.
			SetImageSize();
		}
		
		public void SetImageSize()
		{
			int seb = GetSebFromKind(kind_);
			int sebFrm = apdat_.resItem_.seb[seb].GetSprite(0, 0)[1];
			image_h = apdat_.resItem_.img[sebFrm].GetHeight();
			image_w = apdat_.resItem_.img[sebFrm].GetWidth();
		}
		
		public int GetP_nature_(){ return apdat_.GetLvVal(99, p_nature_, p_nature_max_); }
		public int GetP_water_(){ return apdat_.GetLvVal(99, p_water_, p_water_max_); }
		public int GetP_stone_(){ return apdat_.GetLvVal(99, p_stone_, p_stone_max_); }
		public int GetP_metal_(){ return apdat_.GetLvVal(99, p_metal_, p_metal_max_); }
		public int GetP_fire_(){ return apdat_.GetLvVal(99, p_fire_, p_fire_max_); }
		/// <summary>
		/// Sell price uses twice the base as its max value.
		/// </summary>
		public int GetSellPrice_(){ return apdat_.GetLvVal(99, sellPrice_, sellPrice_ * 2); }
		
		/// <summary>
		/// Order is nature, water, stone, metal, fire.
		/// </summary>
		public int[] GetGouseiParam()
		{
			int[] param = new int[]{
				GetP_nature_(),
				GetP_water_(),
				GetP_stone_(),
				GetP_metal_(),
				GetP_fire_()
			};
			return param;
		}
		
		/// <summary>
		/// Level comes from the catalog entry, so every item of a kind shares it.
		/// </summary>
		public int GetLv()
		{
			return main.AppData.itemData_[kind_].lv_;
		}
		
		public void AddExp(int add)
		{
			// Exp goes to the shared catalog entry, not this instance.
			main.AppData.itemData_[kind_].exp_ += add;
			CheckLvUp();
		}
		
		public void CheckLvUp()
		{
			// At most one level per call: exp 95 becomes level +1 with exp 55, and the next
			// AddExp, even of 0, levels again.
			if(main.AppData.itemData_[kind_].exp_ >= 40)
			{
				main.AppData.itemData_[kind_].lv_++;
				main.AppData.itemData_[kind_].exp_ -= 40;
			}
			
		}
		
		public void CulcQuality()
		{
			// Quality is set to a fixed 100 on each update.
			quality_ = 100;
		}
		
		
	}
}
