/*
 * Holds either one facility kind or one facility placed on the map. Load builds the per-kind
 * templates in main.AppData.chipData_ from tab-separated rows. A placed chip starts from Init and
 * takes its kind data through Copy. It then keeps its own position, facing, level, income and
 * usage counters; Serialize writes these, and Deserialize reads them back after copying the kind
 * data again. The other members convert map cells to screen dots, draw the kind's seb frame for
 * the facing, work out stars from experience, and read or change GameForm's shared state for
 * usage, spots and landmark materials.
 */
using System;
using java.lang;
using java.util;
using java.io;
using bririlin.unity.ui;
using bririlin.unity.util;

namespace data
{
	// 施設（チップ）
	// main.AppData.chipData_[kind] が chip.txt の一行ごとのデータ、
	// form.GameForm.allChips_ がマップに置かれた施設
	public class Chip : BaseData
	{
		public static int KIND_CHIP_ALL = 0;
		
		// 施設が周りに与える効果の種類（エフェクト表示用）
		public const int PARAM_SCENE = 0;
		public const int PARAM_CHARM = 1;
		public const int PARAM_ATMOS = 2;
		
		//---------------------------------------
		// chip.txt のデータ
		//---------------------------------------
		public string name_;
		public int type_;				// 0〜3 建設タブ ( 2 : 環境・植物 )
		public int rare_;				// -1 : 入手できない最初からある施設
		public int openGroup_;
		public int sebId_;
		public int imgId_;
		public bool seasonSeb_;			// 季節で絵(seb)が変わる
		public int sizeW_;
		public int sizeH_;
		public bool cantReflect_;
		public bool baseFlag_;			// 拠点（ランドマーク）
		public bool haveInfinity_;
		public bool eatFlag_;
		public bool playMachine_;
		public bool light_;
		public bool crashRare_;
		public int burstItem_;			// 撤去時に出るアイテム
		public int digCost_;
		public int maintCost_;
		public int entranceFee_;
		public int fee_;
		public int quality_;
		public int pop_;
		public int paramScene_;
		public int paramCharm_;
		public int paramAtmos_;
		public int paramBright_;
		public int paramClean_;
		public int paramSport_;
		public int paramSportMax_;
		public int paramNature_;
		public int paramNatureMax_;
		public int paramFun_;
		public int paramFunMax_;
		public int paramComfort_;
		public int paramComfortMax_;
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
		public int haveExp_;
		public int needExp_;			// 1レベル分の必要経験値
		public int acquireExp_;
		public int useInterest_;
		public int maxUseAmount_;
		public bool waitAllCharaCome_;	// 全員そろってから使う
		public int useSeb_;				// 使用中の人の絵( resBody_ )  -1 : 使えない置物
		public int useState_;
		public int useDir_;
		public int[][] usePos_;			// 使用順ごとの立ち位置 { x, y, dir } ( x,y は 1/10 マス)
		public int startX_;
		public int startY_;
		public int useEndX_;
		public int useEndY_;
		public int fukidashiTiming_;
		public int[] fukidashiPos_ = new int[2];
		public int moneyTiming_;
		public int[] moneyPos_ = new int[2];
		public string[] useTalk_;
		public int[] targetAge_ = new int[4];
		public int[] progressSta_ = new int[4];
		public int[][] gatherItemList_ = JTool.MakeArray<int[][]>(5, 3);	// { 発見Lv, 発見率, アイテム }
		public int aroundEffMass_;
		public int aroundEffKind_;
		public int aroundEffVal_;
		public int woodEffKind_;
		public int woodEffVal_;
		public int blockComp_;			// 相性のいいブロック
		public bool blockCompShow_;
		public int upHuddenSight_;
		public int waterAmount_;
		public int lock_kind_1_;
		public int lock_val_1_;
		public int lock_val_1b_;
		public int lock_kind_2_;
		public int lock_val_2_;
		public int lock_val_2b_;
		public int lock_kind_3_;
		public int lock_val_3_;
		public int lock_val_3b_;
		public int lock_kind_4_;
		public int lock_val_4_;
		public int lock_val_4b_;
		
		//---------------------------------------
		// 種類ごと（強化・経験値）とマップ上の状態
		//---------------------------------------
		public int kind_;
		public int lv_;
		public int exp_;
		/// <summary>
		/// The experience still missing to reach the next star. Load, Deserialize and AddExp
		/// recompute it.
		/// </summary>
		public int nextLvExp_;
		public int sellMoneyMag_;
		public int rareBoost_;
		
		/// <summary>
		/// Map cell coordinates. z_ moves the drawn y by 5 dots per unit (see GetQuaY).
		/// </summary>
		public double x_;
		public double y_;
		public double z_;
		public int dir_;
		public int w_;
		public int h_;
		public int frame_;
		/// <summary>
		/// A number for each placed chip, taken from GameForm.totalChipProductId_; templates keep
		/// -1 from Init. Humans name the chip they are about to use by this id (UseStartOk).
		/// </summary>
		public int productId_;
		public int image_w;
		public int image_h;
		public bool constFinish_;
		public bool setFirst_;
		public bool challenge_;
		public int opt_;
		public bool animNow_;
		public int benefit_;
		public int mCostTotal_;
		public int useCount_;
		public int useHumanAmount_;
		public int seekHumanAmount_;
		public int useChipOKAmount_;
		public bool reachedPeak_;
		public bool usingNow_;
		public bool useOk_;
		public bool emitOptItem_;
		public int blockBoost_;
		public int pGrass_;
		public int pWater_;
		public int pStone_;
		public int pMetal_;
		/// <summary>
		/// Init sizes this to Block.KIND_ALL; Deserialize replaces it with the length that was
		/// saved.
		/// </summary>
		public int[] needBuildBlockReserv_;
		/// <summary>
		/// Indices into GameForm.spotAll_ that CheckSpot found complete for this chip.
		/// </summary>
		public Vector<int> haveSpot_ = new Vector<int>();
		
		
		/// <summary>
		/// A chip with Init defaults only. Deserialize can fill it, because Deserialize copies the
		/// kind data itself.
		/// </summary>
		public Chip()
		{
			Init();
		}
		
		// マップに置く施設
		public Chip(int kind, double x, double y)
		{
			// Init has to run before Copy so that the kind values from Copy replace the defaults,
			// not the other way round.
			Init();
			kind_ = kind;
			main.AppData.chipData_[kind].Copy(this);
			x_ = x;
			y_ = y;
			// GetPosDepth gives int.MaxValue when it has no depth for the cell; z_ then stays at
			// Init's 0.
			int depth = form.GameForm.GetPosDepth((int)x, (int)y);
			if (depth != int.MaxValue)
			{
				z_ = depth;
			}
			productId_ = form.GameForm.totalChipProductId_;
			// The counter goes back to 0 at int.MaxValue, so ids stay non-negative. For example,
			// MaxValue - 1 is followed by (MaxValue) % MaxValue = 0.
			form.GameForm.totalChipProductId_ = (form.GameForm.totalChipProductId_ + 1) % int.MaxValue;
			// dir_ still has Init's value 3 here, so SetSize keeps sizeW_ x sizeH_ unrotated.
			SetSize();
			// The second entry of the first sprite of frame 0 is used as the image index, and that
			// image's size is stored as the picture size.
			int imgNo = apdat_.resChip_.seb[sebId_].GetSprite(0, 0)[1];
			image_w = apdat_.resChip_.img[imgNo].GetWidth();
			image_h = apdat_.resChip_.img[imgNo].GetHeight();
		}
		
