/*
 * Renders the game screen each frame, maps packed touch codes to the form's fields, and handles
 * teardown, state labels, build-list sorting and detail popups. _draw clears the z-sorted objects,
 * registers the camera touch area while the form is on top, then makes its drawing calls in a
 * fixed order: background, the scaled offscreen world image, effects, status panels, menus and the
 * sort menu. GetTouchValue and SetTouchValue switch on the same masked type codes, so UI
 * components read and write the same fields. Several setters raise flags such as
 * sortBuildListFlag_, which SortBuildList consumes once to rebuild chipOrder.
 */
using bririlin.unity.ui;
using bririlin.unity.util;
using bririlin.unity.surface;
using data;
using Assets.Scripts.data;
using bririlin.unity.form;
using surface;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public void _draw(Graphics g)
		{
			errLine_ = 1;
			// Cleared before any drawing so this frame's draw calls start from an empty z-sort
			// list.
			apdat_.ClearZSortObjects();
			frame_ = formMan_.loopCounter_;
			if (apdat_.IsTopForm(this))
			{
				// Before the first touch on component 17, its area extends far past the screen
				// (-1000 to 1000 on both axes) with flag 40. Afterwards it is limited to the view
				// rectangle.
				if (view_.CheckFirstTouch(17))
				{
					GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, TouchOption.Drag(1, 1).Flag(40));
				}
				else
				{
					GameView.AddTouch(g, 17, VIEW_X, 0, VIEW_W, VIEW_H + VIEW_Y, 0, TouchOption.Drag(1, 1));
				}
			}
			Graphics graphics = g;
			int vIEW_W = VIEW_W;
			int vIEW_H = VIEW_H;
			VIEW_W = GetGameWidth();
			VIEW_H = GetGameHeight();
			g = graphics;
			VIEW_W = vIEW_W;
			VIEW_H = vIEW_H;
			DrawBackGround(g);
			DrawConstMode(g);
			// Scales the game-sized region of the offscreen image into the view rectangle.
			g.DrawScaledImage(offscreen_.Image, VIEW_X, VIEW_Y, VIEW_W, VIEW_H, VIEW_X, VIEW_Y, GetGameWidth(), GetGameHeight());
			DrawNightBlack(g);
			DrawAllLight(g, (int)camX_, (int)camY_);
			DrawAllTresureEffect(g, (int)camX_, (int)camY_);
			DrawSelectNeedDigPoint(g, (int)camX_, (int)camY_);
			DrawPaperSnow(g);
			DrawMonthlyNews(g, true);
			DrawMonthlyNewsOnlyString(g, false);
			DrawMonthlyNewsOnlyString2(g, false);
			DrawAllBlockStatus(g);
			DrawChangePaintModeButton(g);
			DrawBuildBottomInfo(g);
			DrawTouchBar(g);
			DrawInvest(g);
			// Countdown that keeps the bottom popup visible. It is held at 2 while buildSelect_ is
			// 0 or more. When selection ends it drops to 1 and the popup still draws for one more
			// frame, then to 0.
			if (showInfoPopup_ > 0)
			{
				showInfoPopup_--;
			}
			if (buildSelect_ >= 0)
			{
				showInfoPopup_ = 2;
			}
			if (touchChip_ != null || targetBlock_ != null)
			{
				if (showInfoPopup_ > 0)
				{
					int infoType = 2;
					if (touchChip_ != null)
					{
						infoType = 0;
					}
					else if (targetBlock_ != null)
					{
						infoType = 2;
					}
					// Build selections 1 and 2 override the chip and block choice and pass -1.
					if (buildSelect_ == 1 || buildSelect_ == 2)
					{
						infoType = -1;
					}
					DrawBottomInfoPopup(g, infoType);
				}
			}
			DrawNowAreaInfo(g);
			DrawPopup(g);
			DrawBottomHumanInfo(g);
			DrawParkStatus(g, 2, 40);
			if (setRoadModeVal_ >= 0)
			{
				DrawBuildLoop(g, true);
			}
			else
			{
				DrawBuildLoop(g);
			}
			DrawParkUpEff(g);
			DrawNowUpEff(g);
			DrawMedal(g, false);
			// The challenge banner shows only in main menu mode 0, on the top form, and while no
			// egg, naegi or road placement is active.
			if (menuMode_ == 0 && formMan_.GetTopForm() == this && !nowSetChallengeEgg_ && !nowSetChallengeNaegi_ && nowSetRoadKind_ == -1)
			{
				DrawChallengeTopFrame(g);
				nowChallenge_.Draw(g);
			}
			Chip chip = touchChip_;
			Block block = targetBlock_;
			if (chip != null || block != null)
			{
				int num = 0;
				int num2 = 0;
				bool flag = true;
				if (chip != null)
				{
					num = (int)chip.x_;
					num2 = (int)chip.y_;
					if (chip.digCost_ < 0)
					{
						flag = false;
					}
				}
				// When both are set, the block's position replaces the chip's. A negative digCost_
				// on either hides the dig button.
				if (block != null)
				{
					num = (int)block.x_;
					num2 = (int)block.y_;
					if (block.digCost_ < 0)
					{
						flag = false;
					}
				}
				if (flag)
				{
					SubForm.DrawDigButton(g, num, num2);
				}
			}
			DrawNowMonthStatus(g);
			DrawNowSetInfo(g);
			DrawMainMenu(g);
			DrawWorldUseChip(g);
			DrawUseDigPoint(g);
			DrawSpotInfo(g);
			DrawZoneInfo(g);
			SubForm.DrawMenuOnOffButton(g);
			DrawInfoItemAll(g);
			DrawHayaokuri(g);
			UpdateOffscreenTopBar(g);
			DrawBuildMode(g);
			if (showSortMenu_)
			{
				GameView.AddTouch(g, 4, 0, 0, 240, height_ - 66, GameView.KEYID_SOFT2, TouchOption.Create(8));
				GameView.AddTouch(g, 4, 84, height_ - 90, 200, 90, GameView.KEYID_SOFT2, TouchOption.Create(8));
				gameHeight_ = view_.GetGameHeight();
				SubForm.DrawSortBuildMenu(g, gameHeight_);
			}
		}

		/// <summary>
		/// Nothing is drawn when the challenge kind_ is 0.
		/// </summary>
		private void DrawChallengeTopFrame(Graphics g)
		{
			if (nowChallenge_.kind_ == 0)
			{
				return;
			}
			apdat_.resGame_.DrawSeb(g, 0f, 23f, 77);
			g.SetColor(22, 22, 22);
			g.SetFont(font10px_);
			g.DrawString(nowChallenge_.GetName() + string.Empty, 120f, 29f, 2);
			g.SetFont(font12px_);
		}

		public override bool Finish()
		{
			// Each resource is set to null after disposal, so a repeated Finish does not dispose
			// it again.
			base.Finish();
			if (apdat_.resGame_ != null)
			{
				apdat_.resGame_.Dispose();
			}
			apdat_.resGame_ = null;
			if (offscreen_ != null)
			{
				offscreen_.Dispose();
			}
			offscreen_ = null;
			return true;
		}

		public void ChangeState(int state)
		{
			SetStateSoftLabel(state);
			state_ = state;
		}

		/// <summary>
		/// Each state's row holds two indices into AppData.softLabels_. A null row leaves the
		/// current labels unchanged.
		/// </summary>
		public void SetStateSoftLabel(int state)
		{
			int[] array = softLabels_[state];
			if (array != null)
			{
				int num = array[0];
				int num2 = array[1];
				SetSoftLabel(main.AppData.softLabels_[num], main.AppData.softLabels_[num2], null, null);
			}
		}

		public override bool Resume()
		{
			base.Resume();
			return true;
		}

		public static void ResetOffscreenId(int id)
		{
			ResetOffscreenId(id, -1);
		}

		/// <summary>
		/// id must be within resetOffscreenId_.
		/// </summary>
		public static void ResetOffscreenId(int id, int debugId)
		{
			resetOffscreenId_[id] = true;
		}

		public override int GetTouchValue(int type, int index)
		{
			// The mask clears the low 16 bits, so any index packed there is dropped. For example,
			// 131077 becomes 131072 and returns select_. Codes 131072 and 1310720 both return
			// select_.
			type &= -65536;
			switch (type)
			{
			case 131072:
				return select_;
			case 983040:
				return buildPaintMode_;
			case 1048576:
				return timeControl_;
			case 1179648:
				return buildSelect_;
			case 1376256:
				return tabChipSelect_;
			case 1310720:
				return select_;
			case 262144:
				return scrollValue_;
			case 1507328:
				return 0;
			case 1572864:
				return areaMenuSelect_;
			case 1638400:
				return buildSortType_;
			case 1703936:
				return 0;
			case 1245184:
				return digFrame_;
			case 1966080:
				return nowSelectDigTool_;
			case 2031616:
				return nowSelectDigTool_;
			case 1835008:
				return setChipFrame_;
			default:
				return base.GetTouchValue(type, index);
			}
		}

		public override void SetTouchValue(int type, int value)
		{
			// Uses the same masking as GetTouchValue. Codes not listed here fall through to the
			// base form.
			type &= -65536;
			switch (type)
			{
			case 131072:
				select_ = value;
				break;
			case 983040:
				buildPaintMode_ = value;
				break;
			case 1048576:
				timeControl_ = value;
				break;
			case 1179648:
				buildSelect_ = value;
				// Changing the build selection reapplies the camera position and clears the
				// pending selection. oldEx is reset to int.MaxValue.
				SetCameraPosition((int)camX_, (int)camY_);
				preSelect_ = -1;
				readyValue_ = -1;
				oldEx = int.MaxValue;
				break;
			case 1376256:
				{
					// Tab 5 is ignored unless menu flag 6 is enabled. The "new" marker is cleared
					// both for the tab being left and the tab entered, and tab 6 uses slot 3.
					if (value == 5 && !GetMenuEnableFlag(6))
					{
						break;
					}
					if (tabChipSelect_ >= 0 && tabChipSelect_ < 4)
					{
						buildCategoryNew_[tabChipSelect_] = 0;
					}
					if (tabChipSelect_ == 6)
					{
						buildCategoryNew_[3] = 0;
					}
					tabChipSelect_ = value;
					culcSettablePosFlag_ = true;
					SubForm.SortInfoList();
					// Opening tab 5 forces buildSelect_ to 0.
					if (tabChipSelect_ == 5)
					{
						buildSelect_ = 0;
					}
					preSelect_ = -1;
					SubForm.nowSelectChip = null;
					SubForm.nowSelectBlock = null;
					SubForm.nowSelectRoadBlock_ = null;
					if (tabChipSelect_ >= 0 && tabChipSelect_ < 4)
					{
						buildCategoryNew_[tabChipSelect_] = 0;
					}
					if (tabChipSelect_ == 6)
					{
						buildCategoryNew_[3] = 0;
					}
					SubForm.showScrollAnounce_ = true;
					break;
				}
			case 1310720:
				{
					// 9999 clears select_. Any other value that matches preSelect_ is a second tap
					// on the same item and confirms it in readyValue_.
					if (value != 9999)
					{
						makeInfoDrag_ = true;
						if (notDragNow_)
						{
							makeInfoDrag_ = false;
						}
						oldEx = int.MaxValue;
						if (value == preSelect_)
						{
							if (tabChipSelect_ != 6)
							{
								readyValue_ = value;
								CulcChipAffMap();
							}
							else
							{
								readyValue_ = value;
								// On tab 6, values of 10000 and above are roads; num + 10000
								// equals readyValue_, so tapping 10003 twice passes 10003 to
								// GetRoadKind. Start and end both take the center camera block, so
								// the road begins as a single point.
								if (readyValue_ >= 10000)
								{
									int num = readyValue_ - 10000;
									nowSetRoadKind_ = SubForm.GetRoadKind(num + 10000);
									Block centerCameraBlock = GetCenterCameraBlock();
									if (centerCameraBlock != null)
									{
										int num2 = (int)centerCameraBlock.x_;
										int num3 = (int)centerCameraBlock.y_;
										setRoadStartX_ = num2;
										setRoadStartY_ = num3;
										setRoadEndX_ = num2;
										setRoadEndY_ = num3;
									}
								}
							}
						}
						preSelect_ = value;
					}
					else
					{
						select_ = -1;
					}
					// Runs for every value, including 9999.
					culcSettablePosWait_ = 2;
					enableCursorMove_ = false;
					break;
				}
			case 262144:
				scrollValue_ = value;
				break;
			case 1507328:
				// Toggles no matter what value is passed.
				bottomInfoShow_ = !bottomInfoShow_;
				break;
			case 1572864:
				areaMenuSelect_ = value;
				break;
			case 1638400:
				buildSortType_ = value;
				showSortMenu_ = false;
				sortBuildListFlag_ = true;
				culcSettablePosFlag_ = true;
				break;
			case 1703936:
				// Value 0 enters build mode. Any other value opens a SubForm with that main menu
				// value. Both paths then save and recompute the depth kind map.
				if (value == 0)
				{
					ToBuildMode();
					apdat_.SaveGame(true);
					CulcDepthTopKindMap();
					SubForm.showScrollAnounce_ = true;
				}
				else
				{
					SubForm.showMainMenuVal_ = value;
					SubForm.showMainMenuFrame_ = 0;
					SubForm.showSubMenuVal_ = -1;
					Push(new SubForm(11, 5, 80));
					apdat_.SaveGame(true);
					CulcDepthTopKindMap();
				}
				break;
			case 1245184:
				digFrame_ = value;
				break;
			case 1966080:
				// Steps forward through tools 0 to 4, wrapping 4 to 0 and skipping disabled tools.
				// From 4 with tool 0 disabled and tool 1 enabled, it ends at 1. At least one tool
				// must be enabled for the loop to end.
				nowSelectDigTool_++;
				if (nowSelectDigTool_ > 4)
				{
					nowSelectDigTool_ = 0;
				}
				while (!IsEnableDigTool(nowSelectDigTool_))
				{
					nowSelectDigTool_++;
					if (nowSelectDigTool_ > 4)
					{
						nowSelectDigTool_ = 0;
					}
				}
				break;
			case 2031616:
				// Steps backward with the same rule, wrapping 0 to 4.
				nowSelectDigTool_--;
				if (nowSelectDigTool_ < 0)
				{
					nowSelectDigTool_ = 4;
				}
				while (!IsEnableDigTool(nowSelectDigTool_))
				{
					nowSelectDigTool_--;
					if (nowSelectDigTool_ < 0)
					{
						nowSelectDigTool_ = 4;
					}
				}
				break;
			case 1835008:
				setChipFrame_ = value;
				break;
			case 1900544:
				// The menu is on only when value is 0.
				menuOnOff_ = value == 0;
				break;
			default:
				base.SetTouchValue(type, value);
				break;
			}
		}

		/// <summary>
		/// Rebuilds the order only when the flag is set, then clears it.
		/// </summary>
		public static void SortBuildList()
		{
			if (!sortBuildListFlag_)
			{
				return;
			}
			Log.Print("★★★★buildSortType_ : " + buildSortType_);
			int[] array = new int[Chip.KIND_CHIP_ALL];
			chipOrder = new int[Chip.KIND_CHIP_ALL];
			for (int i = 0; i < Chip.KIND_CHIP_ALL; i++)
			{
				chipOrder[i] = i;
				Chip targetChip = main.AppData.GetTargetChip(i);
				// Type 1 sorts by footprint area and type 2 by rare_. Any other type leaves every
				// key at 0, so chipOrder stays the identity.
				switch (buildSortType_)
				{
				case 1:
					array[i] = targetChip.GetSizeH() * targetChip.GetSizeW();
					break;
				case 2:
					array[i] = (int)targetChip.rare_;
					break;
				}
			}
			if (buildSortType_ != 0)
			{
				// Bubble sort that swaps keys and chipOrder together. The strict < keeps equal
				// keys in index order. Keys [4,1,4] give chipOrder [1,0,2].
				for (int j = 0; j < array.Length; j++)
				{
					for (int num = array.Length - 1; num > j; num--)
					{
						int num2 = array[num - 1];
						int num3 = array[num];
						if (num3 < num2)
						{
							int num4 = array[num - 1];
							array[num - 1] = array[num];
							array[num] = num4;
							int num5 = chipOrder[num - 1];
							chipOrder[num - 1] = chipOrder[num];
							chipOrder[num] = num5;
						}
					}
				}
			}
			sortBuildListFlag_ = false;
		}

		public override bool OnTouchEvent(TouchEvent e)
		{
			// Only component 17, the camera area registered in _draw, is handled here, and it
			// returns false. All other touches return true.
			if (e.component.id == 17)
			{
				OnTouchCamera(e.type, e.component.value, e);
				return false;
			}
			return true;
		}

		public void ShowChipDetail(Chip c)
		{
			if (c == null)
			{
				return;
			}
			SubForm.nowDetailChip_ = c;
			// Base chips open SubForm 54 and other chips open 45. A null chip opens nothing.
			if (!c.baseFlag_)
			{
				Push(new SubForm(45));
			}
			else
			{
				Push(new SubForm(54));
			}
		}

		public void ShowBlockDetail(Block b)
		{
			// A null block opens nothing. Otherwise the block is stored for SubForm 46 before it
			// is pushed.
			if (b != null)
			{
				SubForm.nowDetailBlock_ = b;
				Push(new SubForm(46));
			}
		}
	}
}
