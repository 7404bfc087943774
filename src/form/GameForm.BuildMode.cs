/*
 * Handles the build side of the game form: bounds checks for the park, fence and water-edge masks,
 * buried items, placing facilities (chips) and areas, dragging a straight road, the build cursors,
 * and the overlays drawn in build mode. Terrain changes go through BlockUpdateOnce, which
 * recomputes the depth and derived maps at once and raises flags for the border, area-border and
 * settable-position data. SetChipAction and SetAreaAction read the placement state (nowSetChip_,
 * targetBlock_, placeBlock_, nowSetArea_) that the cursor and menu code fill in, and
 * InitBackToMain clears it. SetRoadEnd needs a start set earlier by SetRoadStart.
 */
using bririlin.unity.form;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;
using java.util;
using main;
using surface;
using Assets.Scripts.data;

namespace form
{
	// GameForm: マップ (柵・縁・埋蔵物)、設置の動作、カーソル、道、建設モードの描画
	public partial class GameForm : MyFormBase
	{
		//----------------------------------------------------------------
		// 範囲

		//園の中か (x は RESTRICT_AREA_X まで、y は RESTRICT_AREA_Y から)
		public static bool CheckInnerRestrictArea(int x, int y)
		{
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return false;
			// Both limits are inclusive; cells off the 60 by 60 map never count.
			return x <= RESTRICT_AREA_X && y >= RESTRICT_AREA_Y;
		}

		//開拓・掘削できる場所 (園の中で、開拓済みか、隣が開拓済み)
		public static bool IsKaitakuOK(int x, int y)
		{
			if (!CheckInnerRestrictArea(x, y)) return false;
			if (GetOpenMap(x, y)) return true;
			// Only the four side neighbours count, not diagonals.
			if (GetOpenMap(x - 1, y) || GetOpenMap(x + 1, y) || GetOpenMap(x, y - 1) || GetOpenMap(x, y + 1)) return true;
			// A failing check also sets the bottom hint, so any call that returns false changes
			// the message.
			SetReformString("開拓した土地の隣から広げてください", CONTEST_NEW_ALL, 0, 0);
			return false;
		}

		//----------------------------------------------------------------
		// 柵と縁