		// chip.txt の一行（タブ区切り）。列は左から:
		//  0 ID                1 名前              2 種類(タブ 0〜3, 2=環境)  3 レア度(-1:撤去できない最初の施設)
		//  4 開放グループ       5 seb(resChip)      6 画像番号               7 季節で絵が変わる(空以外)
		//  8 幅                9 奥行き            10 向き変更不可(空以外)   11 拠点(空以外)
		// 12 無限に持てる(空以外) 13 飲食(空以外)   14 遊具(空以外)          15 照明(空以外)
		// 16 撤去時レア(空以外) 17 撤去時アイテム(-1なし) 18 撤去ポイント(-1:撤去不可) 19 維持費
		// 20 入場料加算        21 利用料金          22 品質                  23 人気
		// 24 景観  25 魅力  26 雰囲気  27 明るさ  28 清潔
		// 29 運動  30 運動(Lv最大)  31 自然  32 自然(Lv最大)  33 娯楽  34 娯楽(Lv最大)  35 快適  36 快適(Lv最大)
		// 37〜41 合成値 自然,水,石,金属,火     42〜46 同 Lv最大
		// 47 合成時経験値      48 1Lvの必要経験値   49 利用者の経験値        50 利用で減る興味
		// 51 同時利用人数      52 全員そろって利用(空以外) 53 利用中の人のseb(resBody, -1:使えない置物)
		// 54 利用中の状態      55 利用中の向き
		// 56 利用位置 "x,y,向き<br>x,y,向き..."（利用順ごと、x,y は施設の原点から 1/10 マス）
		// 57 入口 "x,y"（原点からのマス）        58 利用後の移動 "x,y"（マス）
		// 59 吹き出しのタイミング  60 吹き出し位置 "x,y"（空:標準）
		// 61 料金徴収のタイミング  62 お金の表示位置 "x,y"（空:標準）
		// 63 利用中のセリフ "a<br>b..."（なし:null）
		// 64 年代別の来やすさ% "子供,若者,中年,お年寄り"   65 成長ステータス "運動,知力,感性,魅力"
		// 66 採取アイテム "発見Lv,発見率,アイテム<br>..."（最大5）
		// 67 周囲効果マス  68 周囲効果の種類  69 周囲効果の値  70 環境効果の種類  71 環境効果の値
		// 72 相性ブロック(-1なし)  73 相性を表示(空以外)  74 見晴らし  75 水量
		// 76〜87 解放条件 種類,値,値2 ×4（種類 -1:なし）
		public Chip(int no, string src)
		{
			if (apdat_ == null)
			{
				apdat_ = main.AppData.GetInstance();
			}
			Init();
			// Both ids start as the row number. Load then overwrites id_ with column 0, but leaves
			// kind_ as the row number.
			id_ = no;
			kind_ = no;
			Load(src);
		}
		
		/// <summary>
		/// Reads the columns strictly in the order listed above, and cnt moves on once per column,
		/// so adding or removing a column shifts every later read. A flag column is true for any
		/// cell that is not empty.
		/// </summary>
		public void  Load(string src)
		{
			int cnt = 0;
			string[] a = StringUtil.Split(src, "\t");
			id_ = JInteger.ParseInt(a[cnt++]);
			name_ = a[cnt++];
			type_ = JInteger.ParseInt(a[cnt++]);
			rare_ = JInteger.ParseInt(a[cnt++]);
			openGroup_ = JInteger.ParseInt(a[cnt++]);
			sebId_ = JInteger.ParseInt(a[cnt++]);
			imgId_ = JInteger.ParseInt(a[cnt++]);
			seasonSeb_ = a[cnt++] != string.Empty;
			sizeW_ = JInteger.ParseInt(a[cnt++]);
			sizeH_ = JInteger.ParseInt(a[cnt++]);
			cantReflect_ = a[cnt++] != string.Empty;
			baseFlag_ = a[cnt++] != string.Empty;
			haveInfinity_ = a[cnt++] != string.Empty;
			eatFlag_ = a[cnt++] != string.Empty;
			playMachine_ = a[cnt++] != string.Empty;
			light_ = a[cnt++] != string.Empty;
			crashRare_ = a[cnt++] != string.Empty;
			burstItem_ = JInteger.ParseInt(a[cnt++]);
			digCost_ = JInteger.ParseInt(a[cnt++]);
			maintCost_ = JInteger.ParseInt(a[cnt++]);
			entranceFee_ = JInteger.ParseInt(a[cnt++]);
			fee_ = JInteger.ParseInt(a[cnt++]);
			quality_ = JInteger.ParseInt(a[cnt++]);
			pop_ = JInteger.ParseInt(a[cnt++]);
			paramScene_ = JInteger.ParseInt(a[cnt++]);
			paramCharm_ = JInteger.ParseInt(a[cnt++]);
			paramAtmos_ = JInteger.ParseInt(a[cnt++]);
			paramBright_ = JInteger.ParseInt(a[cnt++]);
			paramClean_ = JInteger.ParseInt(a[cnt++]);
			paramSport_ = JInteger.ParseInt(a[cnt++]);
			paramSportMax_ = JInteger.ParseInt(a[cnt++]);
			paramNature_ = JInteger.ParseInt(a[cnt++]);
			paramNatureMax_ = JInteger.ParseInt(a[cnt++]);
			paramFun_ = JInteger.ParseInt(a[cnt++]);
			paramFunMax_ = JInteger.ParseInt(a[cnt++]);
			paramComfort_ = JInteger.ParseInt(a[cnt++]);
			paramComfortMax_ = JInteger.ParseInt(a[cnt++]);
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
			haveExp_ = JInteger.ParseInt(a[cnt++]);
			needExp_ = JInteger.ParseInt(a[cnt++]);
			acquireExp_ = JInteger.ParseInt(a[cnt++]);
			useInterest_ = JInteger.ParseInt(a[cnt++]);
			maxUseAmount_ = JInteger.ParseInt(a[cnt++]);
			waitAllCharaCome_ = a[cnt++] != string.Empty;
			useSeb_ = JInteger.ParseInt(a[cnt++]);
			useState_ = JInteger.ParseInt(a[cnt++]);
			useDir_ = JInteger.ParseInt(a[cnt++]);
			
			// Entries that are empty are skipped and keep zeros. Values after the third in an
			// entry are ignored.
			string[] pos = StringUtil.Split(a[cnt++], "<br>");
			usePos_ = JTool.MakeArray<int[][]>(pos.Length, 3);
			for (int i = 0; i < pos.Length; i++)
			{
				if (pos[i] == string.Empty) continue;
				string[] v = StringUtil.Split(pos[i], ",");
				for (int j = 0; j < v.Length && j < 3; j++)
				{
					usePos_[i][j] = JInteger.ParseInt(v[j]);
				}
			}
			// An empty cell gives int.MaxValue for both x and y (ParseInts).
			int[] xy = ParseInts(a[cnt++]);
			startX_ = xy[0];
			startY_ = xy[1];
			xy = ParseInts(a[cnt++]);
			useEndX_ = xy[0];
			useEndY_ = xy[1];
			fukidashiTiming_ = JInteger.ParseInt(a[cnt++]);
			// These replace the two-element arrays made when the field was created.
			fukidashiPos_ = ParseInts(a[cnt++]);
			moneyTiming_ = JInteger.ParseInt(a[cnt++]);
			moneyPos_ = ParseInts(a[cnt++]);
			// Replaces Init's single-entry list.
			useTalk_ = StringUtil.Split(a[cnt++], "<br>");
			// The age getters and GetProgressStaList read indices 0 to 3 of these arrays, so each
			// cell needs four values.
			targetAge_ = ParseInts(a[cnt++]);
			progressSta_ = ParseInts(a[cnt++]);
			
			// At most five entries are kept, to match the 5 x 3 array. Rows that are not given
			// keep Init's values {0, UNUSE, UNUSE}. The field array is written in place, not
			// replaced.
			string[] gather = StringUtil.Split(a[cnt++], "<br>");
			for (int i = 0; i < gather.Length && i < 5; i++)
			{
				if (gather[i] == string.Empty) continue;
				string[] v = StringUtil.Split(gather[i], ",");
				for (int j = 0; j < v.Length && j < 3; j++)
				{
					gatherItemList_[i][j] = JInteger.ParseInt(v[j]);
				}
			}
			aroundEffMass_ = JInteger.ParseInt(a[cnt++]);
			aroundEffKind_ = JInteger.ParseInt(a[cnt++]);
			aroundEffVal_ = JInteger.ParseInt(a[cnt++]);
			woodEffKind_ = JInteger.ParseInt(a[cnt++]);
			woodEffVal_ = JInteger.ParseInt(a[cnt++]);
			blockComp_ = JInteger.ParseInt(a[cnt++]);
			blockCompShow_ = a[cnt++] != string.Empty;
			upHuddenSight_ = JInteger.ParseInt(a[cnt++]);
			waterAmount_ = JInteger.ParseInt(a[cnt++]);
			lock_kind_1_ = JInteger.ParseInt(a[cnt++]);
			lock_val_1_ = JInteger.ParseInt(a[cnt++]);
			lock_val_1b_ = JInteger.ParseInt(a[cnt++]);
			lock_kind_2_ = JInteger.ParseInt(a[cnt++]);
			lock_val_2_ = JInteger.ParseInt(a[cnt++]);
			lock_val_2b_ = JInteger.ParseInt(a[cnt++]);
			lock_kind_3_ = JInteger.ParseInt(a[cnt++]);
			lock_val_3_ = JInteger.ParseInt(a[cnt++]);
			lock_val_3b_ = JInteger.ParseInt(a[cnt++]);
			lock_kind_4_ = JInteger.ParseInt(a[cnt++]);
			lock_val_4_ = JInteger.ParseInt(a[cnt++]);
			lock_val_4b_ = JInteger.ParseInt(a[cnt++]);
			
			// Just after loading, exp_ is 0 and lv_ is 1, so this comes to GetNeedExpSum(1) =
			// needExp_.
			nextLvExp_ = GetNeedExpSum(GetLv() + 1) - exp_;
		}
		
