/*
 * Runs GameForm's life cycle. Init loads the game-screen resources and creates the offscreen
 * buffer only when they are missing, then rebuilds derived map data. Update advances one frame.
 * Draw renders the offscreen and then the form's own layer. Update always counts the frame and
 * recharges ground, but it returns early when another form is on top, so input, time, creatures
 * and autosave run only while this form is in front. The file also handles area moves:
 * CulcCantSetArea returns a reason code, and StartReplaceArea and EndReplaceArea bracket moving an
 * area that is already placed.
 */
using bririlin.unity.form;
using bririlin.unity.io;
using bririlin.unity.ui;
using data;
using game;

namespace form
{
	// GameForm のフレーム: 開始 (Init)、毎フレームの進行 (Update)、描画 (Draw)
	public partial class GameForm : MyFormBase
	{
		public override bool Init()
		{
			base.Init();
			FirstInit();
			// Loaded only when null, so the resource manager is kept across later Init calls.
			if (apdat_.resGame_ == null)
			{
				// 記録 8 はゲーム画面の絵 (RecordStoreResume が読み直すのと同じ)
				apdat_.resGame_ = new ResourceManager(null, null, null, null, null, null, null).SetRecordNameBits(0);
				apdat_.resGame_.Load(RecordStore.ReadRecord(1, 8), 3);
			}
			// Created only once; later Init calls reuse the existing buffer.
			if (offscreen_ == null)
			{
				offscreen_ = new Offscreen(GetGameWidth(), GetGameHeight());
			}
			InitConstMapAll();
			ResetOffscreenAll();
			BlockUpdateOnce();
			CulcChipAffMap();
			InitBackToMain();
			oldEx = int.MaxValue; // the list's last touch (the park form is kept from park to park)
			SetCameraLimit();
			return true;
		}

