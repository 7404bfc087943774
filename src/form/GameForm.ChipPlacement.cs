/*
 * Draws the time-of-day backdrop and the placement overlay for the chip being set. Also maintains
 * the shared 60×60 grids that decide where chips may go. InitCanSetChip resets the static
 * canSetChip_ flags, SetCantSetChip clears them over a chip's footprint and SetCanSetChipTrue
 * restores them. CheckChipSet and GetCheckCanSetChip read these flags with depthMap_, allBlock_
 * and water amounts, then either accept a position or post a message through SetReformString.
 * DrawSetChipArea queues shadow, effect-range, sprite and count objects through
 * apdat_.InsertGameObject, and DrawMenuBuild turns the confirm button's setChipFrame_ counter into
 * the set, area or remove action. In the placement methods a footprint spans columns x to x+w−1
 * and rows y down to y−h+1.
 */
namespace form
{
	using main;
	using apdat_ = main.AppData;

	using bririlin.unity.ui;
	using bririlin.unity.util;
	using bririlin.unity.io;

	using data;
	using bririlin.unity.form;

	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Paints a flat fill, then up to two blended overlay layers whose weight follows
		/// apdat_.GetTime(), read as seconds since it is compared with multiples of 3600. Each
		/// layer is three copies of one sprite at x 0, 80 and 160 across the 240-wide view. They
		/// are drawn with SetRenderMode(1, a, CONTEST_NEW_ALL − a), so the two weights sum to
		/// CONTEST_NEW_ALL, and SetRenderMode() then resets the mode.
		/// </summary>
		public void DrawBackGround(Graphics g)
		{
			// Image expansion is zero for the whole GL block and is set back to 0.2f on the last
			// line.
			Graphics.SetImageExpand(0.0f);

			g.BeginGLRender(true);
			surface.GameView gv = surface.GameView.GetInstance();

			int time = apdat_.GetTime();

			int nowHour = time / 3600;
			g.SetColor(0xe9, CONTEST_NEW_ALL, 0xfe);
			g.FillRect(0, 0, 240, height_ / 2);
			g.SetColor(0xe9, CONTEST_NEW_ALL, 0xfe);
			g.FillRect(0, height_ / 2, 240, height_ / 2);

			// From 50400 (14 × 3600) on, sprite 252 fades in at one step per 100 seconds, capped
			// at CONTEST_NEW_ALL; for example, time 55400 gives phase 5000 and weight 50 before
			// the cap.
			if (time >= 50400)
			{
				int phase = time - (50400);
				int cloudKeshiPercent = phase / 100;
				if (cloudKeshiPercent > CONTEST_NEW_ALL)
				{
					cloudKeshiPercent = CONTEST_NEW_ALL;
				}
				g.SetRenderMode(1, cloudKeshiPercent, CONTEST_NEW_ALL - cloudKeshiPercent);
				apdat_.resCom_.DrawSeb(g, 0, 0, 252);
				apdat_.resCom_.DrawSeb(g, 80, 0, 252);
				apdat_.resCom_.DrawSeb(g, 160, 0, 252);
				g.SetRenderMode();
			}
			else
			if (time < 3600 * 6)
			{
				// 午前 0 時から徐々に雲を消していく
				int phase = time - (86400 - 24 * 3600);
				// The offset 86400 − 24 × 3600 is zero, so phase equals time; the weight falls one
				// step per 200 seconds from CONTEST_NEW_ALL and stops at 0, so time 4000 gives
				// CONTEST_NEW_ALL − 20. Between 21600 and 50400 neither branch draws sprite 252.
				int cloudKeshiPercent = CONTEST_NEW_ALL - phase / 200;
				if (cloudKeshiPercent < 0)
				{
					cloudKeshiPercent = 0;
				}
				g.SetRenderMode(1, cloudKeshiPercent, CONTEST_NEW_ALL - cloudKeshiPercent);
				apdat_.resCom_.DrawSeb(g, 0, 0, 252);
				apdat_.resCom_.DrawSeb(g, 80, 0, 252);
				apdat_.resCom_.DrawSeb(g, 160, 0, 252);
				g.SetRenderMode();
			}

			// Sprite 77 is layered independently of sprite 252. Strictly between 7200 and 61200
			// its weight rises one step per 85 seconds, so time 15700 gives phase 8500 and weight
			// 100 before the clamp to 0..CONTEST_NEW_ALL.
			if (time > 3600 * 2 && time < 3600 * 17)
			{
				int phase = time - (3600 * 2);
				int nightPercent = phase / 85;

				if (nightPercent >= CONTEST_NEW_ALL)
				{
					nightPercent = CONTEST_NEW_ALL;
				}
				if (nightPercent <= 0)
				{
					nightPercent = 0;
				}
				g.SetRenderMode(1, nightPercent, CONTEST_NEW_ALL - nightPercent);
				apdat_.resCom_.DrawSeb(g, 0, 0, 77);
				apdat_.resCom_.DrawSeb(g, 80, 0, 77);
				apdat_.resCom_.DrawSeb(g, 160, 0, 77);
				g.SetRenderMode();
			}

			// From 61200 on, the weight starts at CONTEST_NEW_ALL and drops one step per 85
			// seconds, clamped to 0..CONTEST_NEW_ALL; at exactly 61200 only this branch applies,
			// since the previous one needs time below 61200.
			if (time >= 17 * 3600)
			{
				int phase = time - (17 * 3600);
				int nightPercent = CONTEST_NEW_ALL - phase / 85;
				if (nightPercent >= CONTEST_NEW_ALL)
				{
					nightPercent = CONTEST_NEW_ALL;
				}
				if (nightPercent <= 0)
				{
					nightPercent = 0;
				}
				g.SetRenderMode(1, nightPercent, CONTEST_NEW_ALL - nightPercent);
				apdat_.resCom_.DrawSeb(g, 0, 0, 77);
				apdat_.resCom_.DrawSeb(g, 80, 0, 77);
				apdat_.resCom_.DrawSeb(g, 160, 0, 77);
				g.SetRenderMode();
			}
			g.EndGLRender(false);
			Graphics.SetImageExpand(0.2f);
		}