		// "x,y" のような数字の並び。空なら int.MaxValue（標準の位置）
		private static int[] ParseInts(string src)
		{
			if (src == string.Empty)
			{
				return new int[]{int.MaxValue, int.MaxValue};
			}
			string[] v = StringUtil.Split(src, ",");
			// The result has one entry per comma part, so callers that read [0] and [1] need at
			// least two parts.
			int[] ret = new int[v.Length];
			for (int i = 0; i < v.Length; i++)
			{
				ret[i] = JInteger.ParseInt(v[i]);
			}
			return ret;
		}
		
		/// <summary>
		/// Resets both the kind fields and the map fields. gatherItemList_ and haveSpot_ are
		/// changed in place, and after Copy the gather array belongs to the kind template.
		/// </summary>
		public void  Init()
		{
			kind_ = 0;
			name_ = string.Empty;
			rare_ = 0;
			openGroup_ = -1;
			x_ = 0;
			y_ = 0;
			z_ = 0;
			// Facing 3 draws seb frame 0 (GetDrawFrameFromDir), and SetSize keeps the size
			// unrotated for it.
			dir_ = 3;
			sizeW_ = 1;
			sizeH_ = 1;
			w_ = 1;
			h_ = 1;
			frame_ = 0;
			productId_ = -1;
			lv_ = 1;
			exp_ = 0;
			nextLvExp_ = 0;
			sellMoneyMag_ = 100;
			rareBoost_ = 0;
			burstItem_ = -1;
			blockComp_ = -1;
			useSeb_ = -1;
			usePos_ = JTool.MakeArray<int[][]>(1, 3);
			// A single entry, so GetUseTalk has something to pick when Load has not run.
			useTalk_ = new string[]{"null"};
			for (int j = 0; j < 5; j++)
			{
				gatherItemList_[j][0] = 0;
				gatherItemList_[j][1] = main.AppData.UNUSE;
				gatherItemList_[j][2] = main.AppData.UNUSE;
			}
			lock_kind_1_ = -1;
			lock_kind_2_ = -1;
			lock_kind_3_ = -1;
			lock_kind_4_ = -1;
			constFinish_ = false;
			setFirst_ = false;
			challenge_ = false;
			opt_ = 0;
			animNow_ = false;
			benefit_ = 0;
			mCostTotal_ = 0;
			useCount_ = 0;
			useHumanAmount_ = 0;
			seekHumanAmount_ = 0;
			useChipOKAmount_ = 0;
			reachedPeak_ = false;
			usingNow_ = false;
			useOk_ = true;
			emitOptItem_ = false;
			blockBoost_ = 0;
			pGrass_ = 0;
			pWater_ = 0;
			pStone_ = 0;
			pMetal_ = 0;
			// One reserve slot per block kind.
			needBuildBlockReserv_ = new int[Block.KIND_ALL];
			haveSpot_.RemoveAllElements();
		}
		
