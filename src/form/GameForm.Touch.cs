/*
 * Turns touch events into game actions on a scaled, scrolling map, and holds the view, map-size
 * and map-setup helpers that this work uses. OnTouchCamera gets an event type code and a
 * TouchEvent and converts the screen point to map coordinates through camX_, camY_ and scale_. By
 * type, it then selects chips, blocks, people and animals, pans or zooms the camera, slides the
 * build list, or sets up road and area placement. The work spans several calls: type 0 records
 * candidates and flags, type 8 moves the cursor or camera and drops those candidates once the
 * finger really moves, and type 1 commits or discards them and resets most flags. The static
 * helpers seed random kind-2 chips on a new map, add single chips after a fit check, and keep a 60
 * by 60 scratch grid.
 */
using System;
using Assets.Scripts.data;
using data;
using form;
using bririlin.common.cfg;
using bririlin.unity.surface;
using bririlin.unity.math;
using UnityEngine;
using java.util;
using bririlin.unity.form;
namespace form
{
	public partial class GameForm : MyFormBase
	{
		public void OnTouchCamera(int type, int v, TouchEvent e)
		{
			notDragNow_ = false;
			float map_area_touchSx = e.dx;
			float map_area_touchSy = e.dy;
			// Screen to map conversion: dispx = camX_ + e.x * 100 / scale_. For example, camX_
			// 500, e.x 120 and scale_ 200 give 500 + 60 = 560. The y value first removes the
			// VIEW_Y band at the top of the screen.
			int dispx = (int)camX_ + e.x * 100 / scale_;
			int dispy = (int)camY_ + (e.y - VIEW_Y) * 100 / scale_;
			nowPursuitHumanProductId_ = -1;
			if (setRoadModeVal_ < 0 && !IsCameraScrollOnly())
			{
				if (menuMode_ != 1)
				{
					// Outside the build menu, every touch drops the list selection. With menuMode_
					// 0 this also makes the select_ < 0 test below true.
					select_ = -1;
				}
				// A type 0 touch in the bottom 66 pixels, while the info popup is up, opens the
				// detail form for the touched chip, or failing that the target block. It then
				// returns before any other handling. cantTouchBottomInfo_ blocks this until a type
				// 1 or type 6 event clears it.
				if (bottomInfoShow_ && type == 0 && showInfoPopup_ > 0 && e.y >= height_ - 66 && !cantTouchBottomInfo_ && menuMode_ == 0 && select_ < 0)
				{
					if (touchChip_ != null)
					{
						ShowChipDetail(touchChip_);
						return;
					}
					else if (targetBlock_ != null)
					{
						ShowBlockDetail(targetBlock_);
						return;
					}
				}
			}
			if (type == 5)
			{
				// For type 5, any menu value other than -1 consumes the event, even values the
				// switch does not handle.
				int touch_menu_val = GetTouchAreaMenuVal(e.x, e.y);
				if (touch_menu_val != -1)
				{
					switch (touch_menu_val)
					{
						case 0:
						{
							// A saved extra flag chooses which of the two summon forms opens.
							if (saveDataEx_[SAVE_DATA_EX_SUMMON_ANIMAL_SELECT] == 1)
							{
								Push(SubForm.MakeAnimalSummonMenuForm());
							}
							else
							{
								Push(SubForm.MakeAnimalSummonDefSelectForm());
							}
							break;
						}
					}
					return;
				}
			}
			if (setRoadModeVal_ >= 0)
			{
			}
			else
			{
				if (menuMode_ == 1)
				{
					newEx = e.x;
					if (type == 0)
					{
						// a touch drags the list from where it is pressed, not from the last touch
						oldEx = newEx;
					}
					// The list slide only runs for types 8, 0, 4 and 7. A touch on a selected
					// build item, or one above the bottom list strip, moves the cursor and turns
					// list dragging off.
					if (type == 8 || type == 0 || type == 4 || type == 7)
					{
						if (buildSelect_ >= 1 && select_ >= 0)
						{
							notDragNow_ = true;
							enableListDrag_ = false;
							enableCursorMove_ = true;
						}
						else if (e.y < height_ - BUILD_BOTTOM_LIST_HEIGHT + GetBottomRaise() - SAVE_DATA_EX_16)
						{
							notDragNow_ = true;
							enableListDrag_ = false;
							enableCursorMove_ = true;
						}
						else
						{
							if (enableListDrag_)
							{
								// nowSlide_ is the finger's x movement since the last event, and
								// it only counts while list dragging is enabled.
								nowSlide_ = newEx - oldEx;
							}
							if (buildSelect_ == 1 || buildSelect_ == 2)
							{
								if (select_ == -1)
								{
									enableCursorMove_ = false;
								}
							}
						}
						// This drops absurd deltas. After a type 1 event oldEx is int.MaxValue, so
						// newEx 100 would give 100 - 2147483647 = -2147483547, and that is reset
						// to 0 here rather than scrolling the list.
						if (nowSlide_ > 100000 || nowSlide_ < -100000)
						{
							nowSlide_ = 0;
						}
						// The slide is applied to both scroll values only when a previous x exists
						// and no slide is marked done. The first non-zero slide sets
						// nowSlideDone_, so later ones are skipped until that flag is cleared.
						if (oldEx != int.MaxValue && !nowSlideDone_)
						{
							makeInfoScroll_ -= (int)nowSlide_;
							scrollValue_ -= (int)nowSlide_;
							if (nowSlide_ != 0)
							{
								nowSlideDone_ = true;
							}
						}
					}
					SubForm.showScrollAnounce_ = false;
					oldEx = newEx;
				}
			}
			switch (type)
			{
				case 2:
				{
					break;
				}
				case 0:
				{
					// Any new touch stops camera auto-scroll and clears the one-shot skip flags,
					// including dontSetRoad2_, which a pinch (type 12) sets.
					SetCameraAutoScroll(false, 5);
					InitCameraAutoScroll();
					dontSetArea_ = false;
					dontSetRoad2_ = false;
					cantTouchBottomInfo_ = true;
					touchChipFocusOffReady_ = 0;
					InitReformString();
					touchChipProductId_1_ = -1;
					touchChipProductId_2_ = -1;
					// This sets one of two prompt strings, depending on the build tab; other build
					// states keep the string just reset.
					if (buildSelect_ == 2 && tabChipSelect_ == 5)
					{
						SetReformString("どこを壊しましょう？", 0, CONTEST_NEW_ALL, 0);
					}
					else if (buildSelect_ == 2)
					{
						SetReformString("どこに施設を設置しますか？", 0, CONTEST_NEW_ALL, 0);
					}
					// In road mode, a touch on the current road segment starts a drag of its end
					// point. A touch elsewhere and outside the rect area either queues a road
					// reset at that block, when a road kind is chosen, or clears the start and
					// end.
					if (setRoadModeVal_ >= 0)
					{
						touchBlockList_ = GetBlock(dispx, dispy);
						if (touchBlockList_.Size() > 0)
						{
							Block temp_block_0 = touchBlockList_.ElementAt(0);
							Chip chip0 = GetPosChip(temp_block_0.arrayX_, temp_block_0.arrayY_);
							if (!CheckInnerRestrictArea((int)temp_block_0.x_, (int)temp_block_0.y_))
							{
							}
							else
							{
								if (touchBlockList_.Size() > 0)
								{
									Block block0 = touchBlockList_.ElementAt(0);
									int dx = (int)block0.x_;
									int dy = (int)block0.y_;
									bool roadStartEndSetFlag = false;
									int sx2 = setRoadStartX_;
									int sy2 = setRoadStartY_;
									int ex2 = setRoadEndX_;
									int ey2 = setRoadEndY_;
									int sx1 = setRoadStartX_;
									int sy1 = setRoadStartY_;
									int ex1 = setRoadEndX_;
									int ey1 = setRoadEndY_;
									// Start and end are ordered so that sx2 <= ex2 and sy2 <= ey2.
									// The box is then flattened to a line along its longer side,
									// through the start point.
									if (sx2 > ex2)
									{
										int temp = sx2;
										sx2 = ex2;
										ex2 = temp;
									}
									if (sy2 > ey2)
									{
										int temp0 = sy2;
										sy2 = ey2;
										ey2 = temp0;
									}
									int disX = ex2 - sx2;
									int disY = ey2 - sy2;
									if (disX < 0)
									{
										disX *= -1;
									}
									if (disY < 0)
									{
										disY *= -1;
									}
									// Example: start (10,5) and end (4,8) give x 4..10 and y 5..8.
									// disX 6 >= disY 3, so y collapses to the start row 5, and
									// only touches with dx in 4..10 and dy 5 count as on the road.
									if (disX >= disY)
									{
										ey2 = sy1;
										sy2 = sy1;
									}
									else if (disY >= disX)
									{
										ex2 = sx1;
										sx2 = sx1;
									}
									// With no end set yet, only the start cell itself counts as on
									// the road.
									if (setRoadEndX_ != -1 && setRoadEndY_ != -1)
									{
										if (dx >= sx2 && dx <= ex2 && dy >= sy2 && dy <= ey2)
										{
											roadStartEndSetFlag = true;
										}
									}
									else if (dx == setRoadStartX_ && dy == setRoadStartY_)
									{
										roadStartEndSetFlag = true;
									}
									reservTouchRoadPoint_ = false;
									if (nowSetRoadKind_ != -1)
									{
										reservTouchRoadPoint_ = true;
										// If the touched cell is marked in the 60 by 60 rect grid
										// and more than one cell is marked, touchRoadPoint_ is
										// cleared. A single marked cell keeps it.
										if (targetBlockRectTemp_[dx][dy])
										{
											int cnt = 0;
											for (int rectx = 0; rectx < 60; rectx++)
											{
												for (int recty = 0; recty < 60; recty++)
												{
													if (targetBlockRectTemp_[rectx][recty])
													{
														cnt++;
													}
												}
											}
											if (cnt > 1)
											{
												touchRoadPoint_ = false;
											}
										}
									}
									if (roadStartEndSetFlag)
									{
										touchRoadPoint_ = false;
										SetTouchCursorDrawFrame(60);
										buildPaintMode_ = 1;
										changePaintModeRect_ = true;
										setRoadEndFlag_ = true;
										enableCursorMove_ = false;
										inTouchRoad_ = true;
										SetDammyCursorPosOnly(dispx, dispy);
									}
									else
									{
										if (!CheckBlockIsInRectArea(block0))
										{
											if (nowSetRoadKind_ >= 0)
											{
												resetRoad_ = true;
												resetRoadX_ = (int)block0.x_;
												resetRoadY_ = (int)block0.y_;
											}
											else
											{
												SetRoadStart(-1, -1);
												SetRoadEnd(-1, -1);
											}
										}
									}
								}
							}
							// placeBlock_ is reused, and the touched block's coordinates are
							// copied into it field by field, so it never refers to the map's own
							// block object.
							if (placeBlock_ == null)
							{
								placeBlock_ = new Block();
							}
							placeBlock_.x_ = temp_block_0.x_;
							placeBlock_.y_ = temp_block_0.y_;
							placeBlock_.z_ = temp_block_0.z_;
							placeBlock_.arrayX_ = temp_block_0.arrayX_;
							placeBlock_.arrayY_ = temp_block_0.arrayY_;
							placeBlock_.arrayZ_ = temp_block_0.arrayZ_;
						}
					}
					else if (menuMode_ == 0 && !IsCameraScrollOnly())
					{
						// On the normal map view a person takes priority over an animal, and an
						// animal over a block. The person and animal are kept here and acted on in
						// the type 1 handling. While an egg or seedling challenge is being placed,
						// people and animals are ignored.
						touchBlockList_ = GetBlock(dispx, dispy);
						if (touchBlockList_.Size() > 0)
						{
							Block temporaryBlock = touchBlockList_.ElementAt(0);
						}
						touchHuman_ = GetHuman(dispx, dispy);
						touchAnimal_ = GetAnimal(dispx, dispy);
						if (nowSetChallengeEgg_ || nowSetChallengeNaegi_)
						{
							touchHuman_ = null;
							touchAnimal_ = null;
						}
						bool skip_menu = false;
						if (menuMode_ == 1)
						{
							skip_menu = true;
						}
						if (touchHuman_ != null && !skip_menu)
						{
							if (!nowSetChallengeNaegi_ && !nowSetChallengeEgg_ && touchHuman_.state_ != 9)
							{
								// The touch effect stores the person in arg_, so it can follow
								// them. People in state 9 get no effect.
								TouchEffect touchEff = view_.AddEffect(2, 0, 0, -1, null);
								touchEff.arg_ = touchHuman_;
							}
						}
						else
						{
							if (touchAnimal_ != null && !skip_menu)
							{
							}
							else
							{
								if (touchBlockList_.Size() > 0)
								{
									Block temp_block_1 = touchBlockList_.ElementAt(0);
									Chip chip1 = GetPosChip(temp_block_1.arrayX_, temp_block_1.arrayY_);
									if (!CheckInnerRestrictArea((int)temp_block_1.x_, (int)temp_block_1.y_))
									{
									}
									else
									{
										if (chip1 != null)
										{
											// A touched chip becomes the target and shows the info
											// popup for 40. The break leaves case 0 entirely, so
											// the cursor setup at its end is skipped for chip
											// touches.
											targetChipTemp_ = chip1;
											targetBlock_ = null;
											targetBlockTemp_ = null;
											targetChip_ = chip1;
											showInfoPopup_ = 40;
											if (placeBlock_ == null)
											{
												placeBlock_ = new Block();
											}
											placeBlock_.x_ = temp_block_1.x_;
											placeBlock_.y_ = temp_block_1.y_;
											placeBlock_.z_ = temp_block_1.z_;
											placeBlock_.arrayX_ = temp_block_1.arrayX_;
											placeBlock_.arrayY_ = temp_block_1.arrayY_;
											placeBlock_.arrayZ_ = temp_block_1.arrayZ_;
											break;
										}
										// When the block holds no chip, every chip's animation is
										// stopped and the block becomes the pending target.
										for (int ichip = 0; ichip < allChips_.Size(); ichip++)
										{
											Chip chip = allChips_.ElementAt(ichip);
											chip.animNow_ = false;
										}
										chip1 = null;
										targetChip_ = null;
										targetChipTemp_ = null;
										if (touchBlockList_.Size() > 0)
										{
											Block block1 = touchBlockList_.ElementAt(0);
											targetBlockTemp_ = block1;
										}
									}
									// The reserve position is recorded even when the block lies
									// outside the inner restrict area.
									reservePlaceBlockX_ = temp_block_1.x_;
									reservePlaceBlockY_ = temp_block_1.y_;
									reservePlaceBlockZ_ = temp_block_1.z_;
									reservePlaceBlockArrayX_ = temp_block_1.arrayX_;
									reservePlaceBlockArrayY_ = temp_block_1.arrayY_;
									reservePlaceBlockArrayZ_ = temp_block_1.arrayZ_;
								}
								else
								{
								}
							}
						}
					}
					else
					{
						if (menuMode_ == 1 && buildSelect_ >= 0)
						{
							if (select_ >= 0 || buildSelect_ == 0)
							{
								// In the build menu with an item chosen, or in buildSelect_ 0, a
								// touch can start paint mode. With paint mode already on, it can
								// only move the target block.
								touchBlockList_ = GetBlock(dispx, dispy, 0, 0, 0);
								if (touchBlockList_.Size() > 0)
								{
									if (buildPaintMode_ == 0)
									{
										Block temp_block_2 = touchBlockList_.ElementAt(0);
										bool aleSetPaintModeReady = false;
										if (nowSetChip_ != null)
										{
											bool break_for_flag = false;
											if (targetBlock_ != null)
											{
												// This tests whether the touch hits the footprint of
												// the chip being placed. The footprint runs +x and
												// -y from the target block. For example, a 2 by 2
												// chip anchored at (10,20) covers (10,20), (10,19),
												// (11,20) and (11,19).
												for (int x = 0; x < nowSetChip_.GetSizeW(); x++)
												{
													if (break_for_flag)
													{
														break;
													}
													{
														for (int y = 0; y < nowSetChip_.GetSizeH(); y++)
														{
															int chipx = (int)targetBlock_.x_ + x;
															int chipy = (int)targetBlock_.y_ - y;
															if (temp_block_2.x_ == chipx && temp_block_2.y_ == chipy)
															{
																tempBlock_x_temp = (int)targetBlock_.x_;
																tempBlock_y_temp = (int)targetBlock_.y_;
																changePaintModeRect_ = true;
																aleSetPaintModeReady = true;
																SetTouchCursorDrawFrame(60);
																break_for_flag = true;
																dontdontSetChip_ = true;
																nowTouchRect_ = true;
																SetDammyCursorPosOnly(dispx, dispy);
																break;
															}
														}
													}
												}
											}
										}
										else
										{
											// While an area is being set, chip touches are
											// ignored, so the rect-area test decides instead.
											if (nowSetArea_ >= 0)
											{
												touchChip_ = null;
											}
											if (touchChip_ != null)
											{
												Chip chip2 = GetPosChip(temp_block_2.arrayX_, temp_block_2.arrayY_);
												if (touchChip_ == chip2)
												{
													changePaintModeRect_ = true;
													aleSetPaintModeReady = true;
													targetBlock_ = temp_block_2;
													buildPaintMode_ = 1;
													SetTouchCursorDrawFrame(60);
													touchChipProductId_1_ = chip2.productId_;
													nowTouchRect_ = true;
													SetDammyCursorPosOnly(dispx, dispy);
												}
											}
											else
											{
												if (nowSetArea_ >= 0)
												{
													if (CheckBlockIsInRectArea(temp_block_2))
													{
														changePaintModeRect_ = true;
														aleSetPaintModeReady = true;
														SetTouchCursorDrawFrame(60);
														dontSetChip_ = false;
														dontdontSetChip_ = true;
														nowTouchRect_ = true;
														SetDammyCursorPosOnly(dispx, dispy);
													}
												}
												else
												{
													if (temp_block_2 == targetBlock_)
													{
														changePaintModeRect_ = true;
														aleSetPaintModeReady = true;
														SetTouchCursorDrawFrame(60);
														dontSetChip_ = false;
														dontdontSetChip_ = true;
													}
												}
											}
											// The value 1 marks that a chip or area touch was
											// checked. A drag then sets it to 2, and 2 stops type
											// 1 from picking the chip under the finger.
											touchChipFocusOffReady_ = 1;
										}
										// Blocks with a negative rare_ value can never become the
										// target.
										if (temp_block_2 != null && temp_block_2.rare_ < 0)
										{
											temp_block_2 = null;
											targetBlock_ = null;
										}
										targetBlockTemp_ = temp_block_2;
										Chip chip3 = temp_block_2 != null ? GetPosChip((int)temp_block_2.x_, (int)temp_block_2.y_) : null;
										if (touchChip_ != null && buildSelect_ == 0)
										{
										}
										else
										{
											if (chip3 != null)
											{
												targetChipTemp_ = chip3;
												touchChipProductId_1_ = chip3.productId_;
											}
										}
										// Touching a block other than the current target disables
										// the touch area action. If that block holds a chip, the
										// chip becomes the pending target and both block targets
										// are cleared.
										if (temp_block_2 != targetBlock_)
										{
											blockTouchCantUse_ = true;
											targetBlockTemp_ = temp_block_2;
											touchAreaActionEnable_ = false;
											if (chip3 == null)
											{
												touchChip_ = null;
											}
											else
											{
												targetChipTemp_ = chip3;
												targetBlockTemp_ = null;
												targetBlock_ = null;
											}
										}
										// dontdontSetChip_ overrides dontSetChip_. When it is set,
										// dontSetChip_ keeps its value. Both are cleared at the
										// end of type 1.
										if (!dontdontSetChip_)
										{
											dontSetChip_ = true;
										}
										else
										{
											dontdontSetChip_ = true;
										}
									}
									else
									{
										if (buildPaintMode_ == 1)
										{
											Block temp_block_3 = touchBlockList_.ElementAt(0);
											targetBlockTemp_ = null;
											targetBlock_ = temp_block_3;
											if (!CheckBlockIsInRectArea(targetBlockTemp_))
											{
												buildPaintMode_ = 0;
											}
										}
									}
								}
								else
								{
									// No block under the finger: type 1 then clears both block
									// targets instead of placing anything.
									targetBlockNullFlag_ = true;
								}
							}
						}
					}
					// This is reached by every type 0 event that did not return or break earlier.
					// The cursor is shown at the touch point for 40 frames.
					showCursorFlag_ = true;
					SetCursorDrawFrame(40);
					SetCursorPosOnly(dispx, dispy);
					break;
				}
				case 8:
				{
					if (menuMode_ != 1)
					{
						// Outside the build menu, a drag cancels the pending place block.
						placeBlock_ = null;
					}
					SetCameraAutoScroll(false, 4);
					InitCameraAutoScroll();
					InitReserveBlock();
					nowDrag_ = true;
					if (menuMode_ == 0)
					{
						showInfoPopup_ = 0;
						if (nowSetRoadKind_ == -1)
						{
							SetTouchCursorDrawFrame(0);
						}
						SetCursorDrawFrame(0);
					}
					reservTouchRoadPoint_ = false;
					showCursorFlag_ = false;
					// With two or more fingers down, the drag only hides the cursor, so pinching
					// does not also pan the camera or move the cursor.
					if (UnityEngine.Input.touchCount >= 2)
					{
						break;
					}
					if (nowSetArea_ >= 0)
					{
						dontSetChip_ = true;
					}
					// A drag with a road kind chosen cancels a queued road reset, and makes the
					// next type 1 skip TouchAction once.
					if (nowSetRoadKind_ >= 0)
					{
						resetRoad_ = false;
						dontSetRoad_ = true;
					}
					if (inTouchRoad_)
					{
						touchBlockList_ = GetBlock(dispx, dispy, 0, 0, 0);
						if (touchBlockList_.Size() > 0)
						{
							Block block1 = touchBlockList_.ElementAt(0);
							int dx = (int)block1.x_;
							int dy = (int)block1.y_;
							SetRoadEnd(dx, dy);
							// The same two save slots are written at 808 with the screen-centre
							// map point.
							apdat_.save_.ints[10] = dispx;
							apdat_.save_.ints[11] = dispy;
						}
					}
					// A paint start recorded by type 0 turns on paint mode at the first drag
					// event, unless a chip was touched.
					if (changePaintModeRect_ && touchChip_ == null)
					{
						buildPaintMode_ = 1;
						changePaintModeRect_ = false;
					}
					long dist = 0;
					// dist is taken from the squared drag delta through BririlinMath.Sqrt. Below,
					// it is only tested against 0 and 1.
					dist = (long)(map_area_touchSx * map_area_touchSx + map_area_touchSy * map_area_touchSy);
					dist = BririlinMath.Sqrt(dist);
					dxSum_ += map_area_touchSx;
					dySum_ += map_area_touchSy;
					if (buildPaintMode_ == 1)
					{
						// In paint mode the cursor moves by the delta in map units. For example,
						// dx 10 at scale_ 200 moves it 5. Any movement drops the pending target
						// block.
						map_area_touchSx *= 100.0f / scale_;
						map_area_touchSy *= 100.0f / scale_;
						AddCursorPos((int)map_area_touchSx, (int)map_area_touchSy);
						if (dist != 0)
						{
							targetBlockTemp_ = null;
							dontChangeTargetBlock_ = true;
						}
					}
					else
					{
						touchAreaActionEnable_ = false;
						// A drag beyond 1 cancels every pending touch target, so the type 1 event
						// neither selects nor opens anything for it.
						if (dist > 1)
						{
							touchChipFocusOffReady_ = 2;
							targetChip_ = null;
							targetChipTemp_ = null;
							targetBlockTemp_ = null;
							dontChangeTargetBlock_ = true;
							touchHuman_ = null;
							touchAnimal_ = null;
							if (touchChipFocusOffReady_ == 1)
							{
								touchChipFocusOffReady_ = 2;
							}
						}
						map_area_touchSx *= 100.0f / scale_;
						map_area_touchSy *= 100.0f / scale_;
						// The camera moves against the finger: dragging right by 10 at scale_ 100
						// lowers camX_ by 10. The delta is kept, and also divided by
						// SCROLL_CAM_PER_TIME, for code outside this method.
						SetCameraPosition((int)(camX_ - map_area_touchSx), (int)(camY_ - map_area_touchSy));
						scrollCamX_ = map_area_touchSx;
						scrollCamY_ = map_area_touchSy;
						scrollValX_ = map_area_touchSx / SCROLL_CAM_PER_TIME;
						scrollValY_ = map_area_touchSy / SCROLL_CAM_PER_TIME;
					}
					break;
				}
				case 5:
				{
					break;
				}
				case 3:
				{
					InitReserveBlock();
					SetCameraAutoScroll(true, 3);
					// The drag sums restart at 0 for types 3, 6, 10 and 1.
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				}
				case 6:
				{
					InitReserveBlock();
					SetCameraAutoScroll(true, 2);
					touchHuman_ = null;
					touchAnimal_ = null;
					touchStartX_ = int.MaxValue;
					touchStartY_ = int.MaxValue;
					cantTouchBottomInfo_ = false;
					setRoadEndFlag_ = false;
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				}
				case 10:
				{
					dxSum_ = 0f;
					dySum_ = 0f;
					break;
				}
				case 12:
				{
					InitReserveBlock();
					SetCameraAutoScroll(false, 1);
					InitCameraAutoScroll();
					// A pinch blocks chip, area and road setting until the next touch. Type 0
					// clears dontSetRoad2_ again.
					dontSetChip_ = true;
					dontSetArea_ = true;
					dontSetRoad2_ = true;
					touchBuildDrag_ = false;
					// The raw pinch value can reach 60 above the scale maximum, and values over
					// 100 lose 60, with a floor of 100. For example, 150 gives 90, which is
					// clamped to 100, and 260 gives 200. Raw values 100 to 160 therefore all hold
					// scale 100.
					pinchScaleValue_ = main.AppData.Clamp(pinchScaleValue_ + e.pinch, GetScaleMin(), GetScaleMax() + 60);
					int go_scale = pinchScaleValue_;
					if (go_scale > 100)
					{
						go_scale = main.AppData.ClampMin(go_scale - 60, 100);
					}
					SetScale(go_scale);
					touchDragCamera_ = false;
					break;
				}
				case 1:
				{
					SetCameraAutoScroll(true, 0);
					// A release straight after a pinch clears dontSetRoad2_ and skips all the
					// other release handling, only once.
					if (dontSetRoad2_)
					{
						dontSetRoad2_ = false;
					}
					else
					{
						SetReserveBlock();
						SetDammyCursorPosOnly(int.MaxValue, int.MaxValue);
						cantTouchBottomInfo_ = false;
						setRoadEndFlag_ = false;
						makeInfoDrag_ = false;
						// Setting both x values to int.MaxValue marks that no previous list touch
						// exists; the slide check at 112 relies on this.
						newEx = int.MaxValue;
						oldEx = int.MaxValue;
						nowSlideReduce_ = true;
						enableListDrag_ = true;
						inTouchRoad_ = false;
						if (setRoadModeVal_ >= 0)
						{
							// A road point reserved at type 0 takes effect only when the finger is
							// lifted.
							if (reservTouchRoadPoint_)
							{
								reservTouchRoadPoint_ = false;
								touchRoadPoint_ = true;
							}
							touchBlockList_ = GetBlock(dispx, dispy);
							if (touchBlockList_.Size() > 0)
							{
								Block temp_block_0 = touchBlockList_.ElementAt(0);
								Chip chip0 = GetPosChip(temp_block_0.arrayX_, temp_block_0.arrayY_);
								if (!CheckInnerRestrictArea((int)temp_block_0.x_, (int)temp_block_0.y_))
								{
								}
								else
								{
									if (touchBlockList_.Size() > 0)
									{
										Block block0 = touchBlockList_.ElementAt(0);
										int dx = (int)block0.x_;
										int dy = (int)block0.y_;
										if (dx == setRoadStartX_ && dy == setRoadStartY_)
										{
											SetTouchCursorDrawFrame(60);
											buildPaintMode_ = 1;
											changePaintModeRect_ = true;
											setRoadEndFlag_ = true;
											enableCursorMove_ = false;
										}
										targetBlockTemp_ = block0;
									}
								}
								if (placeBlock_ == null)
								{
									placeBlock_ = new Block();
								}
								placeBlock_.x_ = temp_block_0.x_;
								placeBlock_.y_ = temp_block_0.y_;
								placeBlock_.z_ = temp_block_0.z_;
								placeBlock_.arrayX_ = temp_block_0.arrayX_;
								placeBlock_.arrayY_ = temp_block_0.arrayY_;
								placeBlock_.arrayZ_ = temp_block_0.arrayZ_;
							}
						}
						else
						{
							if (buildSelect_ >= 0 && select_ < 0)
							{
								// The list layout argument depends on the tab: 4 for tab 6, 1 for
								// tab 4, and 2 for the others.
								int tab = -1;
								switch (tabChipSelect_)
								{
									case 6:
									{
										tab = GetTouchListSelect(4, e.x, e.y);
										break;
									}
									case 4:
									{
										tab = GetTouchListSelect(1, e.x, e.y);
										break;
									}
									default:
									{
										tab = GetTouchListSelect(2, e.x, e.y);
										break;
									}
								}
								// An item is chosen only when the release lands on the same entry
								// as readyValue_, which is set outside this method. Lifting the
								// finger over a different entry chooses nothing.
								if (tab == readyValue_ && readyValue_ != -1)
								{
									select_ = readyValue_;
									nowSetChip_ = null; // the last chosen facility (maybe used up) is put anew at the next frame
									resetCameraPosition_ = true;
									invalidReplace_ = 4;
									if (tabChipSelect_ == 6)
									{
										// Values of 10000 and above pick a road kind, so 10003
										// enters road mode with kind 3. The method returns before
										// the rest of the release handling.
										if (select_ >= 10000)
										{
											setRoadModeVal_ = select_ - 10000;
											SetRoadEnd(-1, -1); // the road starts at the chosen start; none is drawn yet
											InitBackToMain();
											SetSoftLabel(0, 1);
											ResetAllBlockOffScreen();
											CheckRoadSetablePos();
											return;
										}
										// A locked area opens its unlock form and is not chosen.
										if (GetLockArea(select_))
										{
											Area area = main.AppData.GetTargetArea(select_);
											Push(SubForm.MakeAreaUnlockForm(area));
											select_ = -1;
										}
										else
										{
											SetSoftLabel(SAVE_DATA_EX_16, 1);
											if (nowSetArea_ == 1)
											{
												SetSoftLabel(0, 1);
											}
											nowSetArea_ = select_;
											dontSetChip_ = true;
											ResetAllBlockOffScreen();
											CulcSetablePos();
											// The cursor starts on the block at the screen centre,
											// camX_ + GetGameWidth() / 2, and a place block is
											// made only if that block lies inside the inner
											// restrict area.
											apdat_.save_.ints[10] = (int)camX_ + GetGameWidth() / 2;
											apdat_.save_.ints[11] = (int)camY_ + GetGameHeight() / 2;
											java.util.Vector block_temp_0 = (java.util.Vector)GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]);
											if (block_temp_0.Size() > 0)
											{
												cursorBlock_ = GetBlock(apdat_.save_.ints[10], apdat_.save_.ints[11]).ElementAt(0);
											}
											if (block_temp_0.Size() > 0 && CheckInnerRestrictArea((int)cursorBlock_.x_, (int)cursorBlock_.y_))
											{
												placeBlock_ = new Block();
												placeBlock_.x_ = cursorBlock_.x_;
												placeBlock_.y_ = cursorBlock_.y_;
												placeBlock_.z_ = cursorBlock_.z_;
												placeBlock_.arrayX_ = cursorBlock_.arrayX_;
												placeBlock_.arrayY_ = cursorBlock_.arrayY_;
												placeBlock_.arrayZ_ = cursorBlock_.arrayZ_;
											}
										}
									}
									else
									{
										// Tabs 0 to 3 go to chip setting; tab 4 does nothing more
										// here.
										if (tabChipSelect_ < 4)
										{
											GotoSetChip();
										}
									}
								}
							}
						}
						if (showCursorFlag_)
						{
							SetCursorDrawFrame(40);
						}
						buildPaintMode_ = 0;
						touchAreaActionEnable_ = true;
						SetTouchCursorDrawFrame(0);
						if (dontSetRoad_)
						{
							dontSetRoad_ = false;
						}
						else
						{
							TouchAction();
						}
						BreakTargetChip(dispx, dispy);
						// Unless a drag cancelled the touch, the chip under the release point
						// becomes the pending chip and then moves into touchChip_ below.
						if (touchChipFocusOffReady_ != 2)
						{
							touchUpBlockList_ = GetBlock(dispx, dispy, 0, 0, 0);
							if (touchUpBlockList_.Size() > 0)
							{
								Block block1 = touchUpBlockList_.ElementAt(0);
								Chip chip1 = GetPosChip((int)block1.x_, (int)block1.y_);
								if (chip1 == null)
								{
									targetChipTemp_ = null;
								}
								else
								{
									targetChipTemp_ = chip1;
									targetBlock_ = null;
									SetCursorPosOnly(dispx, dispy);
								}
							}
						}
						if (targetChipTemp_ != null)
						{
							touchChip_ = targetChipTemp_;
							targetChipTemp_ = null;
						}
						dxSum_ = 0f;
						dySum_ = 0f;
						touchStartX_ = int.MaxValue;
						touchStartY_ = int.MaxValue;
						// For the area placement case, the block under the release point is used,
						// and only if it is inside the restrict bounds: x at most RESTRICT_AREA_X
						// and y at least RESTRICT_AREA_Y.
						if (nowSetArea_ == 1)
						{
							java.util.Vector<Block> block_temp1 = new java.util.Vector<Block>();
							block_temp1 = GetBlock(dispx, dispy, 0, 0, 0);
							if (block_temp1.Size() > 0)
							{
								Block blockPush = block_temp1.ElementAt(0);
								if (blockPush != null && blockPush.x_ <= RESTRICT_AREA_X && blockPush.y_ >= RESTRICT_AREA_Y)
								{
									if (menuMode_ != 0 && !dontdontSetChip_)
									{
										targetBlock_ = blockPush;
										if (nowSetChip_ != null)
										{
											nowSetChip_.x_ = targetBlock_.x_;
											nowSetChip_.y_ = targetBlock_.y_;
											nowSetChip_.z_ = targetBlock_.z_;
										}
										else
										{
											if (nowSetBlock_ != null)
											{
												nowSetBlock_.x_ = targetBlock_.x_;
												nowSetBlock_.y_ = targetBlock_.y_;
												nowSetBlock_.z_ = targetBlock_.z_;
											}
										}
									}
									SetCursorPos(dispx, dispy);
									// nowDrag_ is set by any type 8 event, so a release that
									// follows a drag moves the cursor but does not place.
									if (!nowDrag_)
									{
										SetPlaceBlock(targetBlock_);
									}
								}
							}
						}
						else
						{
							// A drag that moved sets this flag, and the release only clears it,
							// leaving the target unchanged.
							if (dontChangeTargetBlock_)
							{
								dontChangeTargetBlock_ = false;
							}
							else
							{
								if (targetBlockNullFlag_)
								{
									targetBlock_ = null;
									targetBlockTemp_ = null;
									targetBlockNullFlag_ = false;
								}
								else
								{
									if (touchChip_ != null)
									{
										SetCursorPos(dispx, dispy);
									}
									else
									{
										if (targetBlockTemp_ != null && targetBlockTemp_.x_ <= RESTRICT_AREA_X && targetBlockTemp_.y_ >= RESTRICT_AREA_Y)
										{
											if (menuMode_ != 0 && !dontdontSetChip_)
											{
												targetBlock_ = targetBlockTemp_;
												if (nowSetChip_ != null)
												{
													nowSetChip_.x_ = targetBlock_.x_;
													nowSetChip_.y_ = targetBlock_.y_;
													nowSetChip_.z_ = targetBlock_.z_;
												}
												else
												{
													if (nowSetBlock_ != null)
													{
														nowSetBlock_.x_ = targetBlock_.x_;
														nowSetBlock_.y_ = targetBlock_.y_;
														nowSetBlock_.z_ = targetBlock_.z_;
													}
												}
											}
											SetCursorPos(dispx, dispy);
											if (!nowDrag_)
											{
												SetPlaceBlock(targetBlock_);
											}
										}
									}
								}
							}
						}
						showCursorFlag_ = false;
						// The release opens a person's info form, or else an animal form unless
						// the animal is a fish or ignores touch. Nothing opens while a challenge
						// item is being placed.
						if (!nowSetChallengeNaegi_ && !nowSetChallengeEgg_)
						{
							if (touchHuman_ != null)
							{
								SubForm new_subForm = new SubForm(BOTTOM_INFO_OFF_ZURE_Y);
								new_subForm.humanProductId_ = touchHuman_.productId_;
								Push(new_subForm);
							}
							else
							{
								if (touchAnimal_ != null && !touchAnimal_.IsFish() && !touchAnimal_.IsTouchIgnore())
								{
									SubForm animal_subForm = new SubForm(65);
									Push(animal_subForm);
								}
							}
						}
						// These resets end every normal release, so each flag set during the touch
						// lasts for one gesture only.
						SetNowSetChip();
						dontSetChip_ = false;
						dontdontSetChip_ = false;
						nowDrag_ = false;
						nowTouchRect_ = false;
					}
					break;
				}
			}
			// The last event type is kept for the next call and for other code.
			beforeTouchType_ = type;
		}
		/// <summary>
		/// This fills and returns the one shared array, so a caller holding an earlier result sees
		/// it overwritten.
		/// </summary>
		private int[] GetScaleRange()
		{
			getScaleRange_tmp[0] = GetScaleMin();
			getScaleRange_tmp[1] = GetScaleMax();
			return getScaleRange_tmp;
		}
		/// <summary>
		/// Every branch here returns SCREEN_MIN_SIZE.
		/// </summary>
		private int GetScaleMin()
		{
			if (bririlin.common.cfg.Config.DEBUG)
			{
				if (view_.GetGameWidth() > 240)
				{
					return SCREEN_MIN_SIZE;
				}
				return SCREEN_MIN_SIZE;
			}
			if (view_.GetGameWidth() > 240)
			{
				return SCREEN_MIN_SIZE;
			}
			return SCREEN_MIN_SIZE;
		}
		private int GetScaleMax()
		{
			return 200;
		}
		public int GetGameWidth()
		{
			// A scale_ of zero is replaced by 100, and that replacement is stored, before
			// dividing. The result is the visible map width: a 480-pixel view with VIEW_X 0 at
			// scale_ 200 shows 240.
			if (scale_ == 0)
			{
				scale_ = 100;
			}
			return (view_.GetGameWidth() - VIEW_X) * 100 / scale_;
		}
		public int GetGameHeight()
		{
			if (scale_ == 0)
			{
				scale_ = 100;
			}
			return (view_.GetGameHeight() - VIEW_Y) * 100 / scale_;
		}
		public int GetViewOffsetX()
		{
			// Adding this to a map x coordinate gives its screen x.
			return VIEW_X - (int)camX_;
		}
		public int GetViewOffsetY()
		{
			return VIEW_Y - (int)camY_;
		}
		public bool IsPause_()
		{
			return isPause_;
		}
		/// <summary>
		/// The map size is kept in static fields shared by every GameForm.
		/// </summary>
		public static void SetNowMapSize(int width, int height, int depth)
		{
			mapWidth = width;
			mapHeight = height;
			mapDepth = depth;
		}
		public static int GetNowMapWidth()
		{
			return mapWidth;
		}
		public static int GetNowMapHeight()
		{
			return mapHeight;
		}
		public static int GetNowMapDepth()
		{
			return mapDepth;
		}
		public static void InitGameStart(int slot, string name, bool newGame)
		{
			// FirstInit2 runs before NewGame, and the name is stored after it, so that NewGame's
			// save state holds the name.
			FirstInit2();
			main.AppData.GetInstance().NewGame(slot, newGame);
			main.AppData.GetInstance().save_.strs[0] = name;
			// 新しい園の眺め (続きからはこの後 LoadGame が読んだ眺めになる)
			GameForm game = main.AppData.GetInstance().frmGame_;
			// The camera is set so that map x 28 * (RESTRICT_AREA_Y + 60 + RESTRICT_AREA_X) / 2
			// and map y 840 sit at the centre of the view, using the game form's current scale.
			camX_ = 28 * (RESTRICT_AREA_Y + 60 + RESTRICT_AREA_X) / 2 - game.GetGameWidth() / 2;
			camY_ = 840 - game.GetGameHeight() / 2;
			game.InitCameraAutoScroll();
		}
		public static void SetMapTree()
		{
			int x0 = 1;
			int x1 = 8;
			int x2 = SAVE_DATA_EX_16;
			int x3 = 24;
			int x4 = TOUCH_BAR_AREA;
			// Kind 2 chips are scattered over rows 6 up to CANT_PASS_WATER_AMOUNT. Each cell is
			// tested with Random(n) == 1, and n rises from 3 to 6 across the column bands, so
			// later bands are tested against larger ranges. Each chip must still pass
			// CheckChipSet.
			for (int i = 6; i < CANT_PASS_WATER_AMOUNT; i++)
			{
				for (int j = x0; j < x1; j++)
				{
					if (main.AppData.Random(3) == 1)
					{
						SetChipToMap(2, i, j);
					}
				}
				for (int k = x1; k < x2; k++)
				{
					if (main.AppData.Random(4) == 1)
					{
						SetChipToMap(2, i, k);
					}
				}
				for (int l = x2; l < x3; l++)
				{
					if (main.AppData.Random(5) == 1)
					{
						SetChipToMap(2, i, l);
					}
				}
				for (int m = x3; m < x4; m++)
				{
					if (main.AppData.Random(6) == 1)
					{
						SetChipToMap(2, i, m);
					}
				}
			}
			// Two more sparse bands follow: columns 33 to 36 tested against 8, and, from row 25,
			// columns 38 to 54 tested against 12.
			for (int n = 6; n < CANT_PASS_WATER_AMOUNT; n++)
			{
				for (int i = 33; i < 37; i++)
				{
					if (main.AppData.Random(8) == 1)
					{
						SetChipToMap(2, n, i);
					}
				}
			}
			for (int n = 25; n < CANT_PASS_WATER_AMOUNT; n++)
			{
				for (int i = 38; i < 55; i++)
				{
					if (main.AppData.Random(12) == 1)
					{
						SetChipToMap(2, n, i);
					}
				}
			}
		}
		public static void SetChipToMap(int kind, int x, int y)
		{
			// This uses direction 3 and no forcing, so the chip is added only if CheckChipSet
			// accepts it.
			SetChipToMap(kind, 3, x, y, false);
		}
		public static void SetChipToMap(int kind, int dir, int x, int y, bool force)
		{
			Chip chip = new Chip(kind, x, y);
			chip.constFinish_ = true;
			chip.dir_ = dir;
			chip.SetSize();
			bool canSetChip = true;
			// The block at the chip's cell is looked up even when force skips the check.
			Block block = GetBlockPos(x, y);
			if (force)
			{
				canSetChip = true;
			}
			else
			{
				if (!CheckChipSet(chip, block))
				{
					canSetChip = false;
				}
			}
			if (canSetChip)
			{
				// An accepted chip is added to the shared chip list, and its cells are marked as
				// unavailable for later chips.
				allChips_.AddElement(chip);
				SetCantSetChip(chip);
			}
			chip = null;
		}
		public static void InitTempMakeMap()
		{
			for (int i = 0; i < 60; i++)
			{
				for (int j = 0; j < 60; j++)
				{
					tempMakeMap[i][j] = false;
				}
			}
		}
		public static void SetTrueTempMakeMap(int x, int y)
		{
			// Writes outside the 60 by 60 grid are ignored.
			if (x < 0 || y < 0 || x >= 60 || y >= 60)
			{
				return;
			}
			tempMakeMap[x][y] = true;
		}
		public static bool GetTempMakeMap(int x, int y)
		{
			// Reads outside the grid return true, so cells off the map count as already marked.
			if (x < 0 || y < 0 || x >= 60 || y >= 60)
			{
				return true;
			}
			return tempMakeMap[x][y];
		}
	}
}