		public static void InitHutiMap()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					hutiMap_[i][j] = 0;
					// -1 marks a cell with no fence kind.
					hutiMapZSortKind_[i][j] = -1;
					waterHutiMap_[i][j] = 0;
				}
			}
		}

		//一番上のブロックの柵と水の縁から、通れない向き (8:+y 4:-x 2:-y 1:+x) を作る
		public static void UpdateHutiMap()
		{
			// The bits are 8 for fence_[0] (+y side), 4 for fence_[1] (-x), 2 for fence_[2] (-y)
			// and 1 for fence_[3] (+x); a block fenced on +y and +x gets 9.
			InitHutiMap();
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					Block b = GetTopBlock(i, j);
					if (b == null) continue;
					int huti = 0;
					if (b.fence_[0]) huti += 8;
					if (b.fence_[1]) huti += 4;
					if (b.fence_[2]) huti += 2;
					if (b.fence_[3]) huti += 1;
					hutiMap_[i][j] = huti;
					if (huti != 0) hutiMapZSortKind_[i][j] = b.hutiKind_;
					if (b.kind_ != Block.KIND_WATER) continue;
					// Water edges use the same bits, set where the neighbour's top is not water: a
					// water cell with land only on its -x side gets 4.
					int water = 0;
					if (!IsWaterTop(i, j + 1)) water += 8;
					if (!IsWaterTop(i - 1, j)) water += 4;
					if (!IsWaterTop(i, j - 1)) water += 2;
					if (!IsWaterTop(i + 1, j)) water += 1;
					waterHutiMap_[i][j] = water;
				}
			}
		}

		static bool IsWaterTop(int x, int y)
		{
			// Off-map neighbours count as water, so a pond at the map edge gets no edge on that
			// side.
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return true;
			Block b = GetTopBlock(x, y);
			return b != null && b.kind_ == Block.KIND_WATER;
		}

		//園の境に柵を立て直す (橋の柵はそのまま)
		public static void AdjustFence()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					Block b = GetTopBlock(i, j);
					// Bridges keep their own fences, and cells with no top block are skipped.
					if (b == null || b.CheckIsBridge()) continue;
					bool inner = CheckInnerRestrictArea(i, j);
					// A side is fenced only on a park cell whose neighbour on that side lies
					// outside the park, so any other fence on a non-bridge top block is cleared.
					b.fence_[0] = inner && !CheckInnerRestrictArea(i, j + 1);
					b.fence_[1] = inner && !CheckInnerRestrictArea(i - 1, j);
					b.fence_[2] = inner && !CheckInnerRestrictArea(i, j - 1);
					b.fence_[3] = inner && !CheckInnerRestrictArea(i + 1, j);
				}
			}
			UpdateHutiMap();
		}

		//一番上のブロック (ブロックが無ければ null)
		static Block GetTopBlock(int x, int y)
		{
			int z = GetPosDepth(x, y);
			// A depth outside 0 to 5 counts as no block.
			if (z < 0 || z >= 6) return null;
			return allBlock_[x][y][z];
		}

		//----------------------------------------------------------------
		// 埋蔵物

		//地面にアイテムを埋める (マップの決まった物と、たまに出てくる物)
		public static void AllBlockBuryItem()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					Block b = GetTopBlock(i, j);
					// A block that already holds an item keeps it, so a later call only fills
					// empty cells.
					if (b == null || b.buryItem_ != null) continue;
					// buryItemTemp_ is indexed [y][x], the other way round from the block arrays.
					int kind = buryItemTemp_[j][i];
					if (kind <= 0)
					{
						// Where the map has no fixed item, only unopened park cells can get a
						// random one, and only when AppData.Random(30) returns 0.
						if (!CheckInnerRestrictArea(i, j) || GetOpenMap(i, j)) continue;
						if (AppData.Random(30) != 0) continue;
						kind = GetCulcBuryItem();
					}
					// If GetCulcBuryItem gives 0 or less, no item is buried.
					if (kind <= 0) continue;
					b.buryItem_ = new Item(kind, i, j, GetPosDepth(i, j));
				}
			}
		}

		//----------------------------------------------------------------
		// 地形が変わった後

		public static void BlockUpdateOnce()
		{
			// The first three steps run now; the three flags mark border, area-border and
			// settable-position data to be rebuilt from them.
			CulcDepthTopKindMap();
			MakeVariousMapAll();
			CulcAllBlockStatus();
			updateHutiFlag_ = true;
			updateAreaHutiFlag_ = true;
			culcSettablePosFlag_ = true;
		}

		//施設の効果の範囲を計算し直す
		public static void CulcChipAffMap()
		{
			CulcDiscoverUp();
			CulcQualityUp();
		}

		//園の水のきれいさ (水のある場所の清潔さの平均)
		public static int CulcWaterQua()
		{
			float sum = 0f;
			int count = 0;
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (!CheckInnerRestrictArea(i, j)) continue;
					if (GetPointWaterAmount(i, j) <= 0) continue;
					sum += cleanMap_[i][j];
					count++;
				}
			}
			if (count == 0) return 0;
			// Averages cleanMap_ over park cells that have water and adds one for every ten such
			// cells: 25 cells summing to 1500 give 60 + 2 = 62. A park with no water gives 0.
			return (int)(sum / count) + count / 10;
		}

		//----------------------------------------------------------------
		// 設置

		public static void SetPlaceBlock(Block b)
		{
			if (b == null)
			{
				placeBlock_ = null;
				return;
			}
			if (placeBlock_ == null)
			{
				// The same holder object is reused; only b's position and array indices are copied
				// into it, so later changes to b's fields do not move it.
				placeBlock_ = new Block();
			}
			placeBlock_.x_ = b.x_;
			placeBlock_.y_ = b.y_;
			placeBlock_.z_ = b.z_;
			placeBlock_.arrayX_ = b.arrayX_;
			placeBlock_.arrayY_ = b.arrayY_;
			placeBlock_.arrayZ_ = b.arrayZ_;
		}

		//選んでいる施設を置く
		public void SetChipAction()
		{
			if (nowSetChip_ == null) return;
			int x = (int)nowSetChip_.x_;
			int y = (int)nowSetChip_.y_;
			// A target block, when set, overrides the selected chip's own position.
			if (targetBlock_ != null)
			{
				x = (int)targetBlock_.x_;
				y = (int)targetBlock_.y_;
			}
			Chip c = new Chip(nowSetChip_.kind_, x, y);
			c.constFinish_ = true;
			c.dir_ = nowSetChip_.dir_;
			c.SetSize();
			// 建設で置くとき: 置けない所には置かず、移動なら元の施設をどけ (RemoveChip は移動中は返さない)、
			// そうでなければ持っている施設を 1 つ使う (撤去の RemoveChip が 1 つ返す)
			if (menuMode_ == 1 && targetBlock_ != null)
			{
				// エリアの置き換えでは、エリアと一緒に戻した施設を置き直す
				if (!CheckNowReplaceArea() && !CheckChipSet(nowSetChip_, targetBlock_)) return;
				if (IsReplaceNow())
				{
					for (int i = 0; i < allChips_.Size(); i++)
					{
						// Only the first chip with the matching product id is removed.
						if (allChips_.ElementAt(i).productId_ == replaceChipPID_)
						{
							RemoveChip(allChips_.ElementAt(i));
							break;
						}
					}
					replaceChipPID_ = -1;
					select_ = -1;
				}
				else if (!SubHaveChip(c.kind_))
				{
					return;
				}
			}
			// Outside build mode (menuMode_ not 1) or with no target block, the chip is added
			// without the placement check or using a held chip.
			allChips_.AddElement(c);
			SetCantSetChip(c);
			AddUpdateDijkstraMapList(c);
			CulcChipAffMap();
			countExistChipFlag_ = true;
			culcSettablePosFlag_ = true;
			apdat_.AddEffectSetBlock(c.GetQuaX(), c.GetQuaY());
			apdat_.PlaySe(10);
		}

		//選んでいるエリアを置く
		public void SetAreaAction()
		{
			if (placeBlock_ == null || nowSetArea_ < 0) return;
			// Nothing is placed while setAreaNG_ is set or cantSetArea_ is not -1.
			if (setAreaNG_ || cantSetArea_ != -1) return;
			int x = (int)placeBlock_.x_;
			int y = (int)placeBlock_.y_;
			if (CheckNowReplaceArea())
			{
				// A replacement finishes through EndReplaceArea, and none of the recalculation
				// below runs here.
				EndReplaceArea(x, y);
				return;
			}
			// SetAreaPos leaves recalculation to its caller, so it follows in this order: area
			// parameters, offscreen reset, terrain update, chip effect ranges.
			SetAreaPos(x, y, nowSetArea_);
			CulcAllAreaParam();
			ResetOffscreenAll(5);
			BlockUpdateOnce();
			CulcChipAffMap();
			apdat_.AddEffectSetBlock(placeBlock_.GetQuaX(), placeBlock_.GetQuaY());
			apdat_.PlaySe(10);
		}

		//----------------------------------------------------------------
		// 道

		public void SetRoadStart(int x, int y)
		{
			setRoadStartX_ = x;
			setRoadStartY_ = y;
			InitTargetRectBlock();
			// The start is stored even when off the map, but a cell is marked only when it is on
			// the map.
			if (x < 0 || y < 0 || x >= 60 || y >= 60) return;
			targetBlockRectTemp_[x][y] = true;
		}

		//開始地点から縦か横の一直線を道の範囲にする
		public void SetRoadEnd(int x, int y)
		{
			setRoadEndX_ = x;
			setRoadEndY_ = y;
			// With no start set, only the end is stored.
			if (setRoadStartX_ < 0 || setRoadStartY_ < 0) return;
			InitTargetRectBlock();
			// An end off the map shows just the start cell, and needSetRoadDig keeps its earlier
			// value.
			if (x < 0 || y < 0 || x >= 60 || y >= 60)
			{
				targetBlockRectTemp_[setRoadStartX_][setRoadStartY_] = true;
				return;
			}
			int endX = x;
			int endY = y;
			int diffX = System.Math.Abs(endX - setRoadStartX_);
			int diffY = System.Math.Abs(endY - setRoadStartY_);
			// The longer axis wins and ties go to x: start (5, 5) and end (9, 7) give diffX 4 >=
			// diffY 2, so the road covers (5, 5) to (9, 5), 5 cells, and needSetRoadDig becomes 5.
			if (diffX >= diffY)
			{
				endY = setRoadStartY_;
			}
			else
			{
				endX = setRoadStartX_;
			}
			int sx = System.Math.Min(setRoadStartX_, endX);
			int ex = System.Math.Max(setRoadStartX_, endX);
			int sy = System.Math.Min(setRoadStartY_, endY);
			int ey = System.Math.Max(setRoadStartY_, endY);
			int count = 0;
			for (int i = sx; i <= ex; i++)
			{
				for (int j = sy; j <= ey; j++)
				{
					targetBlockRectTemp_[i][j] = true;
					count++;
				}
			}
			needSetRoadDig = count;
		}

		//----------------------------------------------------------------
		// カーソル

		public void SetCursorDrawFrame(int frame)
		{
			cursorDrawFrame_ = frame;
		}

		public void SetTouchCursorDrawFrame(int frame)
		{
			touchCursorDrawFrame_ = frame;
		}

		//触ってもカメラが動くだけの時
		public static bool IsCameraScrollOnly()
		{
			return souhyouNow_ || showSouhyou_ || cameraAutoScrollOn_;
		}

		//建設のメニューからメイン画面に戻る
		public void InitBackToMain()
		{
			// Clearing nowSetChip_ and nowSetArea_ makes SetChipAction and SetAreaAction do
			// nothing until a new selection is made.
			buildSelect_ = -2;
			menuMode_ = 0;
			tabChipSelect_ = 0;
			nowSetChip_ = null;
			nowSetBlock_ = null;
			nowSetArea_ = -1;
			targetBlockTemp_ = null;
			targetChipTemp_ = null;
			preSelect_ = -1;
			readyValue_ = -1;
			tempChipDir_ = 3;
			replaceChipDir_ = -1;
			InitTargetRectBlock();
			SetStateSoftLabel(1);
		}

		public void DrawCursor(Graphics g)
		{
			// The frame counter drops by one on each call; the cursor shows while it is positive,
			// while showCursorFlag_ is set, or in any menu mode other than 0. targetBlock_ takes
			// precedence over cursorBlock_.
			if (cursorDrawFrame_ > 0) cursorDrawFrame_--;
			Block b = targetBlock_;
			if (b == null) b = cursorBlock_;
			if (b == null) return;
			if (!showCursorFlag_ && cursorDrawFrame_ <= 0 && menuMode_ == 0) return;
			int depth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
			// Inserted at depth + 11, one step past the +10 that InsertLandCursor uses.
			apdat_.InsertGameObject(AppData.GAMEOBJ_CURSOR, 0, depth + 10 + 1, 0, 0, b.GetQuaX() - (int)camX_, b.GetQuaY() - (int)camY_);
		}

		public void DrawTouchCursor(Graphics g)
		{
			// The counter still counts down, but the drawing here depends only on touchChip_.
			if (touchCursorDrawFrame_ > 0) touchCursorDrawFrame_--;
			Chip c = touchChip_;
			if (c == null) return;
			int depth = c.CulcDepth() + AdditionalDepth((int)c.z_);
			apdat_.InsertGameObject(AppData.GAMEOBJ_CHIP_INFO, 0, depth + 20, 0, 0, c.GetQuaX() - (int)camX_, c.GetQuaY() - (int)camY_);
		}

		//卵を置ける場所に印を出す
		public void DrawEggSetableCursor(Graphics g, int camX, int camY)
		{
			if (!nowSetChallengeEgg_) return;
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					// An egg mark needs both the challenge position check and the egg check to
					// pass.
					if (!IsSetChallengeOK(i, j) || !CheckSetEggOk(i, j)) continue;
					InsertLandCursor(i, j, camX, camY);
				}
			}
		}

		//苗木を植えられる場所に印を出す
		public void DrawNaegiSetableCursor(Graphics g, int camX, int camY)
		{
			if (!nowSetChallengeNaegi_) return;
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (!IsSetChallengeOK(i, j)) continue;
					Block b = GetTopBlock(i, j);
					if (b == null || !b.IsNaegiEnable()) continue;
					InsertLandCursor(i, j, camX, camY);
				}
			}
		}

		void InsertLandCursor(int x, int y, int camX, int camY)
		{
			Block b = GetTopBlock(x, y);
			if (b == null) return;
			int depth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
			apdat_.InsertGameObject(AppData.GAMEOBJ_CURSOR_LAND, 0, depth + 10, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
		}

		//柵のあるブロックを人や動物と前後させて描く
		public void DrawZSortHuti(Graphics g, int camX, int camY)
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (hutiMap_[i][j] == 0) continue;
					Block b = GetTopBlock(i, j);
					if (b == null) continue;
					int depth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
					// The id packs the cell as z*3600 + y*60 + x: x 5, y 2, z 1 gives 3725.
					int id = b.arrayZ_ * 60 * 60 + j * 60 + i;
					apdat_.InsertGameObject(AppData.GAMEOBJ_BLOCK, id, depth, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
				}
			}
		}

		//----------------------------------------------------------------
		// 描画

		//道を引くのに必要な掘りポイント
		public void DrawSetRoadNeedCoin(Graphics g, int x, int y, int need)
		{
			int font = 29;
			// 足りない間は決定できない (足りれば、前に足りなかった道も引ける)
			cantSelectCursor_ = GetDigPower() < need;
			if (cantSelectCursor_)
			{
				font = 84;
			}
			apdat_.resGame_.DrawSeb(g, x - 5, y - DIG_DRAW_Y, 38, 0);
			apdat_.DrawNumImage(g, font, need, x + 2, y - SAVE_DATA_EX_19, 2);
		}

		//建設モードの毎フレームの処理と描画
		public void DrawBuildLoop(Graphics g)
		{
			DrawBuildLoop(g, false);
		}

		public void DrawBuildLoop(Graphics g, bool road)
		{
			if (road)
			{
				// Each prompt is set only while its end is unset; once both ends are set the
				// message is left as it is. Road mode returns before any build-menu handling.
				if (setRoadStartX_ < 0 || setRoadStartY_ < 0)
				{
					SetReformString("道を引き始める所をタッチしてください", 0, CONTEST_NEW_ALL, 0);
				}
				else if (setRoadEndX_ < 0 || setRoadEndY_ < 0)
				{
					SetReformString("ドラッグして道を引いてください", 0, CONTEST_NEW_ALL, 0);
				}
				DrawBuildBottomInfoSmall(g);
				return;
			}
			if (menuMode_ != 1) return;
			// With a chip and a target, cantSelectCursor_ follows CheckChipSet on each call;
			// otherwise it keeps its last value.
			if (nowSetChip_ != null && targetBlockTemp_ != null)
			{
				if (CheckChipSet(nowSetChip_, targetBlockTemp_))
				{
					SetReformString("ここに設置しますか？", 0, CONTEST_NEW_ALL, 0);
					cantSelectCursor_ = false;
				}
				else
				{
					cantSelectCursor_ = true;
				}
			}
			if (buildSelect_ <= 0)
			{
				DrawBuildBottomInfoSmall(g);
			}
		}

		//建設モードの下の案内 (small なら一行だけ)
		public static void DrawBuildBottomInfoContent(Graphics g, bool small)
		{
			// Nothing is drawn while the hint is empty; the bar is 18 pixels for one line or 34
			// with the chip line, and sits at the bottom of height_.
			if (reformString_.Length == 0) return;
			int h = small ? 18 : 34;
			int y = height_ - h;
			g.SetColor(0, 0, 0);
			g.FillRect(0, y, 240, h);
			g.SetFont(font12px_);
			g.SetColor(reformColor_[0], reformColor_[1], reformColor_[2]);
			g.DrawString(reformString_, 120, y + 3, 2);
			if (!small && nowSetChip_ != null)
			{
				g.SetFont(font10px_);
				g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
				// Shows the selected chip's name and how many of that kind are held.
				g.DrawString(nowSetChip_.name_ + " × " + haveChipAll_[nowSetChip_.kind_], 120, y + 19, 2);
				g.SetFont(font12px_);
			}
		}

		//触っているお客さんの名前とレベル
		public void DrawBottomHumanInfo(Graphics g)
		{
			// Drawn only on the main screen (menuMode_ 0) with nothing selected.
			if (touchHuman_ == null || menuMode_ != 0 || select_ >= 0) return;
			int y = height_ - 66 - 20;
			g.SetColor(0, 0, 0);
			g.FillRect(0, y, 240, 18);
			g.SetFont(font12px_);
			g.SetColor(CONTEST_NEW_ALL, CONTEST_NEW_ALL, CONTEST_NEW_ALL);
			g.DrawString(touchHuman_.GetName(), 6, y + 3);
			g.DrawString("Lv" + touchHuman_.GetLv(), 234, y + 3, 4);
		}

		//建設リストのスクロールの位置
		public void DrawTouchBar(Graphics g)
		{
			if (buildSelect_ <= 0 || menuMode_ != 1) return;
			int barY = height_ - BUILD_BOTTOM_LIST_HEIGHT + GetBottomRaise() - 6;
			g.SetColor(60, 60, 60);
			g.FillRect(0, barY, 240, 4);
			// The scroll offset is divided by 4 and clamped so the TOUCH_BAR_AREA-wide thumb stays
			// within the 240-pixel bar; before clamping, a scroll of 400 gives 100.
			int pos = makeInfoScroll_ / 4;
			if (pos < 0) pos = 0;
			if (pos > 240 - TOUCH_BAR_AREA) pos = 240 - TOUCH_BAR_AREA;
			g.SetColor(CONTEST_NEW_ALL, 200, 32);
			g.FillRect(pos, barY, TOUCH_BAR_AREA, 4);
		}

		//評判で園の値が上がっている時の上がる量
		public void DrawParkUpEff(Graphics g)
		{
			if (!souhyouNow_) return;
			int[] vals = new int[] { nowAddSportAll_, nowAddNatureAll_, nowAddFunAll_, nowAddComfortAll_ };
			for (int i = 0; i < vals.Length; i++)
			{
				if (vals[i] <= 0) continue;
				// Rows are 14 pixels apart from y 48; each one rises up to 4 pixels as
				// drawSouhyouFrame_ cycles through 20 frames, then drops back.
				int y = 48 + i * 14 - (drawSouhyouFrame_ % 20) / 4;
				apdat_.DrawNumImage(g, 29, vals[i], 232, y, 4);
			}
		}

		//掘りポイント・メダルが増えた時にしばらく表示する
		public void DrawNowUpEff(Graphics g)
		{
			// The counter drops by one on each call and stops at 1; rise = (80 - showDigPower_) /
			// 8, so a counter of 40 lifts the numbers 5 pixels.
			if (showDigPower_ <= 1) return;
			showDigPower_--;
			int rise = (80 - showDigPower_) / 8;
			apdat_.resCom_.DrawSeb(g, 150, 30 - rise, 243);
			apdat_.DrawNumImage(g, 29, GetDigPower(), 234, 37 - rise, 4);
			apdat_.DrawNumImage(g, 29, GetWanpakuMedal(), 234, 52 - rise, 4);
		}
	}
}