		// 種類のデータを dst に写す（位置やマップ上の状態は写さない）
		public void  Copy(Chip dst)
		{
			// Kind values only: position, facing, productId_ and usage counters stay as dst has
			// them.
			dst.id_ = id_;
			dst.kind_ = kind_;
			dst.name_ = name_;
			dst.type_ = type_;
			dst.rare_ = rare_;
			dst.openGroup_ = openGroup_;
			dst.sebId_ = sebId_;
			dst.imgId_ = imgId_;
			dst.seasonSeb_ = seasonSeb_;
			dst.sizeW_ = sizeW_;
			dst.sizeH_ = sizeH_;
			dst.cantReflect_ = cantReflect_;
			dst.baseFlag_ = baseFlag_;
			dst.haveInfinity_ = haveInfinity_;
			dst.eatFlag_ = eatFlag_;
			dst.playMachine_ = playMachine_;
			dst.light_ = light_;
			dst.crashRare_ = crashRare_;
			dst.burstItem_ = burstItem_;
			dst.digCost_ = digCost_;
			dst.maintCost_ = maintCost_;
			dst.entranceFee_ = entranceFee_;
			dst.fee_ = fee_;
			dst.quality_ = quality_;
			dst.pop_ = pop_;
			dst.paramScene_ = paramScene_;
			dst.paramCharm_ = paramCharm_;
			dst.paramAtmos_ = paramAtmos_;
			dst.paramBright_ = paramBright_;
			dst.paramClean_ = paramClean_;
			dst.paramSport_ = paramSport_;
			dst.paramSportMax_ = paramSportMax_;
			dst.paramNature_ = paramNature_;
			dst.paramNatureMax_ = paramNatureMax_;
			dst.paramFun_ = paramFun_;
			dst.paramFunMax_ = paramFunMax_;
			dst.paramComfort_ = paramComfort_;
			dst.paramComfortMax_ = paramComfortMax_;
			dst.p_nature_ = p_nature_;
			dst.p_water_ = p_water_;
			dst.p_stone_ = p_stone_;
			dst.p_metal_ = p_metal_;
			dst.p_fire_ = p_fire_;
			dst.p_nature_max_ = p_nature_max_;
			dst.p_water_max_ = p_water_max_;
			dst.p_stone_max_ = p_stone_max_;
			dst.p_metal_max_ = p_metal_max_;
			dst.p_fire_max_ = p_fire_max_;
			dst.haveExp_ = haveExp_;
			dst.needExp_ = needExp_;
			dst.acquireExp_ = acquireExp_;
			dst.useInterest_ = useInterest_;
			dst.maxUseAmount_ = maxUseAmount_;
			dst.waitAllCharaCome_ = waitAllCharaCome_;
			dst.useSeb_ = useSeb_;
			dst.useState_ = useState_;
			dst.useDir_ = useDir_;
			// Arrays are assigned, not cloned. Every chip of a kind therefore shares the
			// template's usePos_, position arrays, talk lines, age and growth arrays, and gather
			// list.
			dst.usePos_ = usePos_;
			dst.startX_ = startX_;
			dst.startY_ = startY_;
			dst.useEndX_ = useEndX_;
			dst.useEndY_ = useEndY_;
			dst.fukidashiTiming_ = fukidashiTiming_;
			dst.fukidashiPos_ = fukidashiPos_;
			dst.moneyTiming_ = moneyTiming_;
			dst.moneyPos_ = moneyPos_;
			dst.useTalk_ = useTalk_;
			dst.targetAge_ = targetAge_;
			dst.progressSta_ = progressSta_;
			dst.gatherItemList_ = gatherItemList_;
			dst.aroundEffMass_ = aroundEffMass_;
			dst.aroundEffKind_ = aroundEffKind_;
			dst.aroundEffVal_ = aroundEffVal_;
			dst.woodEffKind_ = woodEffKind_;
			dst.woodEffVal_ = woodEffVal_;
			dst.blockComp_ = blockComp_;
			dst.blockCompShow_ = blockCompShow_;
			dst.upHuddenSight_ = upHuddenSight_;
			dst.waterAmount_ = waterAmount_;
			dst.lock_kind_1_ = lock_kind_1_;
			dst.lock_val_1_ = lock_val_1_;
			dst.lock_val_1b_ = lock_val_1b_;
			dst.lock_kind_2_ = lock_kind_2_;
			dst.lock_val_2_ = lock_val_2_;
			dst.lock_val_2b_ = lock_val_2b_;
			dst.lock_kind_3_ = lock_kind_3_;
			dst.lock_val_3_ = lock_val_3_;
			dst.lock_val_3b_ = lock_val_3b_;
			dst.lock_kind_4_ = lock_kind_4_;
			dst.lock_val_4_ = lock_val_4_;
			dst.lock_val_4b_ = lock_val_4b_;
			// Level, experience, sale and rare values are also taken from the template, so a newly
			// placed chip starts at the template's current level.
			dst.lv_ = lv_;
			dst.exp_ = exp_;
			dst.nextLvExp_ = nextLvExp_;
			dst.sellMoneyMag_ = sellMoneyMag_;
			dst.rareBoost_ = rareBoost_;
		}
		
		//============================================================
		// 保存・読み込み
		public void  Serialize(OutputStream os)
		{
			// Writes only the kind id and the per-chip state. Deserialize must read the same
			// fields, in the same order and with the same widths. The level, spot indices,
			// aroundEffMass_, sellMoneyMag_ and rareBoost_ are cut to shorts, and dir_ to a byte.
			StreamUtil.WriteShort(os, (short)kind_);
			StreamUtil.WriteDouble(os, x_);
			StreamUtil.WriteDouble(os, y_);
			StreamUtil.WriteDouble(os, z_);
			StreamUtil.WriteByte(os, (byte)dir_);
			StreamUtil.WriteInt(os, productId_);
			StreamUtil.WriteShort(os, (short)lv_);
			StreamUtil.WriteInt(os, exp_);
			StreamUtil.WriteShort(os, (short)aroundEffMass_);
			StreamUtil.WriteShort(os, (short)sellMoneyMag_);
			StreamUtil.WriteShort(os, (short)rareBoost_);
			StreamUtil.WriteBoolean(os, constFinish_);
			StreamUtil.WriteBoolean(os, setFirst_);
			StreamUtil.WriteBoolean(os, challenge_);
			StreamUtil.WriteInt(os, opt_);
			StreamUtil.WriteBoolean(os, useOk_);
			StreamUtil.WriteInt(os, benefit_);
			StreamUtil.WriteInt(os, mCostTotal_);
			StreamUtil.WriteInt(os, useCount_);
			StreamUtil.WriteInt(os, pGrass_);
			StreamUtil.WriteInt(os, pWater_);
			StreamUtil.WriteInt(os, pStone_);
			StreamUtil.WriteInt(os, pMetal_);
			// The length is written first, so the saved count is read back even if Block.KIND_ALL
			// differs when the save is loaded.
			StreamUtil.WriteShort(os, (short)needBuildBlockReserv_.Length);
			for (int i = 0; i < needBuildBlockReserv_.Length; i++)
			{
				StreamUtil.WriteInt(os, needBuildBlockReserv_[i]);
			}
			StreamUtil.WriteShort(os, (short)haveSpot_.Size());
			for (int i = 0; i < haveSpot_.Size(); i++)
			{
				StreamUtil.WriteShort(os, (short)haveSpot_.ElementAt(i));
			}
		}
		
		public void  Deserialize(InputStream stream)
		{
			kind_ = StreamUtil.ReadShort(stream);
			// The kind data has to be copied before the saved fields are read, because Copy also
			// sets lv_ and exp_. The check skips the copy when this chip is itself the template.
			Chip org = main.AppData.chipData_[kind_];
			if (org != this)
			{
				org.Copy(this);	// 種類のデータ
			}
			x_ = StreamUtil.ReadDouble(stream);
			y_ = StreamUtil.ReadDouble(stream);
			z_ = StreamUtil.ReadDouble(stream);
			dir_ = StreamUtil.ReadByte(stream);
			productId_ = StreamUtil.ReadInt(stream);
			lv_ = StreamUtil.ReadShort(stream);
			exp_ = StreamUtil.ReadInt(stream);
			aroundEffMass_ = StreamUtil.ReadShort(stream);
			sellMoneyMag_ = StreamUtil.ReadShort(stream);
			rareBoost_ = StreamUtil.ReadShort(stream);
			constFinish_ = StreamUtil.ReadBoolean(stream);
			setFirst_ = StreamUtil.ReadBoolean(stream);
			challenge_ = StreamUtil.ReadBoolean(stream);
			opt_ = StreamUtil.ReadInt(stream);
			useOk_ = StreamUtil.ReadBoolean(stream);
			benefit_ = StreamUtil.ReadInt(stream);
			mCostTotal_ = StreamUtil.ReadInt(stream);
			useCount_ = StreamUtil.ReadInt(stream);
			pGrass_ = StreamUtil.ReadInt(stream);
			pWater_ = StreamUtil.ReadInt(stream);
			pStone_ = StreamUtil.ReadInt(stream);
			pMetal_ = StreamUtil.ReadInt(stream);
			int n = StreamUtil.ReadShort(stream);
			needBuildBlockReserv_ = new int[n];
			for (int i = 0; i < n; i++)
			{
				needBuildBlockReserv_[i] = StreamUtil.ReadInt(stream);
			}
			n = StreamUtil.ReadShort(stream);
			haveSpot_.RemoveAllElements();
			for (int i = 0; i < n; i++)
			{
				haveSpot_.AddElement(StreamUtil.ReadShort(stream));
			}
			// Computed from the loaded level and experience. SetSize then applies the loaded
			// facing.
			nextLvExp_ = GetNeedExpSum(GetLv() + 1) - exp_;
			SetSize();
		}
		