		public void DrawConstMode(bririlin.unity.ui.Graphics g)
		{
			if (!constNow_)
			{
				return;
			}

			int drawX = (constX_ + constY_) * 28;
			int drawY = constY_ - constX_ + SAVE_DATA_EX_SUMMON_ANIMAL_SELECT;
		}

		// 置きたいエリアに施設を置けなくするフラグを立てる
		public static void SetCantSetChip(Chip c)
		{
			// A chip at (3, 10) of size 2×3 clears cells in columns 3..4 and rows 8..10. Cells
			// outside 0..59 are skipped, so a chip partly off the grid blocks only its in-grid
			// part.
			int x = (int)c.x_;
			int y = (int)c.y_;
			int w = c.GetSizeW();
			int h = c.GetSizeH();
			int z = 0;
			for (int i = x; i < x + w; i++)
			{
				for (int j = y; j > y - h; j--)
				{
					if (i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						continue;
					}
					canSetChip_[i][j] = false;
				}
			}
		}

		public static bool GetCheckChipSetablePoint(int x, int y)
		{
			// Out-of-grid coordinates count as not settable, so callers need no bounds check of
			// their own.
			if (x < 0 || x >= 60 || y < 0 || y >= 60)
			{
				return false;
			}
			if (!canSetChip_[x][y])
			{
				return false;
			}
			return true;
		}

		public static bool GetCheckHumanWalkablePoint(int x, int y)
		{
			bool check = false;
			check = GetCheckChipSetablePoint(x, y);
			// A cell is walkable when it is still settable or when any chip of kind 20 covers it.
			// The chip test here spans rows cY to cY+cH−1 upward, unlike the downward footprint of
			// the placement methods, and scans every chip.
			for (int i = 0; i < allChips_.Size(); i++)
			{
				Chip c = allChips_.ElementAt(i);
				int cX = (int)c.x_;
				int cY = (int)c.y_;
				int cW = c.GetSizeW();
				int cH = c.GetSizeH();
				if (x >= cX && x < cX + cW && y >= cY && y < cY + cH && c.kind_ == 20)
				{
					return true;
				}
			}
			return check;
		}

		public static void SetCanSetChipTrue(Chip c)
		{
			// Sets the same clipped footprint back to true, regardless of other chips that overlap
			// it.
			int x = (int)c.x_;
			int y = (int)c.y_;
			int w = c.GetSizeW();
			int h = c.GetSizeH();
			int z = 0;
			for (int i = x; i < x + w; i++)
			{
				for (int j = y; j > y - h; j--)
				{
					if (i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						continue;
					}
					canSetChip_[i][j] = true;
				}
			}
		}

		// チップが外に出てはいけないのでチェック
		public static bool GetCheckCanSetChip(Chip c)
		{
			bool ret = true;
			int x = (int)c.x_;
			int y = (int)c.y_;
			int w = c.GetSizeW();
			int h = c.GetSizeH();
			int z = 0;
			// Kind 20 may only sit on existing chips: every in-grid cell must hold a chip from
			// GetPosChip whose kind equals SAVE_DATA_EX_19. A failure breaks only the inner loop,
			// but ret is never set back to true, so the result stays false.
			if (c.kind_ == 20)
			{
				ret = true;
				for (int i = x; i < x + w; i++)
				{
					for (int j = y; j > y - h; j--)
					{
						if (i < 0 || i >= 60 || j < 0 || j >= 60)
						{
							continue;
						}
						z = depthMap_[i][j];
						// その位置に施設があるかどうか
						Chip a = GetPosChip(i, j);
						if (a == null)
						{
							ret = false;
							break;
						}
						if (a.kind_ != GameForm.SAVE_DATA_EX_19)
						{
							ret = false;
							break;
						}
					}
				}
			}
			else
			{
				// Other kinds fail if any in-grid footprint cell is blocked in canSetChip_;
				// off-grid cells are ignored, so a footprint lying wholly outside returns true.
				for (int i = x; i < x + w; i++)
				{
					for (int j = y; j > y - h; j--)
					{
						if (i < 0 || i >= 60 || j < 0 || j >= 60)
						{
							continue;
						}
						if (!canSetChip_[i][j])
						{
							ret = false;
						}
					}
				}
			}
			return ret;
		}