		public override bool Update()
		{
			base.Update();
			// Counted even when this form is not on top; the counter is also passed to
			// ProgressTime.
			tempFrame_++;
			UpdateRechargeGround();
			// When another form is frontmost, nothing after this point runs this frame.
			if (!apdat_.IsTopForm(this))
			{
				return true;
			}
			UpdateWorldUseChip();
			nowSlideDone_ = false; // the build list slides once a frame (GameForm.Touch.cs), as the sub forms' lists do
			// Because this is an if/else-if, a key-22 press while drawing a road only cancels the
			// road; leaving build mode needs a second press.
			if (canvas_.CheckKeyPulse(1 << 22) && setRoadModeVal_ >= 0)
			{
				// 道を引くのをやめて建設の一覧 (道・ｴﾘｱ) に戻る
				setRoadModeVal_ = nowSetRoadKind_ = -1;
				SetRoadStart(-1, -1);
				SetRoadEnd(-1, -1);
				InitReformString();
				ToBuildMode();
				// Set after ToBuildMode, so this tab is the one that stays selected.
				tabChipSelect_ = 6;
			}
			else if (canvas_.CheckKeyPulse(1 << 22) && menuMode_ == 1)
			{
				ModoruFromBuild();
			}
			if (canvas_.CheckKeyPulse(1 << 21) && menuMode_ == 1 && nowSetChip_ != null && !nowSetChip_.cantReflect_)
			{
				// Only 3 gives 2; any other value gives 3. So the direction toggles between 3 and
				// 2, and a value such as 0 becomes 3.
				tempChipDir_ = tempChipDir_ == 3 ? 2 : 3;
			}
			SortBuildList();
			// 建設: 選んだ施設を、触った所かカーソルの所に仮に置く (置く処理は nowSetChip_ を動かして置く)
			if (menuMode_ == 1 && buildSelect_ == 2 && tabChipSelect_ < 4 && select_ >= 0 && nowSetArea_ == -1 && (nowSetChip_ == null || nowSetChip_.kind_ != select_))
			{
				Block b = targetBlock_ != null ? targetBlock_ : cursorBlock_;
				if (b != null)
				{
					// The chosen block is written back, so on later frames the preview keeps using
					// this block instead of following the cursor.
					targetBlock_ = b;
					nowSetChip_ = new Chip(select_, b.arrayX_, b.arrayY_);
					nowSetChip_.dir_ = tempChipDir_;
				}
			}
			// One-shot request: cleared before the lists are rebuilt, so the rebuild runs once per
			// request.
			if (countExistChipFlag_)
			{
				countExistChipFlag_ = false;
				MakeExistChipList();
				CulcExistChipKindAmount();
			}
			// && binds tighter than ||, so this reads (wait > 0 && --wait == 0) || flag. With a
			// wait of 3, the recalculation runs on the third frame. The decrement still happens
			// when the flag is also set.
			if (culcSettablePosWait_ > 0 && --culcSettablePosWait_ == 0 || culcSettablePosFlag_)
			{
				culcSettablePosFlag_ = false;
				CulcSetablePos();
			}
			if (invalidReplace_ >= 0)
			{
				// Counts down to -1 and then stops; a value of 0 becomes -1 and is no longer
				// decremented.
				invalidReplace_--;
			}
			// When timeControl_ is 1, no time passes. Otherwise ProgressTime runs once for each
			// game-speed step; speed 3 runs it three times and speed 0 not at all.
			if (timeControl_ != 1)
			{
				for (int i = 0; i < saveDataEx_[SAVE_DATA_EX_GAMESPEED]; i++)
				{
					ProgressTime(0, tempFrame_);
				}
			}
			UpdateFever();
			// the dig button digs one block with the shovel (tool 0), or sets off the chosen bomb (tools 1-4: compItem 0-3, small/large, rare)
			int bombSize = nowSelectDigTool_ % 2 == 1 ? 3 : 5;
			if (nowSelectDigTool_ == 0) DigAction(); else DoBomb(bombSize, bombSize, nowSelectDigTool_ >= 3);
			CheckEventFlag();
			UpdateSouhyou();
			UpDateInfoItemList();
			GenerateCloud();
			// The deletion checks run only after all four update loops, so this method does not
			// shrink the lists while it is walking them.
			for (int i = 0; i < allHumans_.Size(); i++)
			{
				allHumans_.ElementAt(i).Update();
			}
			for (int i = 0; i < allAnimal_.Size(); i++)
			{
				allAnimal_.ElementAt(i).Update();
			}
			for (int i = 0; i < dangeonTools_.Size(); i++)
			{
				dangeonTools_.ElementAt(i).Update();
			}
			for (int i = 0; i < dangeonItems_.Size(); i++)
			{
				dangeonItems_.ElementAt(i).Update();
			}
			DeleteHumanCheck();
			CheckAllAnimalDelete();
			CheckAllDToolDelete();
			CheckAllItemDelete();
			CheckAllHumanPos();
			CheckAllAnimalPos();
			CheckAllChipPos();
			CheckAllItemPos();
			CheckAllDtoolPos();
			if (autoSave_)
			{
				// Cleared before saving, so one request gives one save.
				autoSave_ = false;
				apdat_.SaveGame(true);
			}
			return true;
		}