		// 遊び直し・読み込み時に、その場限りの状態を戻す
		public void  OpenInit()
		{
			// Only counters that Serialize does not write are reset here.
			useHumanAmount_ = 0;
			seekHumanAmount_ = 0;
			useChipOKAmount_ = 0;
			reachedPeak_ = false;
			usingNow_ = false;
			animNow_ = false;
		}
		
		//============================================================
		// 位置・大きさ
		
		// 向きで幅と奥行きを入れ替える（原点 x_,y_ から x+ 方向に幅、y- 方向に奥行き）
		public void  SetSize()
		{
			// For example, a kind of 2 x 3 facing 0 or 2 covers w_ 3, h_ 2; facing 1 or 3 keeps 2
			// x 3.
			if (dir_ == 0 || dir_ == 2)
			{
				w_ = sizeH_;
				h_ = sizeW_;
			}
			else
			{
				w_ = sizeW_;
				h_ = sizeH_;
			}
		}
		
		public int GetSizeW()
		{
			return w_;
		}
		
		public int GetSizeH()
		{
			return h_;
		}
		
		public void  SetLimitDepth(int d)
		{
			z_ = d;
		}
		
		/// <summary>
		/// Isometric projection: one cell in x or y moves 28 dots across and 14 dots up or down.
		/// For x 2, y 5 the depth is 14 * 3 = 42.
		/// </summary>
		public int CulcDepth()
		{
			int ret = (int) (14 * (y_ - x_));
			return ret;
		}
		
		/// <summary>
		/// For x 2, y 5 this gives 28 * 7 = 196.
		/// </summary>
		public int GetQuaX()
		{
			int ret = (int) (28 * (y_ + x_));
			return ret;
		}
		
		/// <summary>
		/// The same depth value, lowered by 5 dots per unit of z_.
		/// </summary>
		public int GetQuaY()
		{
			int ret = (int) (14 * (y_ - x_));
			ret += (int) (5 * z_);
			return ret;
		}
		
		// 利用者が向かう入口のマス
		public int GetStartX()
		{
			// startX_ is an offset from the chip origin in whole cells.
			return (int)x_ + startX_;
		}
		
		public int GetStartY()
		{
			return (int)y_ + startY_;
		}
		
		public int UseEndMoveX()
		{
			return useEndX_;
		}
		
		public int UseEndMoveY()
		{
			return useEndY_;
		}
		
		//============================================================
		// 描画
		
		public static int GetSebFromKind(int kind)
		{
			return main.AppData.chipData_[kind].sebId_;
		}
		
		public int GetSebId()
		{
			return sebId_;
		}
		
		public int GetImgId()
		{
			return imgId_;
		}
		
		// 季節で絵が変わる施設は季節の分だけ先の seb
		public int GetChangeDrawSeb()
		{
			if (seasonSeb_)
			{
				return sebId_ + form.GameForm.GetNowSeason();
			}
			return sebId_;
		}
		
		// 向き 3,2,1,0 が seb のフレーム 0,1,2,3
		public int GetDrawFrameFromDir()
		{
			// Uses the kind's base seb, not the seasonal one. When the seb has fewer frames, the
			// frame wraps: with 2 frames, facing 0 gives 3 % 2 = 1. A max of 0 leaves the frame as
			// it is.
			int max = apdat_.resChip_.seb[GetSebFromKind(kind_)].GetMaxFrame();
			int frame = 3 - dir_;
			if (max > 0)
			{
				frame %= max;
			}
			return frame;
		}
		
		// マップ上の施設の絵のうち、一枚（sprite 番目）を描く
		public void  Draw(Graphics g, int x, int y, int sprite)
		{
			Seb seb = apdat_.resChip_.seb[GetSebFromKind(kind_)];
			seb.DrawFrame(g, x, y, apdat_.resChip_.img, GetDrawFrameFromDir(), sprite);
		}
		
		public void  DrawChip2(Graphics g, int x, int y)
		{
			apdat_.resChip_.DrawSeb(g, (float) x, (float) y, GetSebFromKind(kind_), GetDrawFrameFromDir());
		}
		
		public void  DrawOrgImg(Graphics g, int x, int y, int dir)
		{
			int sebId = GetSebFromKind(kind_);
			int max = apdat_.resChip_.seb[sebId].GetMaxFrame();
			// Same facing-to-frame mapping as GetDrawFrameFromDir, but for the given dir.
			int frame = 3 - dir;
			if (max > 0)
			{
				frame %= max;
			}
			apdat_.resChip_.DrawSeb(g, (float) x, (float) y, sebId, frame);
		}
		
		public static void  DrawChip(Graphics g, int kind, int x, int y)
		{
			apdat_.resChip_.DrawSeb(g, (float) x, (float) y, GetSebFromKind(kind), 0);
		}
		
		public static int GetChipImgWidth(int kind)
		{
			int imgNo = apdat_.resChip_.seb[GetSebFromKind(kind)].GetSprite(0, 0)[1];
			return apdat_.resChip_.img[imgNo].GetWidth();
		}
		
		public static void  DrawChipScaled(Graphics g, int kind, int x, int y, float scale, int trans)
		{
			// trans is clamped to 0 to 255 and passed together with 255 - trans. The mode is reset
			// afterwards so that later drawing is not affected.
			if (trans < 0)
				trans = 0;
			if (trans > 255)
				trans = 255;
			g.SetRenderMode(1, 255 - trans, trans);
			DrawChipOnlyScaled(g, kind, x, y, scale);
			g.SetRenderMode();
		}
		
		public static void  DrawChipOnlyScaled(Graphics g, int kind, int x, int y, float scale)
		{
			int imgNo = apdat_.resChip_.seb[GetSebFromKind(kind)].GetSprite(0, 0)[1];
			int w = apdat_.resChip_.img[imgNo].GetWidth();
			int h = apdat_.resChip_.img[imgNo].GetHeight();
			float fw = w * scale;
			float fh = h * scale;
			// Moves left and up by half the growth so the scaled picture stays centred on the
			// unscaled one. For example, w 40 at scale 1.5 gives fw 60 and Dx -10.
			int Dx = - (int) (fw - w) / 2;
			int Dy = - (int) (fh - h) / 2;
			g.DrawScaledImage(apdat_.resChip_.img[imgNo], x + Dx, y + Dy, fw, fh, 0, 0, w, h);
		}
		
		// w x h の枠に収まらない絵は縮めて、枠の中央に描く
		public static void  DrawChipCheckOverSize(Graphics g, int kind, int x, int y, int w, int h)
		{
			int imgNo = apdat_.resChip_.seb[GetSebFromKind(kind)].GetSprite(0, 0)[1];
			int iw = apdat_.resChip_.img[imgNo].GetWidth();
			int ih = apdat_.resChip_.img[imgNo].GetHeight();
			// Width is fitted first, then the already scaled height is checked; pictures are never
			// enlarged. For example, a 60 x 30 picture in a 40 x 40 box gets scale 2/3, is drawn
			// 40 x 20, and is placed 10 dots down.
			float scale = 1.0f;
			if (iw > w)
			{
				scale = (float) w / iw;
			}
			if (ih * scale > h)
			{
				scale = (float) h / ih;
			}
			float fw = iw * scale;
			float fh = ih * scale;
			g.DrawScaledImage(apdat_.resChip_.img[imgNo], x + (w - fw) / 2, y + (h - fh) / 2, fw, fh, 0, 0, iw, ih);
		}
		
