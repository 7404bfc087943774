/*
 * Keeps the static 60 by 60 maps and lists that describe areas and roads, and places an area on
 * the map. SetAreaPos writes an area's footprint into the kind and product-id maps and turns each
 * cell's top block into the area's floor or its land kind. It marks closed land as keep-out and
 * passes each cell to AddUpdateDijkstraMapList. It then records the area's start point, its counts
 * and, for animal areas, the animal marker. The discovery accessors ignore ids outside
 * discoverAreaList_, and both delete helpers walk their lists backward so that RemoveElementAt
 * does not skip the next entry.
 */
using bririlin.unity.form;
using data;
using java.lang;
using java.util;
using Assets.Scripts.data;
using AppData = main.AppData;

namespace form
{
	// GameForm: エリア (区画) と道の状態、エリアの配置、発見、動物の印
	public partial class GameForm : MyFormBase
	{
		// 道・エリアのマップ
		public static int[][] roadMap_ = MakeFilledMap(-1);
		public static int[][] afterSetMap_ = MakeFilledMap(-1);
		public static int[][] areaProductIdMap_ = MakeFilledMap(-1);
		public static int[][][] areaPopMap_ = JTool.MakeArray<int[][][]>(new int[] { 60, 60, 4 });
		public static bool[][] keepOutArea_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static int[][][] woodMap_ = JTool.MakeArray<int[][][]>(new int[] { 60, 60, 2 });
		public static bool[][] settableMap_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static int[][] areaHutiMap_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] areaHutiMapDepth_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] tempAreaTopKind_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] tempAreaTopHuti_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });
		public static int[][] tempAreaTopDepth_ = JTool.MakeArray<int[][]>(new int[] { 60, 60 });

		// エリアの一覧
		// allAreaParam_ の一つ: [0]:生産物ID [1]:品質 [2]:人気 [3]:運動 [4]:自然 [5]:娯楽 [6]:快適 [9]:経過 [10]:景観
		public static Vector<int[]> allAreaParam_ = new Vector<int[]>();
		/// <summary>
		/// Has 11 slots, which matches indices 0 to 10 of an allAreaParam_ entry.
		/// </summary>
		public static int[] tempAreaParam_ = new int[11];
		public static int[] areaParamMax_ = new int[6];
		// { 生産物ID, 起点のX, 起点のY } (起点は画面上の位置)
		public static Vector<int[]> areaStartPos_ = new Vector<int[]>();
		public static Vector<int> nowExistAreaProductId_ = new Vector<int>();
		public static int[] allAreaAmountList_ = new int[0];
		public static int areaProductId = -1;

		// エリアを置く時の状態
		public static bool areaReflect_ = false;
		public static int cantSetArea_ = -1;
		// エリアの置き換え (旧エリアの種類と起点、載っていた施設 { x, y, 施設ID, 向き })
		public static int oldAreaKind_ = -1;
		public static int[] oldAreaPosStart_ = new int[] { 9999, -9999 };
		public static bool[][] oldAreaExist_ = JTool.MakeArray<bool[][]>(new int[] { 60, 60 });
		public static Vector<int[]> tReplaceData_ = new Vector<int[]>();

		//エリアを置き換えている途中か
		public static bool CheckNowReplaceArea()
		{
			// A value of -1 means no replacement is in progress; any other value is the kind of
			// the area being replaced.
			return oldAreaKind_ != -1;
		}

		//マップの中か
		public static bool CheckInnerMap(int x, int y)
		{
			// Both axes run from 0 to 59, the size of every map above.
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return false;
			return true;
		}

		//エリアを (x, y) を起点 (区画の上) にして置く (RemoveAreaAction の逆)
		//地面はエリアの床にし、中の土地 (land) はその種類にする。中に入れないエリアの土地は立ち入り禁止
		//パラメータの計算と描き直しは呼ぶ側で行う
		public void SetAreaPos(int x, int y, int kind)
		{
			Area area = AppData.GetTargetArea(kind);
			int width = area.sizeW_;
			int height = area.sizeH_;
			int landX = area.land_x;
			int landY = area.land_y;
			int landW = area.land_w;
			int landH = area.land_h;
			// When reflected, the footprint is mirrored across the diagonal: width and height
			// swap, and so do the land rectangle's x/y and w/h, so a 3 by 2 area covers 2 by 3
			// cells.
			if (areaReflect_)
			{
				width = area.sizeH_;
				height = area.sizeW_;
				landX = area.land_y;
				landY = area.land_x;
				landW = area.land_h;
				landH = area.land_w;
			}

			// Each placed area takes the current counter as its id; the counter then wraps to 0
			// after MAX_VALUE - 1 instead of overflowing.
			int productId = areaProductId_;
			areaProductId_ = (areaProductId_ + 1) % JInteger.MAX_VALUE;

			// The footprint grows toward larger x and smaller y from the start cell: start (10,
			// 20) with width 2 and height 3 covers x 10 to 11 and y 20, 19, 18. Cells off the map
			// are skipped, so an area at the edge is clipped, not rejected.
			for (int tx = x; tx < x + width; tx++)
			{
				for (int ty = y; ty > y - height; ty--)
				{
					if (!CheckInnerMap(tx, ty)) continue;
					SetAreaKind(tx, ty, kind);
					areaProductIdMap_[tx][ty] = productId;

					// lx and ly are offsets inside the footprint; a cell is inner land only if the
					// area has a land kind (land_kind >= 0) and the offset falls inside the land
					// rectangle.
					int lx = tx - x;
					int ly = y - ty;
					bool inLand = area.land_kind >= 0 && lx >= landX && lx < landX + landW && ly >= landY && ly < landY + landH;
					int depth = GetPosDepth(tx, ty);
					// Only a cell whose top depth is 0 to 5 and holds a block gets a new floor;
					// the other cells still take the kind, the id and the keep-out mark.
					if (depth >= 0 && depth < 6 && allBlock_[tx][ty][depth] != null)
					{
						Block b = allBlock_[tx][ty][depth];
						int groundKind = area.GetGroundBlockId();
						if (inLand)
						{
							groundKind = area.land_kind;
						}
						// A negative ground kind leaves the block as it was.
						if (groundKind >= 0)
						{
							AppData.blockData_[groundKind].Copy(b);
							// Water blocks start full, and every other kind carries no water.
							if (groundKind == Block.KIND_WATER)
							{
								b.waterAmount_ = Block.WATER_AMOUNT_MAX;
							}
							else
							{
								b.waterAmount_ = 0;
							}
							b.SetImageSize();
						}
					}
					if (inLand && !area.enterInner_)
					{
						SetKeepOut(true, tx, ty);
					}
					AddUpdateDijkstraMapList(tx, ty);
				}
			}

			// The start point is stored in screen coordinates from the start cell's block; with no
			// block there, no start point is recorded, but the area is still listed and counted.
			Block startBlock = GetBlockPos(x, y);
			if (startBlock != null)
			{
				SetAreaStartPosProductId(productId, startBlock.GetQuaX(), startBlock.GetQuaY());
			}
			nowExistAreaProductId_.AddElement(productId);
			// allAreaAmountList_ starts with no entries, so it must already be sized past kind
			// when this runs.
			allAreaAmountList_[kind]++;
			areaAmountSum_++;
			if (area.IsAnimal())
			{
				MakeAnimalOKIcon(x, y, productId);
			}

			SeasonChange();
			updateAreaHutiFlag_ = true;
		}

		public static bool GetDiscoverArea(int id)
		{
			// Out-of-range ids read as undiscovered.
			if (id < 0 || id >= discoverAreaList_.Length) return false;
			return discoverAreaList_[id];
		}

		public static void SetDiscoverArea(int id)
		{
			if (id < 0 || id >= discoverAreaList_.Length) return;
			discoverAreaList_[id] = true;
		}

		//動物を置ける印を消す
		public static void DeleteAnimalOKIcon(int areaProductId)
		{
			// Walks backward so removals do not shift entries not yet visited; every marker with
			// this area id is removed, not just the first.
			for (int i = animalOkMass_.Size() - 1; i >= 0; i--)
			{
				if (animalOkMass_.ElementAt(i)[ANIMAL_OK_PID] == areaProductId)
				{
					animalOkMass_.RemoveElementAt(i);
				}
			}
		}

		//エリアの動物数の表示 (いる数/上限) を消す
		public static void DeleteAreaIcon(int areaProductId)
		{
			// Entry [0] holds the area's product id.
			for (int i = areaAnimalAmount_.Size() - 1; i >= 0; i--)
			{
				if (areaAnimalAmount_.ElementAt(i)[0] == areaProductId)
				{
					areaAnimalAmount_.RemoveElementAt(i);
				}
			}
		}

		//エリアに動物を出す (tagId は動物のタグ、birth なら生まれる演出をする)
		public static void MakeAnimal(int tagId, int x, int y, bool birth, int areaProductId)
		{
			Animal animalData = AppData.GetTargetAnimal(tagId);
			// Reads depthMap_[x][y], so x and y must be on the map.
			Animal a = new Animal(animalData.kind_, x, y, depthMap_[x][y], null);
			a.SetProductId();
			a.SetAreaProductId(areaProductId);
			if (birth)
			{
				a.SetBirth();
			}
			allAnimal_.AddElement(a);
		}
	}
}