		// エリアを置けない理由 (DrawSetArea の文言の番号)、置けるときは -1
		public static int CulcCantSetArea(int pX, int pY, int width, int height)
		{
			// The depth of the start cell is the reference: every covered cell must have the same
			// depth, or the result is reason 5.
			int depth = GetPosDepth(pX, pY);
			// Covers x from pX rightward and y from pY downward. For width 2 and height 3 at (10,
			// 20), that is x 10 and 11 and y 20, 19 and 18. The first failing check decides the
			// returned code.
			for (int x = pX; x < pX + width; x++)
			{
				for (int y = pY; y > pY - height; y--)
				{
					if (!CheckInnerRestrictArea(x, y) || x < 0 || y < 0 || x >= 60 || y >= 60) return 3;
					if (GetAreaKind(x, y) != -1 && !IsOldArea(x, y)) return 0;
					if (GetPointWaterAmount(x, y) > 0) return 1;
					if (!GetOpenMap(x, y)) return 2;
					Chip c = GetPosChip(x, y);
					if (c != null && !IsOldArea((int)c.x_, (int)c.y_)) return 4;
					if (GetPosDepth(x, y) != depth) return 5;
					// Being next to another area is allowed when a neighbour belongs to the area
					// being replaced, so the moved area can sit beside its old spot.
					bool nextToOld = IsOldArea(x - 1, y) || IsOldArea(x + 1, y) || IsOldArea(x, y - 1) || IsOldArea(x, y + 1);
					if (CheckAreaNextToArea(x, y) && !nextToOld) return 6;
				}
			}
			return -1;
		}

		// 置き換え中のエリアが元あったマス (重なり・隣接はそのエリアとなら構わない)
		private static bool IsOldArea(int x, int y)
		{
			// Always false when no replacement is in progress or the cell is off the 60×60 map.
			return CheckNowReplaceArea() && x >= 0 && y >= 0 && x < 60 && y < 60 && oldAreaExist_[x][y];
		}

		// 置いてあるエリアの置き換えを始める: 元のエリアとその上の施設を覚える
		public void StartReplaceArea(int x, int y)
		{
			int productId = GetAreaProductId(x, y);
			// A negative product id means there is no area here, and no replacement state is
			// changed.
			if (productId < 0)
			{
				return;
			}
			oldAreaKind_ = GetAreaKind(x, y);
			// エリアの起点は左 (x が最小) の、上 (y が最大) のマス
			oldAreaPosStart_[0] = 60;
			oldAreaPosStart_[1] = -1;
			tReplaceData_.RemoveAllElements();
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					// Every cell is rewritten, so flags left by an earlier replacement are
					// cleared.
					oldAreaExist_[i][j] = areaProductIdMap_[i][j] == productId;
					if (oldAreaExist_[i][j])
					{
						oldAreaPosStart_[0] = System.Math.Min(oldAreaPosStart_[0], i);
						oldAreaPosStart_[1] = System.Math.Max(oldAreaPosStart_[1], j);
					}
					Chip c = oldAreaExist_[i][j] ? GetPosChip2(i, j) : null;
					if (c != null)
					{
						// Each cell that has a chip is saved as {x, y, kind, dir}.
						tReplaceData_.AddElement(new int[] { i, j, c.kind_, c.dir_ });
					}
				}
			}
			// Puts the form into area placement with the old area's kind.
			nowSetArea_ = oldAreaKind_;
		}

		// 置き換えたエリアを新しい位置に置いて、置き換えを終える
		public void EndReplaceArea(int x, int y)
		{
			// ReplaceAreaActionEnd は施設を置くマスを targetBlock_ に書く: 地図のブロックでなく作業用のものに
			Block target = targetBlock_;
			targetBlock_ = new Block();
			ReplaceAreaActionEnd(x, y);
			// The original target block is restored after the work block has received the
			// placement.
			targetBlock_ = target;
			oldAreaKind_ = -1;
			// Reset to far-off values, so no real cell counts as the old area's origin.
			oldAreaPosStart_[0] = 9999;
			oldAreaPosStart_[1] = -9999;
			tReplaceData_.RemoveAllElements();
			nowSetArea_ = 1;
		}

		public override void Draw(Graphics g)
		{
			// Nothing is drawn until Init has created the offscreen buffer.
			if (offscreen_ == null)
			{
				return;
			}
			RenderGameScreen(g, offscreen_);
			_draw(g);
			// The time-control button is drawn only when this form is frontmost and no menu is
			// open.
			if (apdat_.IsTopForm(this) && menuMode_ == 0)
			{
				DrawControlTimeButton(g);
			}
		}
	}
}