		//============================================================
		// 種類のデータ
		
		public string GetName()
		{
			return name_;
		}
		
		/// <summary>
		/// new hides object.GetType, so a call through a Chip reference returns the tab number, not
		/// the runtime type.
		/// </summary>
		public new int GetType()
		{
			return type_;
		}
		
		public int GetRareFromKind(int kind)
		{
			return main.AppData.chipData_[kind].rare_;
		}
		
		// 植物・環境の施設
		public bool IsWood()
		{
			return type_ == 2;
		}
		
		public bool IsLight()
		{
			return light_;
		}
		
		// 最初からある、撤去も移動もできない施設
		public bool IsDefaultChip()
		{
			return rare_ < 0;
		}
		
		public bool IsShowEnableInfo()
		{
			// Kind 26 also counts, whatever its rarity.
			return rare_ >= 0 || kind_ == 26;
		}
		
		// 人が使わない置物
		public bool IsOnlyObject()
		{
			return useSeb_ < 0;
		}
		
		public bool IsHaveBurstItem()
		{
			return burstItem_ >= 0;
		}
		
		// 撤去時のアイテム
		public void  BurstItem()
		{
			if (!IsHaveBurstItem())
				return;
			// The item appears at the chip's position in GameForm.dangeonItems_. crashRare_ only
			// sets its drawRareFlag_.
			Item item = new Item(burstItem_, x_, y_, z_, true);
			item.drawRareFlag_ = crashRare_;
			form.GameForm.dangeonItems_.AddElement(item);
		}
		
		public bool IsChallengeNow()
		{
			// opt_ holds the challenge target id with its sign flipped. For example, target 7
			// matches opt_ -7.
			return challenge_ && form.GameForm.nowChallenge_ != null && opt_ == -form.GameForm.nowChallenge_.targetId_;
		}
		
		// 維持費・一覧の対象（公園の中の、建設が終わった施設）
		public bool CheckEnable()
		{
			// False while the chip is still being built, when x is at or past RESTRICT_AREA_X,
			// when y is below RESTRICT_AREA_Y, or when GetOpenMap reports the cell closed.
			if (!constFinish_)
				return false;
			if ((int)x_ >= form.GameForm.RESTRICT_AREA_X || (int)y_ < form.GameForm.RESTRICT_AREA_Y)
				return false;
			return form.GameForm.GetOpenMap((int)x_, (int)y_);
		}
		
		public bool CheckEnable2()
		{
			return constFinish_ && !IsDefaultChip();
		}
		
		public bool CheckAchieveLockChipAll()
		{
			// A condition whose kind is negative (Init sets -1) is ignored. All the others must
			// pass, so a kind with no conditions is unlocked.
			if (lock_kind_1_ >= 0 && !form.GameForm.CheckAchieveLock(lock_kind_1_, lock_val_1_, lock_val_1b_))
				return false;
			if (lock_kind_2_ >= 0 && !form.GameForm.CheckAchieveLock(lock_kind_2_, lock_val_2_, lock_val_2b_))
				return false;
			if (lock_kind_3_ >= 0 && !form.GameForm.CheckAchieveLock(lock_kind_3_, lock_val_3_, lock_val_3b_))
				return false;
			if (lock_kind_4_ >= 0 && !form.GameForm.CheckAchieveLock(lock_kind_4_, lock_val_4_, lock_val_4b_))
				return false;
			return true;
		}
		
		//============================================================
		// レベル・経験値 ( lv_ は 1〜 、GetLv() は ★の数 0〜 )
		
		public int GetLv()
		{
			return lv_ - 1;
		}
		
		// ★lv から次の★までの経験値
		public int GetNeedExp(int lv)
		{
			return needExp_ * (lv + 1);
		}
		
		// ★lv になるまでの経験値の合計
		public int GetNeedExpSum(int lv)
		{
			// With needExp_ 10, star 1 needs 10 in total, star 2 needs 10 + 20 = 30, and star 3
			// needs 60.
			int sum = 0;
			for (int i = 0; i < lv; i++)
			{
				sum += GetNeedExp(i);
			}
			return sum;
		}
		
		public int GetNextExp()
		{
			return GetNeedExp(GetLv());
		}
		
		public bool AddExp(int add)
		{
			bool lvUp = false;
			// Several levels can be gained at once. The loop stops at lv_ 100, or at once when
			// needExp_ is 0, since every threshold would then be 0. For example, needExp_ 10, lv_
			// 1, exp_ 0, add 35: 35 ≥ 10 gives lv_ 2, 35 ≥ 30 gives lv_ 3, and 35 < 60 stops, so
			// nextLvExp_ is 25.
			exp_ += add;
			// GetLvVal は Lv100 まで
			while (lv_ < 100 && needExp_ > 0 && exp_ >= GetNeedExpSum(GetLv() + 1))
			{
				lv_++;
				lvUp = true;
			}
			nextLvExp_ = GetNeedExpSum(GetLv() + 1) - exp_;
			return lvUp;
		}
		
		// reserv : レベルが上がったらマップ上の同じ種類にも反映する
		public bool AddExp(int add, bool reserv)
		{
			bool lvUp = AddExp(add);
			if (lvUp && reserv)
			{
				form.GameForm.ReservReCulcChip(kind_);
			}
			return lvUp;
		}
		
		public int GetAcquireExp()
		{
			return acquireExp_;
		}
		
		//============================================================
		// パラメータ
		
		public int GetParamScene()
		{
			return paramScene_;
		}
		
		public int GetParamCharm()
		{
			return paramCharm_;
		}
		
		public int GetParamAtmos()
		{
			return paramAtmos_;
		}
		
		public int GetParamBright_()
		{
			return paramBright_;
		}
		
		public int GetParamClean_()
		{
			return paramClean_;
		}
		
		public int GetParamSport_()
		{
			// Passes lv_ together with the base column and its level-max column to
			// AppData.GetLvVal; the other level-scaled getters below work the same way.
			return apdat_.GetLvVal(lv_, paramSport_, paramSportMax_);
		}
		
		public int GetParamNature_()
		{
			return apdat_.GetLvVal(lv_, paramNature_, paramNatureMax_);
		}
		
		public int GetParamFun_()
		{
			return apdat_.GetLvVal(lv_, paramFun_, paramFunMax_);
		}
		
		public int GetParamComfort_()
		{
			return apdat_.GetLvVal(lv_, paramComfort_, paramComfortMax_);
		}
		
		// 周りの施設の品質アップを含む
		public int GetQuality()
		{
			return quality_ + form.GameForm.GetQualityUp(this);
		}
		
		// 相性のいいブロックの上に置くと人気が上がる
		public int GetPop()
		{
			return pop_ + blockBoost_;
		}
		
		public int GetP_nature_()
		{
			return apdat_.GetLvVal(lv_, p_nature_, p_nature_max_);
		}
		
		public int GetP_water_()
		{
			return apdat_.GetLvVal(lv_, p_water_, p_water_max_);
		}
		
