/*
 * Draws the game world for one frame and keeps the player's block, item and chip stocks, dig
 * points and medals, all held in static fields of GameForm. RenderGameScreen first re-renders any
 * static offscreen layers flagged in resetOffscreenId_. It then fills the z-sort list with tools,
 * items, people, animals and cursor highlights, draws the overlays and the sorted objects and
 * effects, and finally sets the status message and cantSelectCursor_ for the current build or
 * placement mode. The Add/Sub/Get methods read and change the shared counters: Sub methods refuse
 * and leave the count unchanged when too little is held. The Draw methods show those counters and
 * the build menus, and register touch areas through GameView.AddTouch.
 */
using System;
using bririlin.unity;
using bririlin.unity.ui;
using bririlin.unity.util;
using data;
using game;
using java.util;
using surface;
using bririlin.unity.form;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Returns false when the frame is skipped and true after a full drawing pass; VIEW_W and
		/// VIEW_H are only changed for the length of the pass.
		/// </summary>
		public bool RenderGameScreen(Graphics g, Offscreen offscreen)
		{
			// When the offscreen already holds an image, this form is not the top form and
			// buildSelect_ is -2, nothing is redrawn and the previous image stays on screen.
			if (!offscreen.IsEmpty && !this.apdat_.IsTopForm(this) && GameForm.buildSelect_ == -2)
			{
				return false;
			}
			g.GLClear(false, true, false, Graphics.GetColorOfRGB(0, 0, 0, 0));
			// Example: a game width of 480 with VIEW_X at 0 gives VIEW_W 480.
			GameForm.VIEW_W = this.view_.GetGameWidth() - GameForm.VIEW_X;
			GameForm.VIEW_H = this.view_.GetGameHeight() - GameForm.VIEW_Y;
			// The upper bound is GetScaleMax plus 60; with a minimum of 50, a maximum of 200 and
			// scale_ at 300, the value becomes 260 and SetScale is called; an in-range scale is
			// left alone.
			int scale = main.AppData.Clamp(GameForm.scale_, this.GetScaleMin(), this.GetScaleMax() + 60);
			if (scale != GameForm.scale_)
			{
				this.SetScale(scale);
			}
			// Restored in the finally block, so code outside this pass keeps seeing the view-based
			// size even if drawing throws.
			int savedViewW = GameForm.VIEW_W;
			int savedViewH = GameForm.VIEW_H;
			try
			{
				GameForm.VIEW_W = this.GetGameWidth();
				GameForm.VIEW_H = this.GetGameHeight();
				// errLine_ holds a progress marker for this pass and is moved to 20 once the
				// z-sorted objects have been drawn.
				this.errLine_ = 6;
				// Screen x is world x plus this offset; camX_ is truncated, so with camX_ 100.7
				// and VIEW_X 0 the offset is -100.
				int offsetX = GameForm.VIEW_X - (int)GameForm.camX_;
				int offsetY = GameForm.VIEW_Y - (int)GameForm.camY_;
				offscreen.SetStaticsTransform(offsetX, offsetY, 0, 1f, 1f);
				// Only layers flagged dirty (by ResetOffscreenAll or ResetStaticId) are
				// re-rendered through MultiStaticRender, and each flag is cleared once its layer
				// is redrawn.
				for (int i = 0; i < GameForm.resetOffscreenId_.Length; i++)
				{
					if (GameForm.resetOffscreenId_[i])
					{
						offscreen.RenderMultiStatics(i, new Offscreen.MultiRenderMethod(this.MultiStaticRender));
						GameForm.resetOffscreenId_[i] = false;
					}
				}
				// The z-sort list is rebuilt from scratch every frame and drawn later by
				// DrawZSortObjects.
				this.apdat_.ClearZSortObjects();
				for (int j = 0; j < GameForm.dangeonTools_.Size(); j++)
				{
					DangeonTool dangeonTool = GameForm.dangeonTools_.ElementAt(j);
					// Tools of kind 0 are always listed; other tools only when y_ is at least
					// RESTRICT_AREA_Y and x_ is at most RESTRICT_AREA_X, the same area test used
					// for items and animals.
					if (dangeonTool.kind_ == 0 || (dangeonTool.y_ >= GameForm.RESTRICT_AREA_Y && dangeonTool.x_ <= GameForm.RESTRICT_AREA_X))
					{
						int toolDepth = dangeonTool.CulcDepth();
						// AdditionalDepth always returns 0, so the sort depth equals CulcDepth
						// here and in every other call below.
						toolDepth += this.AdditionalDepth((int)dangeonTool.z_);
						this.apdat_.InsertGameObject(8, j, (float)toolDepth, 0, dangeonTool.frame_, dangeonTool.GetQuaX() - (int)GameForm.camX_, dangeonTool.GetQuaY() - (int)GameForm.camY_);
					}
				}
				for (int k = 0; k < GameForm.dangeonItems_.Size(); k++)
				{
					Item item = GameForm.dangeonItems_.ElementAt(k);
					if (item.y_ >= GameForm.RESTRICT_AREA_Y && item.x_ <= GameForm.RESTRICT_AREA_X)
					{
						int itemDepth = item.CulcDepth();
						itemDepth += this.AdditionalDepth((int)item.z_);
						this.apdat_.InsertGameObject(6, k, (float)itemDepth, 0, item.frame_, item.GetQuaX() - (int)GameForm.camX_, item.GetQuaY() - (int)GameForm.camY_);
					}
				}
				for (int l = 0; l < GameForm.allHumans_.Size(); l++)
				{
					Human human = GameForm.allHumans_.ElementAt(l);
					if (human.exist_)
					{
						int quaX = human.GetQuaX();
						int quaY = human.GetQuaY();
						// People are culled against the screen with margins: up to 20 px left of
						// the camera, 10 px past the right edge and 30 px past the bottom, but
						// none above the top.
						if ((quaX + 20 >= GameForm.camX_ && quaY >= GameForm.camY_) && quaX - 10 < GameForm.camX_ + (double)this.GetGameWidth() && quaY - 30 < GameForm.camY_ + (double)this.GetGameHeight())
						{
							int humanX = quaX - (int)GameForm.camX_;
							int humanY = quaY - (int)GameForm.camY_ + 4;
							int humanDepth = human.CulcDepth();
							humanDepth += this.AdditionalDepth((int)human.z_ - 1);
							// Each visible person is listed twice: as type 23 at depth 9999 and as
							// type 9 at their own depth, both drawn 4 px lower than their
							// position.
							this.apdat_.InsertGameObject(23, l, 9999f, 0, human.frame_, humanX, humanY);
							this.apdat_.InsertGameObject(9, l, (float)humanDepth, 0, human.frame_, humanX, humanY);
						}
					}
				}
				for (int m = 0; m < GameForm.allAnimal_.Size(); m++)
				{
					Animal animal = GameForm.allAnimal_.ElementAt(m);
					if (animal.exist_)
					{
						if (animal.y_ >= GameForm.RESTRICT_AREA_Y && animal.x_ <= GameForm.RESTRICT_AREA_X)
						{
							int animalDepth = animal.CulcDepth();
							animalDepth += this.AdditionalDepth((int)animal.z_ - 1);
							// Animals are drawn 3 px below their position.
							this.apdat_.InsertGameObject(16, m, (float)animalDepth, 0, animal.frame_, animal.GetQuaX() - (int)GameForm.camX_, animal.GetQuaY() - (int)GameForm.camY_ + 3);
						}
					}
				}
				// With no build selection or menu, chip placement is cancelled so the
				// block-highlight branch below can run.
				if (GameForm.buildSelect_ == 0 || GameForm.menuMode_ == 0)
				{
					GameForm.nowSetChip_ = null;
				}
				if (GameForm.nowSetChip_ == null)
				{
					if (GameForm.nowSetArea_ == -1)
					{
						// Marks the block under the cursor with a type 11 highlight when it lies
						// inside the restricted area; here the vertical offset is fixed at 0.
						if (GameForm.placeBlock_ != null && this.showInfoPopup_ > 0 && GameForm.nowSetRoadKind_ == -1)
						{
							int placeX = GameForm.placeBlock_.GetQuaX() - (int)GameForm.camX_;
							int placeY = GameForm.placeBlock_.GetQuaY() - (int)GameForm.camY_;
							int depth = GameForm.placeBlock_.CulcDepth() + this.AdditionalDepth(GameForm.placeBlock_.arrayZ_);
							if (GameForm.CheckInnerRestrictArea((int)GameForm.placeBlock_.x_, (int)GameForm.placeBlock_.y_))
							{
								int waterOffset = 0;
								this.apdat_.InsertGameObject(11, 0, (float)depth, 0, GameForm.frame_, placeX, placeY - waterOffset);
							}
						}
						// Reset each frame and set again below if any cell under a dig tool's
						// footprint belongs to an area product.
						GameForm.bombInArea = false;
						// Tools 1 and 3 cover a 3 by 3 square and tools 2 and 4 a 5 by 5 square
						// centred on placeBlock_.
						if (GameForm.nowSelectDigTool_ == 1 || GameForm.nowSelectDigTool_ == 2 || GameForm.nowSelectDigTool_ == 3 || GameForm.nowSelectDigTool_ == 4)
						{
							if (GameForm.placeBlock_ != null && this.showInfoPopup_ > 0 && GameForm.nowSetRoadKind_ == -1)
							{
								int areaW = 0;
								int areaH = 0;
								if (GameForm.nowSelectDigTool_ == 1)
								{
									areaW = 3;
									areaH = 3;
								}
								else if (GameForm.nowSelectDigTool_ == 2)
								{
									areaW = 5;
									areaH = 5;
								}
								else if (GameForm.nowSelectDigTool_ == 3)
								{
									areaW = 3;
									areaH = 3;
								}
								else if (GameForm.nowSelectDigTool_ == 4)
								{
									areaW = 5;
									areaH = 5;
								}
								int centerX = (int)GameForm.placeBlock_.x_;
								int centerY = (int)GameForm.placeBlock_.y_;
								// Half-size is (size - 1) / 2, so 3 gives 1 and 5 gives 2; a 5 by
								// 5 tool centred at (10, 7) covers x 8 to 12 and y 5 to 9.
								int halfW = (areaW - 1) / 2;
								int halfH = (areaH - 1) / 2;
								for (int bx = centerX - halfW; bx <= centerX + halfW; bx++)
								{
									for (int by = centerY - halfH; by <= centerY + halfH; by++)
									{
										if (GameForm.GetAreaProductId(bx, by) != -1)
										{
											GameForm.bombInArea = true;
										}
										// Cells with no block are skipped.
										Block blockPos = GameForm.GetBlockPos(bx, by);
										if (blockPos != null)
										{
											int blockX = blockPos.GetQuaX() - (int)GameForm.camX_;
											int blockY = blockPos.GetQuaY() - (int)GameForm.camY_;
											int depth2 = blockPos.CulcDepth() + this.AdditionalDepth(blockPos.arrayZ_);
											if (GameForm.CheckInnerRestrictArea((int)blockPos.x_, (int)blockPos.y_))
											{
												// The highlight is lifted 5 px per unit of water
												// block amount, so an amount of 2 raises it 10 px.
												int waterOffset2 = GameForm.GetPointWaterBlockAmount((int)blockPos.x_, (int)blockPos.y_) * 5;
												this.apdat_.InsertGameObject(11, 0, (float)depth2, 0, GameForm.frame_, blockX, blockY - waterOffset2);
											}
										}
									}
								}
							}
						}
					}
				}
				// These overlays are drawn straight away, before DrawZSortObjects draws the
				// objects collected above.
				this.DrawSetChipArea(g, GameForm.nowSetChip_, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawNaegiSetableCursor(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawEggSetableCursor(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawSetArea(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.FlashNowSelectArea(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.FlashNowSelectReplaceArea(g, (int)GameForm.camX_, (int)GameForm.camY_);
				// Emptied every frame just before DrawAreaCommand runs.
				GameForm.areaMenuTouchList_.RemoveAllElements();
				this.DrawAreaCommand(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawPaintRect(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawChipAffectMapArea(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawCursor(g);
				this.DrawTouchCursor(g);
				this.DrawZSortHuti(g, (int)GameForm.camX_, (int)GameForm.camY_);
				this.DrawConstMap();
				this.apdat_.DrawZSortObjects(g, false);
				this.errLine_ = 20;
				this.DrawAllFukidashi(g);
				// Effects go on depth layer 1 at depth VIEW_H and are shifted by the negated
				// camera offset.
				MeshManager meshManager = g.GetMeshManager();
				meshManager.SetDepthLayer(1);
				meshManager.SetDepth(GameForm.VIEW_H, false);
				this.apdat_.DrawEffect(g, -offsetX, -offsetY);
				if (GameForm.buildSelect_ == 0)
				{
					this.SetSoftLabel(0, 1);
				}
				// In dig mode the dig cost is the block kind's digCost_ plus GetDigNeedAdjust; for
				// example 3 plus 2 gives 5. A negative total marks a block that cannot be dug.
				if (GameForm.buildSelect_ == 0)
				{
					if (this.buildPaintMode_ == 1)
					{
						if (GameForm.targetBlock_ != null)
						{
							int targetX = GameForm.targetBlock_.GetQuaX() - (int)GameForm.camX_;
							int targetY = GameForm.targetBlock_.GetQuaY() - (int)GameForm.camY_;
							if (GameForm.buildSelect_ == 0)
							{
								int digCost = main.AppData.blockData_[(int)GameForm.targetBlock_.kind_].digCost_;
								digCost += GameForm.targetBlock_.GetDigNeedAdjust();
								// A block inside an area is refused before its cost is looked at:
								// red message and blocked cursor.
								if (GameForm.areaKind_[(int)GameForm.targetBlock_.x_][(int)GameForm.targetBlock_.y_] != -1)
								{
									digCost = -9999;
									GameForm.cantSelectCursor_ = true;
									GameForm.SetReformString("エリア内のブロックは壊せません", 255, 0, 0);
								}
								else if (digCost < 0)
								{
									GameForm.cantSelectCursor_ = true;
									GameForm.SetReformString("壊せないブロックが含まれています", 255, 0, 0);
								}
								else
								{
									GameForm.cantSelectCursor_ = false;
									this.DrawNeedDigPower(g, targetX + 12, targetY - 12, digCost);
								}
							}
						}
					}
					else if (GameForm.targetBlock_ != null)
					{
						int targetX2 = GameForm.targetBlock_.GetQuaX() - (int)GameForm.camX_;
						int targetY2 = GameForm.targetBlock_.GetQuaY() - (int)GameForm.camY_;
						int digCost2 = main.AppData.blockData_[(int)GameForm.targetBlock_.kind_].digCost_;
						digCost2 += GameForm.targetBlock_.GetDigNeedAdjust();
						// Outside paint mode 1, the cost is checked only at points where a chip
						// could be placed; the red message depends on whether an item is being
						// buried.
						bool checkChipSetablePoint = GameForm.GetCheckChipSetablePoint((int)GameForm.targetBlock_.x_, (int)GameForm.targetBlock_.y_);
						if (checkChipSetablePoint)
						{
							if (digCost2 < 0)
							{
								GameForm.cantSelectCursor_ = true;
								if (GameForm.buryItemNow_ != null)
								{
									GameForm.SetReformString("埋められないブロックです", 255, 0, 0);
								}
								else
								{
									GameForm.SetReformString("壊せないブロックです", 255, 0, 0);
								}
							}
							else
							{
								GameForm.cantSelectCursor_ = false;
								if (GameForm.buildSelect_ == 0)
								{
									this.DrawNeedDigPower(g, targetX2 + 12, targetY2 - 12, digCost2);
								}
							}
						}
					}
				}
				else if (GameForm.buildMode_ == 1)
				{
					if (GameForm.targetBlock_ != null)
					{
						int amountX = GameForm.targetBlock_.GetQuaX() - (int)GameForm.camX_;
						int amountY = GameForm.targetBlock_.GetQuaY() - (int)GameForm.camY_;
						this.DrawNeedBlockAmount(g, amountX, amountY - 12, this.nowAreaAmount_);
					}
				}
				else if (GameForm.buildMode_ == 4 && GameForm.targetBlock_ != null)
				{
					int waterX = GameForm.targetBlock_.GetQuaX() - (int)GameForm.camX_;
					int waterY = GameForm.targetBlock_.GetQuaY() - (int)GameForm.camY_;
					this.DrawNeedHaveWater(g, waterX, waterY - 12);
				}
				// Touching a facility in dig mode blocks the cursor only while burying; otherwise
				// a green prompt is shown and cantSelectCursor_ keeps its value.
				if (GameForm.touchChip_ != null && GameForm.buildSelect_ == 0)
				{
					if (GameForm.buryItemNow_ != null)
					{
						GameForm.SetReformString("施設がある所には埋められません", 255, 0, 0);
						GameForm.cantSelectCursor_ = true;
					}
					else
					{
						GameForm.SetReformString("この施設を回収しますか？", 0, 255, 0);
					}
				}
				// An egg is refused on a facility, and on a block whose water amount is 20 or
				// more, whose depth is 5, whose map is unopened or whose area kind is 14; any one
				// of these is enough.
				if (GameForm.nowSetChallengeEgg_)
				{
					if (GameForm.touchChip_ != null)
					{
						GameForm.SetReformString("施設がある所には置けません", 255, 0, 0);
						GameForm.cantSelectCursor_ = true;
					}
					else if (GameForm.targetBlock_ != null)
					{
						int eggX = (int)GameForm.targetBlock_.x_;
						int eggY = (int)GameForm.targetBlock_.y_;
						bool flag = false;
						if (GameForm.GetPointWaterAmount(eggX, eggY) >= 20)
						{
							flag = true;
						}
						int posDepth = GameForm.GetPosDepth(eggX, eggY);
						if (posDepth == 5)
						{
							flag = true;
						}
						if (!GameForm.GetOpenMap(eggX, eggY))
						{
							flag = true;
						}
						int areaKind = GameForm.GetAreaKind(eggX, eggY);
						if (areaKind == 14)
						{
							flag = true;
						}
						if (!flag)
						{
							GameForm.SetReformString("ここに卵を置きますか？", 0, 255, 0);
							GameForm.cantSelectCursor_ = false;
						}
						else
						{
							GameForm.SetReformString("ここに卵は置けません", 255, 0, 0);
							GameForm.cantSelectCursor_ = true;
						}
					}
					else
					{
						// With no target block only a prompt is shown and cantSelectCursor_ is
						// left as it was.
						GameForm.SetReformString("卵を置く場所を選んでください", 0, 255, 0);
					}
				}
				if (GameForm.nowSetChallengeNaegi_)
				{
					if (GameForm.touchChip_ != null)
					{
						GameForm.SetReformString("施設がある所には置けません", 255, 0, 0);
						GameForm.cantSelectCursor_ = true;
					}
					else if (GameForm.targetBlock_ != null)
					{
						// A sapling depends only on whether the target block allows one.
						if (!GameForm.targetBlock_.IsNaegiEnable())
						{
							GameForm.SetReformString("苗木を植えられる地形ではありません", 255, 0, 0);
							GameForm.cantSelectCursor_ = true;
						}
						else
						{
							GameForm.SetReformString("ここに苗木を植えますか？", 0, 255, 0);
							GameForm.cantSelectCursor_ = false;
						}
					}
					else
					{
						GameForm.SetReformString("苗木を植える場所を選んでください", 0, 255, 0);
					}
				}
				this.DrawChipDigCost(g);
				// A road preview is drawn only while a road mode is active and an end point has
				// been set.
				if (GameForm.setRoadModeVal_ >= 0 && GameForm.setRoadEndX_ != -1 && GameForm.setRoadEndY_ != -1)
				{
					int startX = GameForm.setRoadStartX_;
					int startY = GameForm.setRoadStartY_;
					int endX = GameForm.setRoadEndX_;
					int endY = GameForm.setRoadEndY_;
					int baseX = GameForm.setRoadStartX_;
					int baseY = GameForm.setRoadStartY_;
					int diffX = endX - startX;
					int diffY = endY - startY;
					if (diffX < 0)
					{
						diffX = -1 * diffX;
					}
					if (diffY < 0)
					{
						diffY = -1 * diffY;
					}
					// The road snaps to its longer axis, and a tie counts as horizontal; from (4,
					// 4) to (9, 6) the differences are 5 and 2, so the end becomes (9, 4).
					if (diffX >= diffY)
					{
						endY = baseY;
						startY = baseY;
					}
					else if (diffY >= diffX)
					{
						endX = baseX;
						startX = baseX;
					}
					// The cost label sits at the snapped end point, and nothing is drawn if no
					// block is there.
					Block blockPos2 = GameForm.GetBlockPos(endX, endY);
					if (blockPos2 != null)
					{
						int roadX = blockPos2.GetQuaX() - (int)GameForm.camX_;
						int roadY = blockPos2.GetQuaY() - (int)GameForm.camY_;
						if (GameForm.cantSelectCursor_)
						{
							this.DrawSetRoadNeedCoin(g, roadX, roadY, GameForm.needSetRoadDig);
						}
						else
						{
							this.DrawSetRoadNeedCoin(g, roadX, roadY, GameForm.needSetRoadDig);
						}
					}
				}
			}
			finally
			{
				GameForm.VIEW_W = savedViewW;
				GameForm.VIEW_H = savedViewH;
			}
			return true;
		}

		/// <summary>
		/// Recomputes the depth-top map and flags layer 6 - id for reset, so id 2 resets layer 4.
		/// </summary>
		public static void ResetStaticId(int id)
		{
			GameForm.CulcDepthTopKindMap();
			int index = 6 - id;
			GameForm.ResetOffscreenId(index, 10);
		}

		/// <summary>
		/// Always returns 0, whatever depth it is given.
		/// </summary>
		public int AdditionalDepth(int depth)
		{
			return 0;
		}

		/// <summary>
		/// The layer index 6 - posDepth follows the same 6 - value mapping as ResetStaticId; a
		/// position depth of 5 writes to layer 1.
		/// </summary>
		public void AddBlockTargetPlace(int kind, int x, int y)
		{
			int posDepth = GameForm.GetPosDepth(x, y);
			GameForm.allBlock_[x][y][6 - posDepth].kind_ = kind;
		}

		/// <summary>
		/// Counts people who exist, are neither clerk nor worker and are not heading home.
		/// </summary>
		public int GetExistCustomer()
		{
			int count = 0;
			for (int i = 0; i < GameForm.allHumans_.Size(); i++)
			{
				Human human = GameForm.allHumans_.ElementAt(i);
				if (human.exist_ && !human.flagClerk_ && !human.worker_ && !human.returnHome_)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Same test as GetExistCustomer except that the person must be heading home.
		/// </summary>
		public int GetExistPasser()
		{
			int count = 0;
			for (int i = 0; i < GameForm.allHumans_.Size(); i++)
			{
				Human human = GameForm.allHumans_.ElementAt(i);
				if (human.exist_ && !human.flagClerk_ && !human.worker_ && human.returnHome_)
				{
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Characters already in the park are skipped.
		/// </summary>
		public int GetComePasserId(int hour)
		{
			return this.GetComePasserId(hour, false);
		}

		/// <summary>
		/// Returns a random eligible character id or -1. A character is eligible when its comer
		/// flag is 100 and hour is before its back time; unless seekAll is set, characters already
		/// present are excluded.
		/// </summary>
		public int GetComePasserId(int hour, bool seekAll)
		{
			int result = -1;
			// Eligible ids fill the 97 slots from the front, so the first count slots are the
			// filled ones; any eligible ids beyond 97 find no free slot and are left out.
			int[] candidates = new int[97];
			for (int i = 0; i < candidates.Length; i++)
			{
				candidates[i] = -1;
			}
			for (int j = 0; j < GameForm.charaComerFlag_.Length; j++)
			{
				if (GameForm.charaComerFlag_[j] == 100 && hour < main.AppData.GetTargetBaseHuman(j).GetBackTime())
				{
					if (seekAll)
					{
						for (int k = 0; k < candidates.Length; k++)
						{
							if (candidates[k] == -1)
							{
								candidates[k] = j;
								break;
							}
						}
					}
					else if (!GameForm.nowHumanExist_[j])
					{
						for (int l = 0; l < candidates.Length; l++)
						{
							if (candidates[l] == -1)
							{
								candidates[l] = j;
								break;
							}
						}
					}
				}
			}
			int count = 0;
			for (int m = 0; m < candidates.Length; m++)
			{
				if (candidates[m] != -1)
				{
					count++;
				}
			}
			if (count == 0)
			{
				return result;
			}
			// Random(count) picks an index among the filled slots, giving each candidate an equal
			// chance.
			int index = main.AppData.Random(count);
			result = candidates[index];
			return result;
		}

		public static void SetNewComerFlag(int id)
		{
			// 100 is the flag value that GetComePasserId looks for.
			GameForm.charaComerFlag_[id] = 100;
		}

		public void ComePark(int id, bool enterShop)
		{
			this.ComePark(id, enterShop, false);
		}

		public void ComePark(int id, bool enterShop, bool forceEnter)
		{
			this.ComePark(id, enterShop, forceEnter, false, 0);
		}

		public void ComePark(int id, bool enterShop, bool forceEnter, bool ignoreInvalidTime, int nowBand)
		{
			this.ComePark(id, enterShop, forceEnter, ignoreInvalidTime, nowBand, false);
		}

		/// <summary>
		/// Only id and enterShop are passed on to SummonChara; -1, the no-candidate result of
		/// GetComePasserId, is ignored.
		/// </summary>
		public void ComePark(int id, bool enterShop, bool forceEnter, bool ignoreInvalidTime, int nowBand, bool noMedal)
		{
			if (id == -1)
			{
				return;
			}
			this.SummonChara(id, enterShop);
		}

		public static bool SubHaveItem(int kind)
		{
			return GameForm.SubHaveItem(kind, 1);
		}

		/// <summary>
		/// A kind at or past the array length, or too small a stock, returns false and leaves the
		/// count unchanged; a stock of 3 with amount 5 fails.
		/// </summary>
		public static bool SubHaveItem(int kind, int amount)
		{
			if (kind >= GameForm.haveItemAll_.Length)
			{
				return false;
			}
			if (GameForm.haveItemAll_[kind] < amount)
			{
				return false;
			}
			GameForm.haveItemAll_[kind] -= amount;
			return true;
		}

		public static void AddHaveBlock(int kind)
		{
			GameForm.AddHaveBlock(kind, 1);
		}

		/// <summary>
		/// Adding a block also marks its kind as discovered.
		/// </summary>
		public static void AddHaveBlock(int kind, int amount)
		{
			GameForm.haveBlockAll_[kind] += amount;
			GameForm.SetDiscoverBlock(kind);
		}

		public static bool SubHaveBlock(int kind)
		{
			return GameForm.SubHaveBlock(kind, 1);
		}

		/// <summary>
		/// Same rules as SubHaveItem, applied to the block stock.
		/// </summary>
		public static bool SubHaveBlock(int kind, int amount)
		{
			if (kind >= GameForm.haveBlockAll_.Length)
			{
				return false;
			}
			if (GameForm.haveBlockAll_[kind] < amount)
			{
				return false;
			}
			GameForm.haveBlockAll_[kind] -= amount;
			return true;
		}

		/// <summary>
		/// Negative kinds report 0.
		/// </summary>
		public static int GetHaveBlock(int kind)
		{
			Log.Print("kind : " + kind);
			if (kind < 0)
			{
				return 0;
			}
			return GameForm.haveBlockAll_[kind];
		}

		/// <summary>
		/// Only in menu mode 1: blocks with a non-zero count, starting at showIndex_, are packed
		/// left in 21 px cells and the selected one gets a yellow cell. The touch value ORs the
		/// kind into the 131072 bit, so kind 5 gives 131077.
		/// </summary>
		public void DrawHaveBlock(Graphics g)
		{
			if (GameForm.menuMode_ != 1)
			{
				return;
			}
			int count = 0;
			for (int i = GameForm.showIndex_; i < GameForm.haveBlockAll_.Length; i++)
			{
				if (GameForm.haveBlockAll_[i] > 0)
				{
					int cellSize = 21;
					int drawX = count * cellSize;
					int drawY = GameForm.height_ - 70;
					int cellHeight = 30;
					int cellWidth = cellSize;
					if (i == GameForm.select_)
					{
						g.SetColor(255, 230, 60);
					}
					else
					{
						g.SetColor(40, 40, 40);
					}
					g.FillRect(drawX, drawY - 15, cellWidth, cellHeight);
					Block.DrawBlock(g, i, drawX, drawY - 15);
					this.apdat_.DrawNumImage(g, 10, (long)GameForm.haveBlockAll_[i], drawX, drawY);
					GameView.AddTouch(g, 3, drawX, drawY, cellWidth, cellHeight, 131072 | i);
					count++;
				}
			}
		}

		public static void AddHaveItem(int kind)
		{
			GameForm.AddHaveItem(kind, 1);
		}

		/// <summary>
		/// Adding an item also marks it as seen in zukanItem_.
		/// </summary>
		public static void AddHaveItem(int kind, int amount)
		{
			GameForm.zukanItem_[kind] = true;
			GameForm.haveItemAll_[kind] += amount;
		}

		public static void AddHaveChip(int kind)
		{
			GameForm.AddHaveChip(kind, 1);
		}

		/// <summary>
		/// Chips with a negative rare_ are ignored; type 2 chips are also marked in zukanPlant_.
		/// </summary>
		public static void AddHaveChip(int kind, int amount)
		{
			if (main.AppData.chipData_[kind].rare_ < 0)
			{
				return;
			}
			Chip chip = main.AppData.chipData_[kind];
			if (chip.type_ == 2)
			{
				GameForm.zukanPlant_[kind] = true;
			}
			GameForm.haveChipAll_[kind] += amount;
		}

		public static void AddHaveChip2(int kind)
		{
			GameForm.AddHaveChip2(kind, 1);
		}

		/// <summary>
		/// Unlike AddHaveChip, a locked chip is unlocked and its count set to amount instead of
		/// added to, so a locked chip holding 4 that receives 1 ends at 1.
		/// </summary>
		public static void AddHaveChip2(int kind, int amount)
		{
			if (main.AppData.chipData_[kind].rare_ < 0)
			{
				return;
			}
			Chip chip = main.AppData.chipData_[kind];
			if (chip.type_ == 2)
			{
				GameForm.zukanPlant_[kind] = true;
			}
			if (GameForm.lockChipList_[kind])
			{
				GameForm.lockChipList_[kind] = false;
				GameForm.haveChipAll_[kind] = amount;
			}
			else
			{
				GameForm.haveChipAll_[kind] += amount;
			}
		}

		public static bool SubHaveChip(int kind)
		{
			return GameForm.SubHaveChip(kind, 1);
		}

		/// <summary>
		/// Chips with haveInfinity_ always succeed without being decremented; a negative kind
		/// fails.
		/// </summary>
		public static bool SubHaveChip(int kind, int amount)
		{
			if (kind < 0)
			{
				return false;
			}
			if (main.AppData.GetTargetChip(kind).haveInfinity_)
			{
				return true;
			}
			if (GameForm.haveChipAll_[kind] < amount)
			{
				return false;
			}
			GameForm.haveChipAll_[kind] -= amount;
			return true;
		}

		/// <summary>
		/// Sets showDigPower_ to 80, as AddMedal does.
		/// </summary>
		public static void AddDigPoint(int amount)
		{
			GameForm.digPoint_ += amount;
			GameForm.showDigPower_ = 80;
		}

		/// <summary>
		/// Refuses negative amounts and amounts above the current points; a successful spend is
		/// also passed to SetUseDigPoint.
		/// </summary>
		public static bool SubDigPoint(int amount)
		{
			if (GameForm.GetDigPower() < amount || amount < 0)
			{
				return false;
			}
			GameForm.digPoint_ -= amount;
			GameForm.SetUseDigPoint(amount);
			return true;
		}

		public static int GetDigPower()
		{
			return GameForm.digPoint_;
		}

		/// <summary>
		/// The early returns are skipped when showForce is set or a road kind is chosen. The icon
		/// and number are drawn 27 px below y, one row under the medal count.
		/// </summary>
		public static void DrawDigPoint(Graphics g, int x, int y, bool showForce)
		{
			GameForm.showDigPower_ = 1;
			if (GameForm.nowSetRoadKind_ == -1 && !GameForm.menuOnOff_ && !showForce && GameForm.targetBlock_ == null && GameForm.touchChip_ == null)
			{
				return;
			}
			if (!showForce && GameForm.nowSetRoadKind_ == -1)
			{
				if (GameForm.buildSelect_ == 2 && GameForm.select_ < 0)
				{
					return;
				}
				if (GameForm.buildSelect_ == 1 && GameForm.select_ < 0)
				{
					return;
				}
				if (GameForm.select_ >= 0)
				{
					return;
				}
				if (GameForm.buryItemNow_ != null)
				{
					GameForm.showDigPower_ = 1;
				}
				if (GameForm.menuMode_ != 1 && GameForm.showDigPower_ == 0)
				{
					return;
				}
			}
			int offsetY = 27;
			main.AppData.GetInstance().resCom_.DrawSeb(g, (float)(x - 10), (float)(y + 1 + offsetY), 243);
			main.AppData.GetInstance().DrawNumImage(g, 29, (long)GameForm.GetDigPower(), x + 44, y + 8 + offsetY, 4);
		}

		public static void AddMedal(int amount)
		{
			GameForm.wanpakuMedal_ += amount;
			GameForm.showDigPower_ = 80;
		}

		public static bool SubMedal(int amount)
		{
			if (GameForm.GetWanpakuMedal() < amount || amount < 0)
			{
				return false;
			}
			GameForm.wanpakuMedal_ -= amount;
			return true;
		}

		/// <summary>
		/// Draws when idle (buildSelect_ -2 with nothing selected), when forced, while placing a
		/// road or while showSouhyou_ is set, and always draws the dig point row together with the
		/// medal row.
		/// </summary>
		public static void DrawMedal(Graphics g, int x, int y, bool showForce)
		{
			if ((GameForm.buildSelect_ == -2 && GameForm.select_ == -1) || showForce || GameForm.nowSetRoadKind_ != -1 || GameForm.showSouhyou_)
			{
				GameForm.showDigPower_ = 1;
				if (GameForm.nowSetRoadKind_ == -1)
				{
					if (!GameForm.menuOnOff_ && GameForm.targetBlock_ == null && GameForm.touchChip_ == null)
					{
						return;
					}
					if (!showForce)
					{
						if (GameForm.buildSelect_ == 2 && GameForm.select_ < 0)
						{
							return;
						}
						if (GameForm.buildSelect_ == 1 && GameForm.select_ < 0)
						{
							return;
						}
						if (GameForm.select_ >= 0)
						{
							return;
						}
						if (GameForm.buryItemNow_ != null)
						{
							GameForm.showDigPower_ = 1;
						}
						if (GameForm.menuMode_ != 1 && GameForm.showDigPower_ == 0)
						{
							return;
						}
						// showDigPower_ counts down by one for each unforced draw that gets this
						// far.
						if (GameForm.showDigPower_ > 0)
						{
							GameForm.showDigPower_--;
						}
					}
				}
				GameForm.DrawDigPoint(g, x, y, showForce);
				main.AppData.GetInstance().resCom_.DrawSeb(g, (float)(x - 10), (float)(y + 1), 260);
				main.AppData.GetInstance().DrawNumImage(g, 29, (long)GameForm.GetWanpakuMedal(), x + 44, y + 8, 4);
			}
		}

		public static void DrawMedal(Graphics g, int x, int y)
		{
			GameForm.DrawMedal(g, x, y, false);
		}

		/// <summary>
		/// 187, 36 is the default position used by both parameterless forms, which differ only in
		/// whether drawing is forced.
		/// </summary>
		public static void DrawMedal(Graphics g)
		{
			GameForm.DrawMedal(g, 187, 36, true);
		}

		public static void DrawMedal(Graphics g, bool force)
		{
			GameForm.DrawMedal(g, 187, 36, force);
		}

		/// <summary>
		/// In dig mode this sets the prompt and draws a cost badge only for a cost of 1 or more. A
		/// block in an area product gets a red message, and a cost above the current dig points
		/// uses number image 84 instead of 29. Egg and sapling placement skip all of this.
		/// </summary>
		public void DrawNeedDigPower(Graphics g, int x, int y, int needPoint)
		{
			if (GameForm.nowSetChallengeEgg_ || GameForm.nowSetChallengeNaegi_)
			{
				return;
			}
			if (GameForm.buildSelect_ == 0)
			{
				// Nothing is shown for a block whose map is not open.
				if (!GameForm.GetOpenMap((int)GameForm.targetBlock_.x_, (int)GameForm.targetBlock_.y_))
				{
					return;
				}
				if (GameForm.buryItemNow_ != null)
				{
					GameForm.SetReformString("どこに埋めますか？", 0, 255, 0);
				}
				else
				{
					GameForm.SetReformString("どこを壊しましょう？", 0, 255, 0);
				}
				int numImage = 29;
				if (GameForm.GetAreaProductId((int)GameForm.targetBlock_.x_, (int)GameForm.targetBlock_.y_) != -1)
				{
					GameForm.cantSelectCursor_ = true;
					GameForm.SetReformString("エリア内のブロックは壊せません", 255, 0, 0);
				}
				else if (needPoint > GameForm.GetDigPower())
				{
					numImage = 84;
					GameForm.cantSelectCursor_ = true;
					GameForm.SetReformString(GameForm.digName_ + "が足りません", 255, 0, 0);
				}
				if (needPoint >= 1)
				{
					this.apdat_.resGame_.DrawSeb(g, (float)(x - 5), (float)(y - 16), 38, 0);
					this.apdat_.DrawNumImage(g, numImage, (long)needPoint, x + 3, y + 1, 2);
				}
				return;
			}
			if (GameForm.buildSelect_ == 2)
			{
				GameForm.SetReformString("どこに施設を設置しますか？", 0, 255, 0);
			}
		}

		public static int GetWanpakuMedal()
		{
			return GameForm.wanpakuMedal_;
		}

		public void DrawNeedBlockAmount(Graphics g, int x, int y, int needPoint)
		{
			this.apdat_.DrawNumImage(g, 10, (long)needPoint, x, y);
		}

		public void UpdateDigPower()
		{
			this.digAddFrame_++;
		}

		/// <summary>
		/// Counts decimal digits: 0 gives 1, 12345 gives 5; any negative number gives 1.
		/// </summary>
		public static int GetKeta(int num)
		{
			int digits = 1;
			while (num >= 10)
			{
				num /= 10;
				digits++;
			}
			return digits;
		}

		/// <summary>
		/// Shown only while buildSelect_ is positive.
		/// </summary>
		public void DrawBuildBottomInfo(Graphics g)
		{
			if (GameForm.buildSelect_ <= 0)
			{
				return;
			}
			GameForm.DrawBuildBottomInfoContent(g, false);
		}

		public static void DrawBuildBottomInfoSmall(Graphics g)
		{
			GameForm.DrawBuildBottomInfoContent(g, true);
		}

		/// <summary>
		/// With buildSelect_ -2 and a road kind chosen, setChipFrame_ cycles 0 to 1 to 0: at 0 a
		/// touch area 10 px wider on each side is registered, at 1 the button is drawn with frame
		/// 2, TouchAction runs and the counter goes to 2 and back to 0.
		/// </summary>
		public void DrawBuildMode(Graphics g)
		{
			if (GameForm.buildSelect_ == -2)
			{
				SubForm.fps30Now_ = false;
				if (GameForm.nowSetRoadKind_ != -1)
				{
					int buttonY = GameForm.height_ - 34;
					int frameIndex = 0;
					if (GameForm.setChipFrame_ == 1)
					{
						frameIndex = 2;
					}
					else if (GameForm.setChipFrame_ > 1)
					{
						frameIndex = 1;
					}
					this.apdat_.resCom_.DrawSeb(g, 95f, (float)buttonY, 128, frameIndex);
					if (GameForm.setChipFrame_ == 0)
					{
						int margin = 10;
						GameView.AddTouch(g, 5, 95 - margin, buttonY - margin, 50 + margin * 2, 30 + margin * 2, 1835009);
					}
					if (GameForm.setChipFrame_ == 1)
					{
						this.TouchAction();
					}
					if (GameForm.setChipFrame_ > 0)
					{
						GameForm.setChipFrame_++;
					}
					if (GameForm.setChipFrame_ > 1)
					{
						GameForm.setChipFrame_ = 0;
					}
				}
			}
			else if (GameForm.buildSelect_ == -1)
			{
				int margin2 = 5;
				int startX = 20;
				int y = GameForm.height_ - 52;
				int width = 60 + 2 * margin2;
				int height = 30 + 2 * margin2;
				int pitch = 70;
				for (int i = 0; i < 3; i++)
				{
					this.apdat_.resCom_.DrawSeb(g, (float)(startX + pitch * i), (float)y, 79, i);
					string s = string.Empty;
					switch (i)
					{
					case 0:
						s = "掘る";
						break;
					case 1:
						s = "ﾌﾞﾛｯｸ";
						break;
					case 2:
						s = "施設";
						break;
					}
					g.SetColor(75, 36, 5);
					g.DrawString(s, (float)(startX + pitch * i + 41), (float)(y + 10), 2);
					GameView.AddTouch(g, 11, startX + pitch * i - margin2 + 10, y - margin2, width, height, 1179648 | i);
				}
			}
			else
			{
				this.DrawMenuBuild(g, GameForm.buildSelect_);
			}
		}

		public void setSoftKeyBuildMode()
		{
		}

		public static void ResetOffscreenAll()
		{
			GameForm.ResetOffscreenAll(-1);
		}

		/// <summary>
		/// Flags every static layer except 6 and 7 for redrawing on the next RenderGameScreen, then
		/// recomputes the depth-top map.
		/// </summary>
		public static void ResetOffscreenAll(int debugId)
		{
			for (int i = 0; i < GameForm.resetOffscreenId_.Length; i++)
			{
				if (i != 7)
				{
					if (i != 6)
					{
						GameForm.resetOffscreenId_[i] = true;
					}
				}
			}
			GameForm.CulcDepthTopKindMap();
		}
	}
}