		// 置きたいエリアに施設を置けるかどうかを調べる処理の初期化
		public static void InitCanSetChip()
		{
			// Makes every cell settable again, discarding all flags cleared by earlier
			// SetCantSetChip calls.
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					canSetChip_[i][j] = true;
				}
			}
		}


		// 通常時に特定の座標にチップを置けるかどうかを調べる処理
		public static bool CheckChipSet(Chip c, Block b)
		{
			// A null chip is rejected without posting a message.
			if (c == null)
			{
				return false;
			}
			bool ret = true;
			int z = -1;
			int x = (int)b.x_;
			int y = (int)b.y_;

			// 選択座標と実際に表示されるのは違う時があるため
			if (tempBlock_x_temp != -1)
			{
				x = tempBlock_x_temp;
			}
			if (tempBlock_y_temp != -1)
			{
				y = tempBlock_y_temp;
			}

			// The anchor is chosen in rising priority: the block's coordinates, then any
			// tempBlock_*_temp value other than −1, then nowSetChip_'s own position when one
			// exists.
			if (nowSetChip_ != null)
			{
				x = (int)nowSetChip_.x_;
				y = (int)nowSetChip_.y_;
			}

			// Each footprint cell is checked in a fixed order, and the first failure posts its
			// message and returns false. The order is: beyond RESTRICT_AREA_X or RESTRICT_AREA_Y
			// or row 55 and up, a depth differing from the first cell's, no block at that depth,
			// water, a blocked footprint, then depth 5. Since ret is never changed, getting
			// through the loop means true.
			for (int i = x; i < x + c.GetSizeW(); i++)
			{
				for (int j = y; j > y - c.GetSizeH(); j--)
				{
					if (i > RESTRICT_AREA_X || j < RESTRICT_AREA_Y || j >= 55)
					{
						SetReformString("敷地外には設置できません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
					if (z != -1 && z != depthMap_[i][j])
					{
						SetReformString("段差がある所には設置できません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
					z = depthMap_[i][j];
					Block bl = allBlock_[i][j][z];
					if (bl == null)
					{
						SetReformString("敷地外には設置できません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
					if (bl.waterAmount_ > 0)
					{
						SetReformString("水の上には設置できません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
					// This check uses c's own x_ and y_, not the anchor chosen above, so it gives
					// the same answer on every cell.
					if (!GetCheckCanSetChip(c))
					{
						SetReformString("施設がある所には設置できません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
					if (z == 5)
					{
						SetReformString("地盤の上には置けません", CONTEST_NEW_ALL, 0, 0);
						return false;
					}
				}
			}
			return ret;
		}

		public void DrawSetChipArea(Graphics g, Chip c, int camX, int camY)
		{
			Chip tempC = null;

			// touchChip_ wins over nowSetChip_ when both are set.
			if (nowSetChip_ != null)
			{
				tempC = nowSetChip_;
			}
			if (touchChip_ != null)
			{
				tempC = touchChip_;
			}

			bool ok = true;

			// セットするチップが選ばれていなかったら終了
			if (tempC == null)
			{
				return;
			}
			// 通常時のセット処理
			if (!tempC.baseFlag_)
			{
				// 配置するチップがまだ選ばれていなかったら終了
				if (select_ < 0)
				{
					return;
				}
				// 表示すべきでないときも終了
				if (!showChipArea_)
				{
					return;
				}
				// 配置するのが無い時もエラー
				if (c == null)
				{
					return;
				}
				if (targetBlock_ == null)
				{
					return;
				}
				// このチップが置けるかどうかを判定
				if (!CheckChipSet(nowSetChip_, targetBlock_))
				{
					// The test runs on nowSetChip_, not on the c passed in. A failure only keeps
					// ok false, so the shadows below are still drawn.
					ok = false;
				}
			}
			else
			{
				// 施設出現チップの処理
				c = tempC;
			}
			// The pending direction and size are applied before the footprint is read, so a
			// rotated chip shows its rotated extent.
			c.dir_ = tempChipDir_;
			c.SetSize();

			int x = (int)c.x_;
			int y = (int)c.y_;
			int w = c.GetSizeW();
			int h = c.GetSizeH();
			int z = 0;

			// With menuMode_ 0 only the anchor cell is outlined, whatever the chip's size.
			if (menuMode_ == 0)
			{
				w = 1;
				h = 1;
			}

			// 実際に影を描く処理
			for (int i = x; i < x + w; i++)
			{
				for (int j = y; j > y - h; j--)
				{
					if (i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						continue;
					}
					// インデックス取り出し処理
					int temp = 0;
					// The layer index is 6 minus the count of non-null layers, which is the lowest
					// filled layer when filled layers sit together at the top; for example, layers
					// 2 to 5 filled give count 4 and z 2. An empty column gives z 6 and a gap
					// gives a null block, and both set ok false.
					int blockCount = 0;
					for (int k = 0; k < 6; k++)
					{
						if (allBlock_[i][j][k] != null)
						{
							blockCount++;
						}
					}
					temp = 6 - blockCount;
					z = temp;
					if (z >= 6) { ok = false; break; }

					Block b = allBlock_[i][j][z];
					if (b == null)
					{
						ok = false;
						break;
					}
					// Shadow object 11 is queued at the block's depth plus 11, only for cells
					// inside the restricted area.
					int bdepth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
					// 配置するのが施設なら影を描く
					if (replaceChipPID_ != -1)
					{
						if (CheckInnerRestrictArea(i, j))
						{
							apdat_.InsertGameObject(11, 0, bdepth + 10 + 1, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
						}
					}
					else
					{
						if (CheckInnerRestrictArea(i, j))
						{
							apdat_.InsertGameObject(11, 0, bdepth + 10 + 1, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
						}
					}

					// 道があるエリアには絶対に置けないようにする
					if (GetRoadMap(i, j) != -1)
					{
						// A road cell fails the placement; break leaves only this column's row
						// loop, so later columns still get shadows.
						SetReformString("道の上には設置できません", CONTEST_NEW_ALL, 0, 0);
						ok = false;
						break;
					}
				}
			}
			int FireLight = -1;
			int ElecLight = -1;
			for (int i = x; i < x + w; i++)
			{
				// This pass runs only if the shadow pass left ok true. It gives the first
				// unsettable cell one message, chosen by priority: water above 10, play-only,
				// eat-only, area kind SAVE_DATA_EX_SUMMON_ANIMAL_SELECT, a wood chip,
				// setHakkutuArea_, then the generic one.
				if (!ok)
				{
					break;
				}
				for (int j = y; j > y - h; j--)
				{
					if (i < 0 || i >= 60 || j < 0 || j >= 60)
					{
						continue;
					}
					// 通常オブジェ配置時に色を変える処理
					if (!GetSettableMap(i, j))
					{
						int waterAmount = GetPointWaterAmount(i, j);
						if (waterAmount > 10)
						{
							SetReformString("水がある所には設置できません", CONTEST_NEW_ALL, 0, 0);
						}
						else if (setOnlyPlay_)
						{
							SetReformString("遊具は専用のエリアに設置できます", CONTEST_NEW_ALL, 0, 0);
						}
						else if (setOnlyEat_)
						{
							SetReformString("飲食施設は専用のエリアに設置できます", CONTEST_NEW_ALL, 0, 0);
						}
						else if (GetAreaKind(i, j) == GameForm.SAVE_DATA_EX_SUMMON_ANIMAL_SELECT)
						{
							// 発掘エリアなら表示しない
							SetReformString("発掘エリア上には何も設置できません", CONTEST_NEW_ALL, 0, 0);
						}
						else if (c.IsWood())
						{
							SetReformString("「環境」はエリア外に設置できます", CONTEST_NEW_ALL, 0, 0);
						}
						else if (setHakkutuArea_)
						{
							SetReformString("発掘エリアには設置できません", CONTEST_NEW_ALL, 0, 0);
						}
						else
						{
							SetReformString("「設備」「施設」はエリア内に設置できます", CONTEST_NEW_ALL, 0, 0);
						}
						ok = false;
						break;
					}
				}
			}

			if (tempC != null)
			{
				//この関数はセットするものがないとエフェクトを表示しない
				bool preEffFlag = true;
				// With an effect radius, object 25 is queued over tempC's footprint grown by
				// aroundEffMass_ on every side. For example, x 10, w 2, radius 1 covers columns 9
				// to 12, and y 20, h 2 covers rows 21 down to 18. A missing surface block here
				// also sets ok false.
				if (tempC.aroundEffMass_ > 0 && preEffFlag)
				{
					x = (int)tempC.x_;
					y = (int)tempC.y_;
					w = tempC.GetSizeW();
					h = tempC.GetSizeH();
					// 施設設置時に影響を及ぼすエフェクトで影響を及ぼす範囲のx方向にforやる
					for (int i = x - tempC.aroundEffMass_; i < x + w + tempC.aroundEffMass_; i++)
					{
						// y方向にforやる
						for (int j = y + tempC.aroundEffMass_; j > y - h - tempC.aroundEffMass_; j--)
						{
							if (i < 0 || i >= 60 || j < 0 || j >= 60)
							{
								continue;
							}

							int tempDepth = 0;
							int blockCount = 0;
							//自分のマスに設置できるように施設が置いていない場所で一番低いとこに火事の影のブロックを表示
							for (int k = 0; k < 6; k++)
							{
								if (allBlock_[i][j][k] != null)
								{
									blockCount++;
								}
							}
							tempDepth = 6 - blockCount;
							z = tempDepth;
							if (z >= 6) { ok = false; break; }
							
							Block b = allBlock_[i][j][z];
							if (b == null)
							{
								ok = false;
								break;
							}
							
							int bdepth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
							//火事を誘発する場所に影を表示させる
							if (CheckInnerRestrictArea(i, j))
							{
								apdat_.InsertGameObject(25, 0, bdepth + 1, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
							}
						}
					}
				}
			}
			// ok decides both the prompt and whether the cursor may confirm; the early returns
			// above leave cantSelectCursor_ unchanged.
			if (ok)
			{
				SetReformString("ここに設置しますか？", 0, CONTEST_NEW_ALL, 0);
				cantSelectCursor_ = false;
			}
			else
			{
				cantSelectCursor_ = true;
			}

			// 0.5 秒に 1 回しか描かない
			bool timeErase = false;
			// frame_ / 10 % 2 is 0 for frames 0–9, 20–29 and so on, so the dragged sprite blinks
			// in ten-frame halves; frame 15 gives 1 and hides it.
			if (frame_ / 10 % 2 == 0)
			{
				timeErase = true;
			}

			// 落しているチップを描く
			if (nowSetChip_ != null && timeErase && buildSelect_ == 2)
			{
				Chip chip = nowSetChip_;
				// When none of this kind is owned and no replacement is in progress, the selection
				// is cleared instead of drawn, and the direction is reset to 3.
				if (haveChipAll_[chip.kind_] == 0 && !IsReplaceNow())
				{
					select_ = -1;
					targetBlockTemp_ = null;
					tempChipDir_ = 3;
					readyValue_ = -1;
				}
				else
				{
					int drawDepth = chip.CulcDepth();
					drawDepth += AdditionalDepth(((int)chip.z_) - 1);
					// A pending replaceChipDir_ is consumed once: it is copied into tempChipDir_
					// and then reset to −1.
					if (replaceChipDir_ != -1)
					{
						tempChipDir_ = replaceChipDir_;
						replaceChipDir_ = -1;
					}
					chip.dir_ = tempChipDir_;
					// These are the same limits as CheckChipSet's area test, so no sprite is drawn
					// beyond RESTRICT_AREA_X or below RESTRICT_AREA_Y.
					if (chip.y_ >= RESTRICT_AREA_Y && (chip.x_ <= RESTRICT_AREA_X))
					{
						int drawFrame = chip.GetDrawFrameFromDir();
						Seb s = apdat_.resChip_.seb[Chip.GetSebFromKind(chip.kind_)];
						DepthInfo[] di = s.GetDepthInfo(drawFrame, 1, 0);
						try
						{
							// Each depth slice of the frame becomes its own object, with its start
							// and length packed into one value by BitUtil.Join. An exception is
							// logged with kind and frame and then swallowed, so the rest of the
							// overlay still draws.
							for (int i = 0; i < di.Length; i++)
							{
								apdat_.InsertGameObject(GameForm.SAVE_DATA_EX_21 , chip.kind_ , drawDepth+di[i].depth+GameForm.SAVE_DATA_EX_15 , 0 , chip.frame_ , chip.GetQuaX()-camX , chip.GetQuaY()-camY , false , BitUtil.Join( ( short )( di[i].start ) , ( short )( di[i].length ) ) );
							}
						}
						catch(System.Exception e){
							Log.Print( "chip.kind_ : "+ chip.kind_ + "   drawFrame : " + drawFrame );
							Log.Print( e.StackTrace );
						}
					}
				}
			}

			//施設の左上にその施設の所持数を表示する
			if (nowSetChip_ != null && buildSelect_ == 2)
			{
				// The count badge sits outside the blink test, so it stays steady while the chip
				// flashes; chips with haveInfinity_ get no badge.
				Chip chip = nowSetChip_;
				if (haveChipAll_[chip.kind_] != 0)
				{
					if (chip.y_ >= RESTRICT_AREA_Y && (chip.x_ <= RESTRICT_AREA_X))
					{
						if (!chip.haveInfinity_)
						{
							int chipQuaX = chip.GetQuaX() - camX;
							int chipQuaY = chip.GetQuaY() - camY;
							int haveChipValue = haveChipAll_[chip.kind_];
							apdat_.InsertGameObject(26 , haveChipValue , 999 , 0 , 0 , chipQuaX , chipQuaY);
							// Object 34 is drawn 48 left of the badge only when blockCompShow_ is
							// set and CheckBlockCompUp(targetBlock_) returns true.
							if (chip.blockCompShow_ && chip.CheckBlockCompUp(targetBlock_))
							{
								apdat_.InsertGameObject(34, 0, 999, 0, 0, chipQuaX - 48, chipQuaY + GameForm.SAVE_DATA_EX_18 - 60);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs each frame. With mode 2 and nothing selected it shows talk prompts; mode 0 shows
		/// medals; modes 1 and 2 show the confirm button and its one-shot action. When menuMode_ is
		/// 1 with no selection it also runs the tutorial talks.
		/// </summary>
		public void DrawMenuBuild(Graphics g, int select)
		{
			// 小屋を作っていない、施設をどれも選択していない場合
			if (buildSelect_ == 2 && select_ < 0)
			{
				//会話を入れる（会話があったら優先的に入れる）
				if (main.AppData.CheckFlagAndExe(0))
				{
					int talkKind = 1;	// 先に取得	
					Assets.Scripts.data.Talk t = main.AppData.GetTargetTalk( talkKind );
					if( t == null ){
						// A missing talk is logged and nothing is pushed.
						Log.Print( "◆◆◆ MakeTalkForm エラー talkKind : "+ talkKind + " ◆◆◆" );
					} else {
						apdat_.Push(SubForm.MakeTalkForm( -1 , t ));
					}
				}
			}
			else if (buildSelect_ == 0)
			{
				DrawMedal(g);
			}
			else if (buildSelect_ == 1 || buildSelect_ == 2)
			{
				// 削除モードか施設モードでかつ施設が選択されている場合はチェックマークを描く
				bool vecnessess = true;
				// The buildSelect_ 2 half cannot hold here because that case took the first
				// branch, so this hides the button for mode 1 without a selection; setAreaNG_
				// hides it as well.
				if ((buildSelect_ == 2 && select_ < 0) || (buildSelect_ == 1 && select_ < 0))
				{
					vecnessess = false;
				}
				if (setAreaNG_)
				{
					vecnessess = false;
				}
				if (vecnessess)
				{
					int y = height_ - 34;
					int seb = 0;
					// The sprite variant follows setChipFrame_: 0 gives 0, 1 gives 2, and above 1
					// gives 1. nowSetArea_ 0 draws sprite 129, 1 draws nothing, and any other
					// value draws 128.
					if (setChipFrame_ == 1)
					{
						seb = 2;
					}
					else
					if (setChipFrame_ > 1)
					{
						seb = 1;
					}
					if (nowSetArea_ == 0)
					{
						apdat_.resCom_.DrawSeb(g, 95, y, 129, seb);
					}
					else if (nowSetArea_ == 1)
					{
					}
					else
					{
						apdat_.resCom_.DrawSeb(g, 95, y, 128, seb);
					}

					// フレーム 0 のときはタッチボタンを追加する処理
					if (setChipFrame_ == 0)
					{
						if (nowSetArea_ != 1)
						{
							// The touch rectangle is the 50×30 button grown by 10 on each side: x
							// 85, width 70, height 50.
							int space = 10;
							surface.GameView.AddTouch(g, 0 + 5 , 95 - space, y - space, 50 + space * 2, 30 + space * 2, 0x1c0001);
						}
					}

					// 指が離れているタイミングで施設を置く処理
					if (setChipFrame_ == 1)
					{
						// エリアの範囲と
						if (nowSetArea_ == 0)
						{
							// Area 0 removes the area at placeBlock_. Otherwise, tab values below
							// 4 rebuild nowSetChip_ from select_ at the target block, keep the
							// previous direction and call SetChipAction, while tab 6 runs
							// SetAreaAction.
							if (placeBlock_ != null)
							{
								RemoveAreaAction((int)placeBlock_.x_, (int)placeBlock_.y_);
							}
						}
						else if (buildSelect_ == 2 && tabChipSelect_  < 4)
						{
							if (targetBlock_ != null && nowSetChip_ != null && select_ >= 0)
							{
								int tempDir = nowSetChip_.dir_;
								if (select_ >= 0)
								{
									nowSetChip_ = new Chip(select_, targetBlock_.arrayX_, targetBlock_.arrayY_);
									nowSetChip_.dir_ = tempDir;
									nowSetChip_.SetSize();
									SetChipAction();
								}
							}
						}
						else if (buildSelect_ == 2 && tabChipSelect_ == 6)
						{
							SetAreaAction();
						}
					}

					// The counter goes from 1 to 2 and straight to 0 within the same call, so the
					// action above runs once per time it is set to 1; nothing in this method sets
					// it to 1.
					if (setChipFrame_ > 0)
					{
						setChipFrame_++;
					}
					if (setChipFrame_ > 1)
					{
						setChipFrame_ = 0;
					}

					// 料金の表示
					DrawEntranceFee(g);
				}
			}
			if (menuMode_ == 1)
			{
				if (select_ < 0)
				{
					int w = 39;
					int h = -1;
					showChipArea_ = false;
					// The select argument picks the tab: case 0 only sets the soft label, and case
					// 2 runs the tutorial talks and the make-info panel.
					switch (select)
					{
					case 0:
						h = 0;
						// 削除モードにしたときは確認は出さない
						SetSoftLabel(0, 1);
						break;
					case 1:
						break;
					case 2:
						//特定のタブを選択したときに施設制作を促すダイアログを表示
						if( tabChipSelect_ == 6 ){
							// Each tutorial talk follows one pattern. An unset event flag arms a
							// counter at 1 and the flag is then set; the armed counter drops to 0
							// at once, shows MakeTalkForm2 and returns before showChipArea_ is
							// turned on this frame. Tabs 6, 1 and 2 and a nonzero areaAmountSum_
							// each have their own flag and counter.
							if( !ExEventFlag_[SAVE_DATA_EX_15] ){
								showTalk3_ = 1;
							}
							SetExEventFlagTrue( 10015 );
							if( showTalk3_ > 0 ){
								showTalk3_--;
								if( showTalk3_ == 0 ){
									MakeTalkForm2(3);
								}
								return;
							}
						}
						if( tabChipSelect_ == 1 ){
							if( !ExEventFlag_[SAVE_DATA_EX_17] ){
								showTalk4_ = 1;
							}
							SetExEventFlagTrue( 10017 );
							if( showTalk4_ > 0 ){
								showTalk4_--;
								if( showTalk4_ == 0 ){
									MakeTalkForm2(4);
								}
								return;
							}
						}
						if( tabChipSelect_ == 2 ){
							if( !ExEventFlag_[SAVE_DATA_EX_18] ){
								showTalk5_ = 1;
							}
							SetExEventFlagTrue( 10018 );
							if( showTalk5_ > 0 ){
								showTalk5_--;
								if( showTalk5_ == 0 ){
									MakeTalkForm2(5);
								}
								return;
							}
						}
						h = 2;
						showChipArea_ = true;
						if( areaAmountSum_ >= 1 ){
							if( !ExEventFlag_[SAVE_DATA_EX_16] ){
								showTalk6_ = 1;
							}
							SetExEventFlagTrue( 10016 );
							if( showTalk6_ > 0 ){
								showTalk6_--;
								if( showTalk6_ == 0 ){
									MakeTalkForm2(6);
								}
								return;
							}
						}
						// The make-info panel is drawn only while this form is on top. When
						// another form covers it, the whole view is dimmed with black at blend
						// 110/145, with the origin moved to 0,0 and then restored.
						if (formMan_.GetTopForm() == this)
						{
							SubForm.DrawMakeInfo(g, 2, 1, 0, true ,true);
						}
						SetSoftLabel(0, 1);
						
						if (formMan_.GetTopForm() != this)
						{
							int gr = g.GetOriginX();
							int gr2= g.GetOriginY();
							g.SetOrigin( 0 , 0 );
							g.SetColor( 0,0,0 );
							g.SetRenderMode( 1 , 110 , 145 );
							g.FillRect( 0 , 0 , 240 , surface.GameView.GetInstance().GetGameHeight() );
							g.SetRenderMode();
							g.SetOrigin( gr , gr2 );
						}
						
						break;
					}
				}
			}
		}

		public void DrawChipAffectMapArea(Graphics g, int camX , int camY )
		{
		}

		// 矩形選択の時に選択されているブロックを表示するための処理
		public void DrawPaintRect(Graphics g, int camX, int camY)
		{
			// Queues shadow object 11 on the surface block of every marked cell inside the
			// restricted area. Cells with no block at that depth are skipped; an exception on a
			// cell is logged with i, j and depth, and the scan moves on.
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (targetBlockRectTemp_[i][j])
					{
						int z = depthMap_[i][j];
						if (CheckInnerRestrictArea(i, j))
						{
							try
							{
								if (!IsReplaceNow())
								{
									Block b = allBlock_[i][j][z];
									if (b == null)
									{
										continue;
									}
									int bdepth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
									apdat_.InsertGameObject(11, 0, bdepth + 10 + 1, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
								}
								else
								{
									Block b = allBlock_[i][j][z];
									if (b == null)
									{
										continue;
									}
									int bdepth = b.CulcDepth() + AdditionalDepth(b.arrayZ_);
									apdat_.InsertGameObject(11, 0, bdepth + 10 + 1, 0, 0, b.GetQuaX() - camX, b.GetQuaY() - camY);
								}
							}
							catch (System.Exception e)
							{
								Log.Print("============================================================");
								Log.Print("矩形選択エラー i:" + i + "  j:" + j + "  d:" + z);
								Log.Print("============================================================");
							}
						}
					}
				}
			}
		}

		public void DrawChangePaintModeButton(Graphics g)
		{
		}

		public void UpdatePaintMode()
		{
		}

		public bool CheckBlockIsInRectArea(Block b)
		{
			// Null counts as outside; a non-null block must carry array coordinates within the
			// 60×60 grid.
			if (b == null)
			{
				return false;
			}
			bool check = false;
			int ax = (int)b.arrayX_;
			int ay = (int)b.arrayY_;
			if (targetBlockRectTemp_[ax][ay])
			{
				check = true;
			}
			return check;
		}

		public void InitTargetBlockDrag()
		{
			// int.MaxValue marks that no drag has started, since it cannot equal any grid index.
			targetBlockDragStart_[0] = int.MaxValue;
			targetBlockDragStart_[1] = int.MaxValue;
		}

		public int CulcMinDepth()
		{
			// Starts at 6, above every valid layer index, so 6 is returned when no marked cell has
			// a block at its depth. Only cells whose depthMap_ value is below 6 and holds a block
			// can lower it.
			int minZ = 6;
			for( int i =0; i<60; i++ ){
				for( int j=0; j<60; j++ ){
					int z = depthMap_[i][j];
					if( targetBlockRectTemp_[i][j] ){
						Block b = z < 6 ? allBlock_[i][j][z] : null;
						if( b == null ){
							continue;
						}
						if( minZ > depthMap_[i][j] ){
							minZ = depthMap_[i][j];
						}
					}
				}
			}
			return minZ;
		}

		public static void CrashBridge(int x, int y)
		{
			// allBlock の各 index にアクセスして、橋がある場合は crash 関数を呼ぶ
			for (int i = 0; i < 6; i++)
			{
				// Every layer at (x, y) whose kind passes Block.CheckBridgeUnder is crashed; x and
				// y must lie in 0..59 because allBlock_ is indexed without checks.
				if (allBlock_[x][y][i] == null)
				{
					continue;
				}
				if (Block.CheckBridgeUnder(allBlock_[x][y][i].kind_))
				{
					allBlock_[x][y][i].Crash(allBlock_[x][y][i], false);
				}
			}
		}

		public void CheckAllBridgeFence(int x, int y, int z)
		{
			// The block at (x, y, z) must exist, because CheckAroundFence reads it without a null
			// test.
			CheckAroundFence(allBlock_[x][y][z]);
		}

		public void CheckAroundFence(Block b)
		{
			// 橋かどうか
			if (!b.CheckIsBridge())
			{
				return;
			}

			// Only blocks that pass CheckIsBridge get this far.
			int bx = b.arrayX_;
			int by = b.arrayY_;
			int bz = b.arrayZ_;

			Block tempB = null;
			int z = 0;

			// 柵に対する高さ判断
			int fenceHigh = 2;

			// 隣のブロックが橋より高ければ柵表示

			if (by + 1 < 60)
			{
				// Each neighbour's surface block is read through depthMap_, where 6 means none.
				// fence_[0] faces y+1, [1] faces x−1, [2] faces y−1 and [3] faces x+1. A side is
				// fenced when the neighbour's arrayZ_ is at least fenceHigh above the bridge's,
				// e.g. bridge 1 and neighbour 3. Flags are only set to true here; InitAllFence
				// calls InitFence on every block.
				int temp = depthMap_[bx][by + 1];
				tempB = temp < 6 ? allBlock_[bx][by + 1][temp] : null;
				if (tempB != null)
				{
					if( (tempB.arrayZ_ - b.arrayZ_) >= fenceHigh ){
						b.fence_[0] = true;
					}
				}
			}
			if (bx - 1 >= 0)
			{
				int temp = depthMap_[bx - 1][by];
				tempB = temp < 6 ? allBlock_[bx - 1][by][temp] : null;
				if (tempB != null)
				{
					if( (tempB.arrayZ_ - b.arrayZ_) >= fenceHigh ){
						b.fence_[1] = true;
					}
				}
			}
			if (by - 1 >= 0)
			{
				int temp = depthMap_[bx][by - 1];
				tempB = temp < 6 ? allBlock_[bx][by - 1][temp] : null;
				if (tempB != null){
					if( (tempB.arrayZ_ - b.arrayZ_) >= fenceHigh ){
						b.fence_[2] = true;
					}
				}
			}
			if (bx + 1 < 60)
			{
				int temp = depthMap_[bx + 1][by];
				tempB = temp < 6 ? allBlock_[bx + 1][by][temp] : null;
				if (tempB != null)
				{
					if( (tempB.arrayZ_ - b.arrayZ_) >= fenceHigh ){
						b.fence_[3] = true;
					}
				}
			}
		}

		public void InitAllFence()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					for( int k=0 ; k<6 ; k++ ){
						if( allBlock_[i][j][k] == null ){
							continue;
						}
						allBlock_[i][j][k].InitFence();
					}
				}
			}
		}

		public int CulcNeedDigAreaPower(bool[][] digArea)
		{
			// Sums, over marked cells, the surface block's digCost_ plus GetDigNeedAdjust(); cells
			// at depth 6 or more, or with no block, add nothing. Two cells costing 3 and 5 with
			// adjustments 0 and 1 give 9.
			int needPower = 0;
			// とりあえず掘るエリア全てに対しパワーを計算していく
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (digArea[i][j])
					{
						int h = depthMap_[i][j];
						if (h >= 6)
						{
							continue;
						}
						// 掘れるブロックがある
						Block b = allBlock_[i][j][depthMap_[i][j]];
						if (b != null)
						{
							int needPower2 = main.AppData.blockData_[b.kind_].digCost_;
							needPower2 += b.GetDigNeedAdjust();
							needPower += needPower2;
						}
					}
				}
			}
			return needPower;
		}

		public int CountNowAreaAmount(bool[][] digArea)
		{
			// Counts the marked cells; digArea must be at least 60×60.
			int ret = 0;
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					if (digArea[i][j])
					{
						ret++;
					}
				}
			}
			return ret;
		}
	}

}