		public int GetP_stone_()
		{
			return apdat_.GetLvVal(lv_, p_stone_, p_stone_max_);
		}
		
		public int GetP_metal_()
		{
			return apdat_.GetLvVal(lv_, p_metal_, p_metal_max_);
		}
		
		public int GetP_fire_()
		{
			return apdat_.GetLvVal(lv_, p_fire_, p_fire_max_);
		}
		
		public int[] GetGouseiParam()
		{
			int[] ret = new int[]{GetP_nature_(), GetP_water_(), GetP_stone_(), GetP_metal_(), GetP_fire_()};
			return ret;
		}
		
		public int GetTargetAgePercent(int age)
		{
			return targetAge_[age];
		}
		
		public int GetBoostAgePopChild()
		{
			// Popularity times the age percentage, truncated. For example, pop 30 at 40% gives 12.
			return GetPop() * targetAge_[0] / 100;
		}
		
		public int GetBoostAgePopYoung()
		{
			return GetPop() * targetAge_[1] / 100;
		}
		
		public int GetBoostAgePopMiddle()
		{
			return GetPop() * targetAge_[2] / 100;
		}
		
		public int GetBoostAgePopElder()
		{
			return GetPop() * targetAge_[3] / 100;
		}
		
		// { 運動, 知力, 感性, 魅力 }
		public int[] GetProgressStaList()
		{
			return new int[]{progressSta_[0], progressSta_[1], progressSta_[2], progressSta_[3]};
		}
		
		public int GetHiddenSight()
		{
			return upHuddenSight_;
		}
		
		public int GetWaterAmount()
		{
			return waterAmount_;
		}
		
		public int GetMaintCost()
		{
			return maintCost_;
		}
		
		public int GetEntranceFee()
		{
			return entranceFee_;
		}
		
		// ブロック b のマスに置いたときに上がる入場料（公園の外なら上がらない）
		public int GetEntranceFee(Block b)
		{
			if (b == null || !form.GameForm.CheckInnerRestrictArea(b.arrayX_, b.arrayY_))
				return 0;
			return entranceFee_;
		}
		
		public bool CheckBlockCompUp(Block b)
		{
			// A blockComp_ of -1 never matches.
			return blockComp_ >= 0 && b.kind_ == blockComp_;
		}
		
		// 施設の下の相性のいいブロックの数
		public void  CulcAroundBlockBoost()
		{
			blockBoost_ = 0;
			// The footprint runs w_ cells from x_ towards +x and h_ cells from y_ towards -y,
			// using the rotated size, so SetSize must have run. Cells outside the 60 x 60 map are
			// skipped. For example, x 5, y 5 with w_ 2, h_ 3 checks x 5 to 6 and y 5, 4, 3: six
			// cells.
			for (int i = (int)x_; i < (int)x_ + GetSizeW(); i++)
			{
				for (int j = (int)y_; j > (int)y_ - GetSizeH(); j--)
				{
					if (i < 0 || i >= 60 || j < 0 || j >= 60)
						continue;
					Block b = form.GameForm.GetBlockPos(i, j);
					if (b != null && CheckBlockCompUp(b))
					{
						blockBoost_++;
					}
				}
			}
		}
		
		//============================================================
		// 収支
		
		// 利用料金（持っているお金まで）
		public int GetFee(int income)
		{
			int fee = fee_;
			if (fee > income)
			{
				fee = income;
			}
			return fee;
		}
		
		public int GetBenefit()
		{
			return benefit_;
		}
		
		public void  AddBenefit(int add)
		{
			benefit_ += add;
		}
		
		public void  SubBenefit(int sub)
		{
			benefit_ -= sub;
		}
		
		public void  InitBenefit()
		{
			// Clears the maintenance cost total as well as the income.
			benefit_ = 0;
			mCostTotal_ = 0;
		}
		
		public int GetUseCount()
		{
			return useCount_;
		}
		
		public void  AddUseCount(int add)
		{
			useCount_ += add;
		}
		
		public void  SubUseCount(int sub)
		{
			useCount_ -= sub;
		}
		
		//============================================================
		// 利用
		
		public int GetUseHumanAmount()
		{
			return useHumanAmount_;
		}
		
		public void  AddUseHumanAmount(int add)
		{
			useHumanAmount_ += add;
		}
		
		public void  SubUseHumanAmount(int sub)
		{
			useHumanAmount_ -= sub;
		}
		
		public void  AddSeekHumanAmount(int add)
		{
			seekHumanAmount_ += add;
		}
		
		// まだ向かってくる人を受け入れられるか
		public bool CheckSeekUseOk()
		{
			// A wait-for-all chip stops accepting people once reachedPeak_ is set. Any other chip
			// accepts people while fewer than maxUseAmount_ are on their way.
			if (waitAllCharaCome_ && reachedPeak_)
				return false;
			return seekHumanAmount_ < maxUseAmount_;
		}
		
		// 全員そろって使う施設は、そろった人数が満員になってから始まる
		public bool UseStartOk(int productId)
		{
			if (!waitAllCharaCome_)
				return true;
			// Counts humans whose useChipOK_ is set for the given productId and keeps the count in
			// useChipOKAmount_. Use starts only once the peak is reached and that count is at
			// least useHumanAmount_.
			int cnt = 0;
			for (int i = 0; i < form.GameForm.allHumans_.Size(); i++)
			{
				game.Human h = form.GameForm.allHumans_.ElementAt(i);
				if (h.useChipOK_ && h.useChipOKProductId_ == productId)
				{
					cnt++;
				}
			}
			useChipOKAmount_ = cnt;
			return reachedPeak_ && useChipOKAmount_ >= useHumanAmount_;
		}
		
		public int GetUseState()
		{
			return useState_;
		}
		
		public int GetUseDirection()
		{
			return useDir_;
		}
		
		public int GetUseSeb(int order)
		{
			return useSeb_;
		}
		
		public int GetUseSebMaxFrame()
		{
			return apdat_.resBody_.seb[useSeb_].GetMaxFrame();
		}
		
		// order 番目の利用者の立ち位置
		private int[] GetUsePosEntry(int order)
		{
			// order starts at 1 and is clamped to the list. With 3 positions, order 0 gives entry
			// 0 and order 5 gives entry 2.
			int i = order - 1;
			if (i < 0)
				i = 0;
			if (i >= usePos_.Length)
				i = usePos_.Length - 1;
			return usePos_[i];
		}
		
		public int GetUseWaitDir(int order)
		{
			return GetUsePosEntry(order)[2];
		}
		
		// Human.Move と同じ向き ( 1:x+ 2:y+ 0:y- 3:x- )
		private static int GetDirFromMove(double vx, double vy)
		{
			// The angle is in degrees, from -180 to 180. For example, vx 0, vy 1 gives 90, so
			// facing 2; vx -1, vy 0 gives 180, which no range covers, so facing 3.
			double aDeg = System.Math.Atan2(vy, vx) / System.Math.PI * 180.0;
			if (aDeg >= -45 && aDeg < 45)
				return 1;
			if (aDeg >= 45 && aDeg < 135)
				return 2;
			if (aDeg < -45 && aDeg >= -135)
				return 0;
			return 3;
		}
		
		// (x,y) から利用位置までの距離（1マス 40）
		public int GetUseChipPosDis(int x, int y)
		{
			// Uses the first user's position; p is in tenths of a cell. An offset of 1.5 cells
			// comes out as 60.
			int[] p = GetUsePosEntry(1);
			double dx = x_ + p[0] / 10.0 - x;
			double dy = y_ + p[1] / 10.0 - y;
			return (int) (System.Math.Sqrt(dx * dx + dy * dy) * 40);
		}
		
		// 利用位置へ frame フレームで近づく、1フレームの移動量と向き
		public float[] GetUseChipPos(int order, int frame, int x, int y)
		{
			int[] p = GetUsePosEntry(order);
			double dx = x_ + p[0] / 10.0 - x;
			double dy = y_ + p[1] / 10.0 - y;
			// Dividing the remaining offset by frame gives a step that arrives after frame frames.
			// A frame of 0 or less counts as 1, so the person arrives at once. When no offset is
			// left, the facing is the position's own direction.
			if (frame <= 0)
				frame = 1;
			int dir = p[2];
			if (dx != 0 || dy != 0)
				dir = GetDirFromMove(dx, dy);
			return new float[]{(float) (dx / frame), (float) (dy / frame), dir};
		}
		
		// 画面上 (quaX,quaY) から施設の原点までの距離（ドット）
		public int GetUseChipPosDis2(int quaX, int quaY)
		{
			double px = GetQuaX() - quaX;
			double py = GetQuaY() - quaY;
			return (int) System.Math.Sqrt(px * px + py * py);
		}
		
		// 利用後、施設の原点へ frame フレームで戻る、1フレームの移動量と向き
		public float[] GetUseChipPos2(int frame, int quaX, int quaY)
		{
			double px = GetQuaX() - quaX;
			double py = GetQuaY() - quaY;
			// 28*(x+y) = px , 14*(y-x) = py
			double dx = (px / 28.0 - py / 14.0) / 2.0;
			double dy = (px / 28.0 + py / 14.0) / 2.0;
			if (frame <= 0)
				frame = 1;
			return new float[]{(float) (dx / frame), (float) (dy / frame), GetDirFromMove(dx, dy)};
		}
		
		public int GetFukidashiTiming()
		{
			return fukidashiTiming_;
		}
		
		public int[] GetFukidashiPos()
		{
			return fukidashiPos_;
		}
		
		public int GetMoneyTiming()
		{
			return moneyTiming_;
		}
		
		public int[] GetMoneyPos()
		{
			return moneyPos_;
		}
		
		public string GetUseTalk()
		{
			return useTalk_[main.AppData.Random(useTalk_.Length)];
		}
		
		public Vector<string> GetUseTalkAll()
		{
			Vector<string> ret = new Vector<string>();
			for (int i = 0; i < useTalk_.Length; i++)
			{
				ret.AddElement(useTalk_[i]);
			}
			return ret;
		}
		
		// 利用後に見つけるアイテム
		public Item GetGatherItem()
		{
			// Entries are tried in order and the first roll that succeeds wins, so earlier rows
			// come first. An entry needs a positive rate, an item kind inside itemData_, and a
			// star count of at least its level.
			for (int i = 0; i < gatherItemList_.Length; i++)
			{
				int needLv = gatherItemList_[i][0];
				int per = gatherItemList_[i][1];
				int kind = gatherItemList_[i][2];
				if (per <= 0 || kind < 0 || kind >= main.AppData.itemData_.Length)
					continue;
				if (GetLv() < needLv)
					continue;
				// The rate gains GameForm's discovery bonus and a tenth of rareBoost_, capped at
				// 95. For example, rate 20, bonus 5 and rareBoost_ 30 give 28.
				per += form.GameForm.GetDiscoverUp(this) + rareBoost_ / 10;
				if (per > 95)
					per = 95;
				if (main.AppData.Random(100) < per)
				{
					// Returns the itemData_ entry itself, not a new Item.
					return main.AppData.itemData_[kind];
				}
			}
			return null;
		}
		
		//============================================================
		// 拠点の材料
		
		// { 草, 水, 石, 金属 }
		public int[] GetBaseParam()
		{
			return new int[]{pGrass_, pWater_, pStone_, pMetal_};
		}
		
		// 拠点に運ばれたアイテムを材料にする（ランドマークの最大数まで）
		public void  AddBaseItem(Item item)
		{
			LandMark lm = main.AppData.GetTargetLandMarkFromChip(this);
			pGrass_ += item.GetP_nature_();
			pWater_ += item.GetP_water_();
			pStone_ += item.GetP_stone_();
			pMetal_ += item.GetP_metal_();
			// Each material is capped at the landmark's stock limit. When no landmark is found for
			// this chip, nothing is capped.
			if (lm != null)
			{
				if (pGrass_ > lm.stockParam_1) pGrass_ = lm.stockParam_1;
				if (pWater_ > lm.stockParam_2) pWater_ = lm.stockParam_2;
				if (pStone_ > lm.stockParam_3) pStone_ = lm.stockParam_3;
				if (pMetal_ > lm.stockParam_4) pMetal_ = lm.stockParam_4;
			}
		}
		
		// ランドマークのスキルに使う材料
		public void  SubBaseParam(LandMark lm)
		{
			// CheckHaveUseMainSkill tests these same four amounts against the landmark's needs.
			pGrass_ -= lm.needParam_1;
			pWater_ -= lm.needParam_2;
			pStone_ -= lm.needParam_3;
			pMetal_ -= lm.needParam_4;
		}
		
		public bool CheckHaveUseMainSkill()
		{
			LandMark lm = main.AppData.GetTargetLandMarkFromChip(this);
			if (lm == null)
				return false;
			return pGrass_ >= lm.needParam_1 && pWater_ >= lm.needParam_2 && pStone_ >= lm.needParam_3 && pMetal_ >= lm.needParam_4;
		}
		
		//============================================================
		// スポット（同じエリアにそろった施設の組み合わせ）
		public void  CheckSpot()
		{
			// A negative area id means the chip is in no area, so no spot is checked.
			int area = form.GameForm.GetAreaProductId((int)x_, (int)y_);
			if (area < 0)
				return;
			// The kinds of all chips in the same area, collected over the whole 60 x 60 map; a
			// kind can appear more than once.
			Vector<int> kinds = new Vector<int>();
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (form.GameForm.GetAreaProductId(i, j) != area)
						continue;
					Chip c = form.GameForm.GetPosChip2(i, j);
					if (c != null)
					{
						kinds.AddElement(c.kind_);
					}
				}
			}
			for (int s = 0; s < form.GameForm.spotAll_.Size(); s++)
			{
				int[] spot = form.GameForm.spotAll_.ElementAt(s);
				bool me = false;
				bool ok = true;
				for (int k = 0; k < spot.Length; k++)
				{
					// -99 entries are skipped. Every other listed kind must be present in the
					// area, and this chip's kind must be one of them.
					if (spot[k] == -99)
						continue;
					if (spot[k] == kind_)
						me = true;
					bool found = false;
					for (int n = 0; n < kinds.Size(); n++)
					{
						if (kinds.ElementAt(n) == spot[k])
							found = true;
					}
					if (!found)
						ok = false;
				}
				if (!ok || !me)
					continue;
				// A spot found for the first time is marked in the zukan, its info is set, and it
				// is recorded with this chip.
				if (!form.GameForm.GetSpotExist(s))
				{
					form.GameForm.SetSpotZukan(s, true);
					form.GameForm.SetSpotInfo(s);
					form.GameForm.AddSpotOccurChip(this);
				}
				// Added on every call that finds the spot complete, whether or not it was already
				// known.
				haveSpot_.AddElement(s);
			}
		}
	}
}
