/*
 * Draws the contest tally window as two pages whose rows reveal their points as frame_ advances.
 * It keeps the running contest point total and derives a rank from cumulative thresholds in
 * nextContestPoint. AddContestPoint queues one entry into nowGetContestPrize_ for each rank
 * crossed, and the GetCulcPoint_ helpers map a raw value to points by fixed integer divisors. The
 * rest of the partial draws windows, quest-board rows, landmark panels and the owned-materials
 * bar. It also fills the four-slot landmark cost buffers tCost1_ to tCost4_ and turns a human's
 * four stats into a job-change percentage.
 */
using java.util;
using System.Linq;
using Assets.Scripts.data;
using data;
using main;
using bririlin.unity.form;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Renders one frame of the tally. Page 0 (nowPage_ 0) shows visitors and three level sums.
		/// Page 1 shows the scene, fun and heal indices, customer income and the grand total. Each
		/// point column appears only once frame_ reaches that row's reveal frame.
		/// </summary>
		public void DrawContestWindow(bririlin.unity.ui.Graphics g)
		{
			DrawAllBackBlack(g);
			DrawNewWindow(210, 180, g, 20, 33, 199, 138, MyFormBase.LT("ランキングポイント計算"));
			g.SetOrigin(0, boxOffY_ALL_ + 20);
			// On the first touch of id 17, the drag area is a 2000x2000 square starting at
			// -1000,-1000, so a drag anywhere counts; afterwards it is limited to the game view.
			// The origin is zeroed around AddTouch so the rectangle is in screen space, then
			// restored.
			if (view_.CheckFirstTouch(17))
			{
				int tempOffX = g.GetOriginX();
				int tempOffY = g.GetOriginY();
				g.SetOrigin(0, 0);
				surface.GameView.AddTouch(g, 17, -1000, -1000, 2000, 2000, 0, bririlin.unity.surface.TouchOption.Drag(1, 1).Flag(40));
				g.SetOrigin(tempOffX, tempOffY);
			}
			else
			{
				int tempOffX = g.GetOriginX();
				int tempOffY = g.GetOriginY();
				g.SetOrigin(0, 0);
				surface.GameView.AddTouch(g, 17, GameForm.VIEW_X, 0, GameForm.VIEW_W, GameForm.VIEW_H + GameForm.VIEW_Y, 0, bririlin.unity.surface.TouchOption.Drag(1, 1));
				g.SetOrigin(tempOffX, tempOffY);
			}
			int origX = g.GetOriginX();
			int origY = g.GetOriginY();
			// Rows start at y 64, are 20 px apart and have text 1 px lower. The subtotal row gets
			// an extra 15 px, so textY4 = 64 + 80 + 1 + 15 = 160.
			int gap = 20;
			int textX = TYPE_IDEA;
			int pointX = 134;
			int pointRightX = 201;
			int origValY = 64;
			int textY0 = origValY + gap * 0 + 1;
			int textY1 = origValY + gap * 1 + 1;
			int textY2 = origValY + gap * 2 + 1;
			int textY3 = origValY + gap * 3 + 1;
			int textY4 = origValY + gap * 4 + 1 + 15;
			int textY5 = origValY + gap * 5 + 1;
			// Rows reveal at frames 20, 40 and 60, then 80 through TYPE_DIALOG_LOCK; the subtotal
			// reveals at 100. showTime4point and showTime5 are never compared with frame_; they
			// are passed as the number-image style of the point column.
			int showTime0 = 20;
			int showTime1 = 40;
			int showTime2 = 60;
			int showTime3 = TYPE_DIALOG_LOCK;
			int showTime4 = 100;
			int showTime4point = TYPE_CONCOUR;
			int showTime5 = TYPE_CONCOUR;
			// point_rightX (195) is also used only as the number-image style, here for the grand
			// total on page 1.
			int point_rightX = 195;
			if (nowPage_ == 0)
			{
				apdat_.resCom_.DrawSeb(g, 23, 56, 204);
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("来園者数", textX, textY0, 2);
				g.SetColor(AppData.COLOR_BLACK);
				g.SetFont(GameForm.font10px_);
				g.DrawString("人", pointX + 20, textY0, 2);
				g.SetFont(GameForm.font12px_);
				// The visitor count is drawn with mode 4 ending at pointX + 14, just left of the
				// unit label at pointX + 20; the other value rows use mode 2 at pointX.
				apdat_.DrawNumImage(g, 106, (long)cont_value_1, pointX + 14, textY0, 4);
				if (frame_ >= showTime0)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_1, pointRightX, textY0, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("お客Lv合計", textX, textY1, 2);
				g.SetColor(AppData.COLOR_BLACK);
				apdat_.DrawNumImage(g, 106, (long)cont_value_2, pointX, textY1, 2);
				if (frame_ >= showTime1)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_2, pointRightX, textY1, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("動物Lv合計", textX, textY2, 2);
				g.SetColor(AppData.COLOR_BLACK);
				apdat_.DrawNumImage(g, 106, (long)cont_value_3, pointX, textY2, 2);
				if (frame_ >= showTime2)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_3, pointRightX, textY2, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("施設Lv合計", textX, textY3, 2);
				g.SetColor(AppData.COLOR_BLACK);
				apdat_.DrawNumImage(g, 106, (long)cont_value_4, pointX, textY3, 2);
				if (frame_ >= showTime3)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_4, pointRightX, textY3, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("中間合計", textX, textY4, 2);
				g.SetColor(AppData.COLOR_BLACK);
				if (frame_ >= showTime4)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime5, (long)cont_point_sum, pointRightX, textY4 + 1, 4);
				}
				// The prompt to continue to the next tally appears only from CONTEST_END_FRAME on.
				if (frame_ >= CONTEST_END_FRAME)
				{
					g.SetColor(AppData.COLOR_SELECT_FILL);
					g.FillRect(80, 193, 80, 16);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString("次の集計へ", 120, 195, 2);
					apdat_.resCom_.seb[7].Draw(g, 163, 201, apdat_.resCom_.img, -1);
				}
			}
			else if (nowPage_ == 1)
			{
				apdat_.resCom_.DrawSeb(g, 23, 56, 204, 1);
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("景観指数", textX, textY0, 2);
				g.SetColor(AppData.COLOR_BLACK);
				// Page 1 reads the three indices from GameForm on every frame instead of from
				// stored cont_value fields.
				int val = GameForm.GetConcEvaVal_SCENE();
				apdat_.DrawNumImage(g, 106, (long)val, pointX, textY0, 2);
				if (frame_ >= showTime0)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_5, pointRightX, textY0, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("楽しさ指数", textX, textY1, 2);
				g.SetColor(AppData.COLOR_BLACK);
				int val2 = GameForm.GetConcEvaVal_FUN();
				apdat_.DrawNumImage(g, 106, (long)val2, pointX, textY1, 2);
				if (frame_ >= showTime1)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_6, pointRightX, textY1, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("安らぎ指数", textX, textY2, 2);
				g.SetColor(AppData.COLOR_BLACK);
				int val3 = GameForm.GetConcEvaVal_HEAL();
				apdat_.DrawNumImage(g, 106, (long)val3, pointX, textY2, 2);
				if (frame_ >= showTime2)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_7, pointRightX, textY2, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("お客収入合計", textX, textY3, 2);
				g.SetColor(AppData.COLOR_BLACK);
				g.SetFont(GameForm.font10px_);
				g.DrawString(AppData.YEN_STR_LAN, pointX + 20, textY3, 2);
				g.SetFont(GameForm.font12px_);
				apdat_.DrawNumImage(g, TYPE_SUMMON_ANIMAL_DEF_SELECT, (long)cont_value_8, pointX + 14, textY3, 4);
				if (frame_ >= showTime3)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, showTime4point, (long)cont_point_8, pointRightX, textY3, 4);
				}
				g.SetColor(AppData.COLOR_BLUE);
				// On page 1, the page-0 subtotal shows at once with no frame gate: its label is at
				// y 150 (160 - 10) and its number at 151. The grand total cont_point_sum2 reveals
				// at frame 100 at y 170, beside its label at textY5 + 5 = 170.
				g.DrawString("中間合計", textX, textY4 - 9 - 1, 2);
				g.SetColor(AppData.COLOR_BLACK);
				g.SetColor(AppData.COLOR_BLUE);
				apdat_.DrawNumImage(g, showTime5, (long)cont_point_sum, pointRightX, textY4 + 16 - 8 - 17, 4);
				g.SetColor(AppData.COLOR_BLUE);
				g.DrawString("総合合計", textX, textY5 + 4 + 1, 2);
				g.SetColor(AppData.COLOR_BLACK);
				if (frame_ >= showTime4)
				{
					g.SetColor(AppData.COLOR_BLUE);
					apdat_.DrawNumImage(g, point_rightX, (long)cont_point_sum2, pointRightX, textY4 + 16 - 6, 4);
				}
				if (frame_ >= CONTEST_END_FRAME)
				{
					g.SetColor(AppData.COLOR_SELECT_FILL);
					g.FillRect(80, 193, 80, 16);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString("結果審査へ", 120, 195, 2);
					apdat_.resCom_.seb[7].Draw(g, 163, 201, apdat_.resCom_.img, -1);
				}
			}
			surface.GameView.AddTouch(2);
		}

		/// <summary>
		/// Points still needed for the next rank: subtract the cumulative threshold of the current
		/// rank, then take that remainder from the next threshold. With nextContestPoint {100, 200}
		/// and 150 points, the rank is 1, needSum is 100, nowPoint is 50, and the result is 200 -
		/// 50 = 150. At the top rank it returns 0.
		/// </summary>
		public int GetNextNeedPoint()
		{
			int tVal = 0;
			if (GetContestRank() >= nextContestPoint.Length)
				return tVal;
			int needSum = GetNeedPointSum(GetContestRank());
			int nowPoint = GetContestPoint() - needSum;
			tVal = nextContestPoint[GetContestRank()] - nowPoint;
			return tVal;
		}

		/// <summary>
		/// Sums the first rank thresholds, so rank 0 gives 0. rank must not exceed
		/// nextContestPoint.Length, or the loop indexes past the array.
		/// </summary>
		public int GetNeedPointSum(int rank)
		{
			int tVal = 0;
			for (int i = 0; i < rank; i++)
			{
				tVal += nextContestPoint[i];
			}
			return tVal;
		}

		/// <summary>
		/// Compares the rank before and after adding. AcquirePrizeToList is called once per rank
		/// crossed, from the highest down: going from rank 1 to 3 calls it with 3, then 2. A
		/// negative add only lowers the total.
		/// </summary>
		public void AddContestPoint(int add)
		{
			int oldRank = GetContestRank();
			nowContestPoint_ += add;
			int nowRank = GetContestRank();
			if (nowRank > oldRank)
			{
				for (int i = nowRank; i > oldRank; i--)
				{
					AcquirePrizeToList(i);
				}
			}
		}

		public void AcquirePrizeToList(int rank)
		{
			int id = 0;
			nowGetContestPrize_.AddElement(id);
		}

		public int GetContestPoint()
		{
			return nowContestPoint_;
		}

		/// <summary>
		/// The rank is the count of cumulative thresholds the points meet, from 0 to
		/// nextContestPoint.Length. With {100, 200} and 300 points, the sums 100 and 300 are both
		/// met, so the rank is 2.
		/// </summary>
		public int GetContestRank()
		{
			int tVal = 0;
			for (int i = 0; i < nextContestPoint.Length; i++)
			{
				if (GetContestPoint() >= GetNeedPointSum(i + 1))
				{
					tVal++;
				}
			}
			return tVal;
		}

		/// <summary>
		/// Each GetCulcPoint_ helper truncates by a fixed divisor: 20 here, then 2, 1, 10, 10, 10,
		/// 10 and 250 for _8. For example, 39 gives 1 here, and 499 gives 1 in GetCulcPoint_8.
		/// </summary>
		public static int GetCulcPoint_1(int val)
		{
			int tVal = 0;
			tVal = val / 20;
			return tVal;
		}

		public static int GetCulcPoint_2(int val)
		{
			int tVal = 0;
			tVal = val / 2;
			return tVal;
		}

		public static int GetCulcPoint_3(int val)
		{
			int tVal = 0;
			tVal = val / 1;
			return tVal;
		}

		public static int GetCulcPoint_4(int val)
		{
			int tVal = 0;
			tVal = val / 10;
			return tVal;
		}

		public static int GetCulcPoint_5(int val)
		{
			int tVal = 0;
			tVal = val / 10;
			return tVal;
		}

		public static int GetCulcPoint_6(int val)
		{
			int tVal = 0;
			tVal = val / 10;
			return tVal;
		}

		public static int GetCulcPoint_7(int val)
		{
			int tVal = 0;
			tVal = val / 10;
			return tVal;
		}

		public static int GetCulcPoint_8(int val)
		{
			int tVal = 0;
			tVal = val / 250;
			return tVal;
		}

		/// <summary>
		/// Same as the full overload with closeEnable set to true.
		/// </summary>
		public void DrawNewWindow(int window_w, int window_h, bririlin.unity.ui.Graphics g, int x, int box_y, int w, int h, string title)
		{
			DrawNewWindow(window_w, window_h, g, x, box_y, w, h, title, true);
		}

		/// <summary>
		/// Recomputes boxOffY_ from the game height on every call, while the inner box is placed
		/// with boxOffY_ALL_ plus 28 px. The origin is left at (0,12) and the clip is cleared, so
		/// callers such as DrawContestWindow set their own origin afterwards.
		/// </summary>
		public void DrawNewWindow(int window_w, int window_h, bririlin.unity.ui.Graphics g, int x, int box_y, int w, int h, string title, bool closeEnable)
		{
			int tBoxOffX = 0;
			tBoxOffX = 0;
			boxOffY_ = (view_.GetGameHeight() - WALL_RIGHT_X) / 2 + 28;
			g.SetOrigin(0, 12);
			apdat_.DrawWindow(g, window_w, window_h, tBoxOffX, title, closeEnable);
			apdat_.DrawBox(g, x, box_y + 28 + boxOffY_ALL_, x + w, box_y + h + 28 + boxOffY_ALL_);
			g.ClearClip();
		}

		public void DrawRankIcon(bririlin.unity.ui.Graphics g, int rank, int x, int y)
		{
			apdat_.resCom_.DrawSeb(g, x, y, 102, rank);
		}

		/// <summary>
		/// Only marks the index; DoDelNewIconInvest later clears the new icon for every marked
		/// investment.
		/// </summary>
		public void SetDeleteNewBufInvest(int id)
		{
			delNewBufInvest_[id] = true;
		}

		/// <summary>
		/// Every flag is reset whether it was set or not, so each mark is applied once.
		/// </summary>
		public void DoDelNewIconInvest()
		{
			for (int i = 0; i < delNewBufInvest_.Length; i++)
			{
				if (delNewBufInvest_[i])
				{
					GameForm.DeleteNewInvest(i);
				}
				delNewBufInvest_[i] = false;
			}
		}

		/// <summary>
		/// Clears the touched human and animal. On tab 4 it counts owned block kinds, skipping
		/// those CheckIgnoreBlock rejects; on tab 6 it counts owned item kinds. The count goes into
		/// selectMax_. A zero count sets noHaveDontShowCursor_. On other tabs the flag is set only
		/// when selMenu is 2 and selectMax_ is already 0. The flag is never cleared here.
		/// </summary>
		public static void UpdateMakeInfo(int selMenu)
		{
			GameForm.touchHuman_ = null;
			GameForm.touchAnimal_ = null;
			int tNum = 0;
			if (GameForm.tabChipSelect_ == 4)
			{
				selectMax_ = 0;
				for (int i = 0; i < Block.KIND_ALL; i++)
				{
					int hNum = GameForm.haveBlockAll_.ElementAt(i);
					if (AppData.blockData_[i].CheckIgnoreBlock())
					{
						continue;
					}
					if (hNum > 0)
					{
						selectMax_++;
					}
				}
				if (selectMax_ == 0)
				{
					GameForm.noHaveDontShowCursor_ = true;
				}
			}
			else if (GameForm.tabChipSelect_ == 6)
			{
				selectMax_ = 0;
				for (int j = 0; j < Item.ITEM_ALL; j++)
				{
					if (GameForm.haveItemAll_.ElementAt(j) > 0)
					{
						selectMax_++;
					}
				}
				if (selectMax_ == 0)
				{
					GameForm.noHaveDontShowCursor_ = true;
				}
			}
			else if (selMenu == 2 && selectMax_ == 0)
			{
				GameForm.noHaveDontShowCursor_ = true;
			}
		}

		/// <summary>
		/// Rebuilds the per-kind lists from GameForm.bbsData_ and skips entries whose rewardVal_ is
		/// -1. Kinds 0 and 1 both go to bbsDataQuest_, kind 2 to invest and kind 3 to research;
		/// other kinds are dropped. bbsDataLabo_ is only emptied.
		/// </summary>
		public void OrganizeBbsData()
		{
			bbsDataQuest_.RemoveAllElements();
			bbsDataLabo_.RemoveAllElements();
			bbsDataInvest_.RemoveAllElements();
			bbsDataResearch_.RemoveAllElements();
			for (int i = 0; i < GameForm.bbsData_.Size(); i++)
			{
				BBSData bData = GameForm.bbsData_.ElementAt(i);
				if (bData.rewardVal_ == -1)
				{
					continue;
				}
				switch (bData.kind_)
				{
					case 0:
						bbsDataQuest_.AddElement(bData);
						break;
					case 1:
						bbsDataQuest_.AddElement(bData);
						break;
					case 2:
						bbsDataInvest_.AddElement(bData);
						break;
					case 3:
						bbsDataResearch_.AddElement(bData);
						break;
				}
			}
		}

		/// <summary>
		/// Kind 0 subtracts the needed items and kind 1 the needed blocks, both without checking
		/// stock first; other kinds consume nothing. At level 0 with a firstRewardKind_ of 0 or
		/// more, the first reward replaces the normal one, with an amount of 1.
		/// </summary>
		public void FinishBBSData(BBSData bd)
		{
			switch (bd.kind_)
			{
				case 0:
					GameForm.haveItemAll_[bd.needItem_] -= bd.needItemAmount_;
					break;
				case 1:
					GameForm.haveBlockAll_[bd.needBlock_] -= bd.needBlockAmount_;
					break;
			}
			int giftKind = bd.rewardKind_;
			int giftVal = bd.rewardVal_;
			int giftAmount = bd.rewardAmount_;
			if (bd.GetLv() == 0 && bd.firstRewardKind_ >= 0)
			{
				giftKind = bd.firstRewardKind_;
				giftVal = bd.firstRewardVal_;
				giftAmount = 1;
			}
			AcquirReward(giftKind, giftVal, false, giftAmount);
		}

		/// <summary>
		/// Clamps scrollValue_ to the range 0 to tScrollMax_, both inclusive.
		/// </summary>
		public static void AdjustScrollValue()
		{
			if (scrollValue_ < 0)
			{
				scrollValue_ = 0;
			}
			if (scrollValue_ >= tScrollMax_)
			{
				scrollValue_ = tScrollMax_;
			}
		}

		public static void ResetScrollPos()
		{
			scrollValue_ = 0;
			GameForm.scrollValue_ = 0;
			GameForm.makeInfoScroll_ = 0;
			nowSlide_ = 0f;
			GameForm.nowSlide_ = 0f;
		}

		/// <summary>
		/// Draws at most six rows from scrollValue_, 22 px apart. Each row registers touch id 10
		/// with value 131072 | i, so bit 17 is set and the low bits hold the list index. Row text
		/// turns grey (110) when the entry is not available: an unachieved quest (kind 0), an
		/// investment costing more than the secured money (kind 2), or wanpaku medals below
		/// needMoney_ (kind 4).
		/// </summary>
		public void DrawVariosQuest(bririlin.unity.ui.Graphics g, Vector<BBSData> tDataList, int bbsKind)
		{
			int gap = 22;
			// scrollMax_ is the last index, so it is -1 for an empty list.
			scrollMax_ = tDataList.Size() - 1;
			int ct = 0;
			int tempOffX = g.GetOriginX();
			int tempOffY = g.GetOriginY();
			g.SetOrigin(tempOffX, tempOffY + 6);
			for (int i = scrollValue_; i < scrollValue_ + 6; i++)
			{
				if (i >= tDataList.Size())
				{
					break;
				}
				BBSData bData = tDataList.ElementAt(i);
				int val = 0;
				// The row whose list index equals select_ gets a pink fill behind it.
				if (select_ == i)
				{
					val = 1;
					g.SetColor(255, 192, 205);
					g.FillRect(37, 47 + ct * gap, 180, 20);
				}
				int offX = 0;
				// Non-quest kinds shift the name 15 px left and widen the touch area to match: 183
				// px for kind 0, 198 px otherwise.
				if (bbsKind != 0)
				{
					offX = -15;
				}
				g.SetColor(22, 22, 22);
				if (bbsKind == 0)
				{
					if (!bData.achieve_)
					{
						g.SetColor(JOBCHANGE_TIME_2, JOBCHANGE_TIME_2, JOBCHANGE_TIME_2);
					}
				}
				else if (bbsKind == 2)
				{
					if (apdat_.secureMoney_.Get() < bData.GetNeedMoneyInvest())
					{
						g.SetColor(JOBCHANGE_TIME_2, JOBCHANGE_TIME_2, JOBCHANGE_TIME_2);
					}
				}
				else if (bbsKind == 4 && GameForm.GetWanpakuMedal() < bData.needMoney_)
				{
					g.SetColor(JOBCHANGE_TIME_2, JOBCHANGE_TIME_2, JOBCHANGE_TIME_2);
				}
				g.DrawString(bData.name_, TYPE_RANKING_INVITATION + offX, 52 + gap * ct);
				surface.GameView.AddTouch(g, 10, 19, 46 + gap * ct, 200 - offX - 17, gap, 131072 | i, bririlin.unity.surface.TouchOption.Create(16).Margin(0, 0, 0, 0));
				// Quest rows draw the requesting character facing direction 2 inside a 24x20 clip,
				// followed by its level. A new mark toggles every 8 frames. A key mark cycles
				// through 8 frames, 4 game frames each, while the entry is still at level 0.
				if (bbsKind == 0)
				{
					game.Human human = new game.Human();
					GameForm.GetHumanBaseData(bData.charaId_).CopyHuman(human);
					human.direction_ = 2;
					g.SetClip(33, 47 + gap * ct, 24, 20);
					human.Draw(g, 32, TYPE_IDEA + gap * ct);
					g.ClearClip();
					bData.DrawLevel(g, 194, 47 + gap * ct);
					if (bData.newFlag_)
					{
						g.SetColor(255, 200, 32);
						int flash = frame_ / 8 % 2;
						apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + offX - 2, 52 + gap * ct - 7, 167, flash);
					}
					if (bData.keyFlag_ && bData.GetLv() == 0)
					{
						int key_fla = frame_ / 4 % 8;
						apdat_.resCom_.DrawSeb(g, 10 + offX - 1, 52 + gap * ct - 3, 244, key_fla);
					}
				}
				else if (bbsKind == 2)
				{
					// For investment rows, needAmount_ holds the investment id. Once
					// investAvailable_ for it reaches 3, a progress bar replaces the price.
					// Otherwise the price is blue if it can be paid and red if not.
					int needInvestId = bData.needAmount_;
					if (GameForm.investAvailable_[needInvestId] >= 3)
					{
						Invest inv = AppData.investData_.ElementAt(needInvestId);
						inv.DrawProgress(g, 194, 47 + gap * ct, needInvestId);
					}
					else if (apdat_.secureMoney_.Get() >= bData.GetNeedMoneyInvest())
					{
						g.SetColor(32, 32, 255);
						string moneyFormatStr = AppData.CommaSeparate(bData.GetNeedMoneyInvest());
						g.DrawString(moneyFormatStr + AppData.YEN_STR_LAN, 217, 52 + gap * ct, 4);
					}
					else
					{
						g.SetColor(255, 32, 32);
						string moneyFormatStr = AppData.CommaSeparate(bData.GetNeedMoneyInvest());
						g.DrawString(moneyFormatStr + AppData.YEN_STR_LAN, 217, 52 + gap * ct, 4);
					}
					if (GameForm.CheckNewInvestId(needInvestId))
					{
						g.SetColor(255, 200, 32);
						int flash = frame_ / 8 % 2;
						apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + offX - 2, 52 + gap * ct - 7, 167, flash);
					}
				}
				else if (bbsKind == 4)
				{
					apdat_.resCom_.DrawSeb(g, 174, 50 + gap * ct, 246);
					int numType = 106;
					if (GameForm.GetWanpakuMedal() < bData.needMoney_)
					{
						numType = VOTE_TARGET_X_3;
					}
					apdat_.DrawNumImage(g, numType, (long)bData.needMoney_, 215, 52 + gap * ct, 4);
					// Every visible research row is marked in tempDeleteNewResearch_ by its id_,
					// and its needAmount_ is the research id checked for the new mark.
					tempDeleteNewResearch_[bData.id_] = true;
					int researchID = bData.needAmount_;
					if (GameForm.CheckNewResearchId(researchID))
					{
						g.SetColor(255, 200, 32);
						int flash = frame_ / 8 % 2;
						apdat_.resCom_.DrawSeb(g, TYPE_RANKING_INVITATION + offX - 2, 52 + gap * ct - 7, 167, flash);
					}
				}
				bData.DrawRewardGenreIcon(g, 19, 49 + gap * ct);
				if (bbsKind == 0)
				{
					bData.DrawOK(g, 191, 45 + gap * ct, frame_);
				}
				ct++;
			}
			g.SetOrigin(tempOffX, tempOffY);
		}

		public void ResetMakeType()
		{
			showMakeFirstInfo_ = 0;
			makeExpAll_.RemoveAllElements();
			makeUpSport = 0;
			makeUpFun = 0;
			makeUpNature = 0;
			makeUpComfort = 0;
		}

		public void DrawLandmarkInfo(bririlin.unity.ui.Graphics g, LandMark lInfo)
		{
			DrawLandmarkInfo(g, lInfo, 0);
		}

		/// <summary>
		/// offY shifts the whole panel, and the origin is restored at the end. The chip is drawn
		/// inside a 73x66 clip. Three button rows follow, 23 px apart: effect tiles, the sell
		/// multiplier shown as sellMoneyMag_ / 100 (150 shows ×1.5), and one icon per 10 points of
		/// rareBoost_, capped at 3.
		/// </summary>
		public void DrawLandmarkInfo(bririlin.unity.ui.Graphics g, LandMark lInfo, int offY)
		{
			int tempOffX = g.GetOriginX();
			int tempOffY = g.GetOriginY();
			g.SetOrigin(tempOffX, tempOffY + offY);
			g.SetClip(30, 91, 73, 66);
			Chip.DrawChip(g, lInfo.targetChip_.kind_, TYPE_SUMMON_ANIMAL_SELECT, 118);
			g.ClearClip();
			g.SetColor(TYPE_DEVELOP_MENU, 186, 255);
			g.DrawRect2(29, 90, 75, 68);
			g.SetColor(22, 22, 22);
			g.DrawString(lInfo.GetName(), 117, 70, 2);
			int btnGapX1 = JOBCHANGE_TIME_2;
			int btnY1 = 91;
			g.SetColor(82, 219, 226);
			g.FillRect(btnGapX1, btnY1, 97, 20);
			g.SetColor(39, 141, 244);
			g.FillRect(btnGapX1 + 1, btnY1 + 1, 47, 18);
			g.SetColor(254, 249, 237);
			g.FillRect(btnGapX1 + 49, btnY1 + 1, 47, 18);
			g.SetColor(255, 255, 255);
			g.DrawString("収集", btnGapX1 + 24, btnY1 + 5, 2);
			g.SetColor(22, 22, 22);
			g.DrawString(lInfo.targetChip_.aroundEffMass_ + "マス", 182, btnY1 + 5, 2);
			int btnGapX2 = JOBCHANGE_TIME_2;
			int btnY2 = 114;
			g.SetColor(82, 219, 226);
			g.FillRect(btnGapX2, btnY2, 97, 20);
			g.SetColor(39, 141, 244);
			g.FillRect(btnGapX2 + 1, btnY2 + 1, 47, 18);
			g.SetColor(254, 249, 237);
			g.FillRect(btnGapX2 + 49, btnY2 + 1, 47, 18);
			g.SetColor(255, 255, 255);
			g.DrawString("買取金", btnGapX2 + 24, btnY2 + 5, 2);
			int tRateBegin = lInfo.targetChip_.sellMoneyMag_;
			g.SetColor(22, 22, 22);
			g.DrawString("×" + (float)tRateBegin / 100, 182, btnY2 + 5, 2);
			int btnGapX3 = JOBCHANGE_TIME_2;
			int btnY3 = 137;
			g.SetColor(82, 219, 226);
			g.FillRect(btnGapX3, btnY3, 97, 20);
			g.SetColor(39, 141, 244);
			g.FillRect(btnGapX3 + 1, btnY3 + 1, 47, 18);
			g.SetColor(254, 249, 237);
			g.FillRect(btnGapX3 + 49, btnY3 + 1, 47, 18);
			g.SetColor(255, 255, 255);
			g.DrawString("ﾚｱ発見", btnGapX3 + 24, btnY3 + 5, 2);
			int rare = lInfo.targetChip_.rareBoost_;
			int need = 0;
			if (rare >= 30)
			{
				need = 3;
			}
			else if (rare >= 20)
			{
				need = 2;
			}
			else if (rare >= 10)
			{
				need = 1;
			}
			// Each extra icon moves the start 5 px left, so the 10 px-spaced icons stay centred on
			// x 178: one icon at 178, two at 173 and 183, three at 168 to 188.
			int tOffX = 0;
			if (need == 1)
			{
				tOffX = 178;
			}
			if (need == 2)
			{
				tOffX = 173;
			}
			if (need == 3)
			{
				tOffX = 168;
			}
			for (int i = 0; i < need; i++)
			{
				apdat_.resCom_.DrawSeb(g, tOffX + 10 * i, btnY3 + 5, 192);
			}
			g.SetColor(6, 121, 51);
			g.DrawString("スキルの説明スキルの説明", 120, 167, 2);
			g.SetOrigin(tempOffX, tempOffY);
		}

		public void DrawLandmarkSubSkill(bririlin.unity.ui.Graphics g, int landmarkTagId)
		{
		}

		public void DrawParkRankingInvitationWindow(bririlin.unity.ui.Graphics g)
		{
		}

		/// <summary>
		/// Same frame as the buttons in DrawLandmarkInfo, except that the right half is white
		/// instead of cream.
		/// </summary>
		public void DrawSFrame(bririlin.unity.ui.Graphics g, int x, int y)
		{
			g.SetColor(82, 219, 226);
			g.FillRect(x, y, 97, 20);
			g.SetColor(39, 141, 244);
			g.FillRect(x + 1, y + 1, 47, 18);
			g.SetColor(255, 255, 255);
			g.FillRect(x + 49, y + 1, 47, 18);
		}

		public void DrawHaveZairyou(bririlin.unity.ui.Graphics g, int[] tParam)
		{
			DrawHaveZairyou(g, false, false, false, false, tParam);
		}

		/// <summary>
		/// Draws four material icons 44 px apart, with each owned count in style 133, or 134 when
		/// its red flag is set. Gauges compare the counts in tParam with the selected landmark's
		/// stockParam_ values. select_ must be a valid index into baseSuggestList, and tParam needs
		/// at least four entries.
		/// </summary>
		public void DrawHaveZairyou(bririlin.unity.ui.Graphics g, bool red_1, bool red_2, bool red_3, bool red_4, int[] tParam)
		{
			int offY = 3;
			g.SetColor(TYPE_CHIP_UNLOCK, TYPE_CONCOUR, TYPE_RANKING_INVITATION);
			g.FillRect(9f, 236 + offY, 222f, 22f);
			g.SetColor(211, 178, 128);
			g.FillRect(10f, 237 + offY, 220f, 20f);
			g.SetColor(254, 249, 237);
			g.FillRect(11f, 238 + offY, 218f, 18f);
			for (int i = 0; i < 4; i++)
			{
				int tCol = 133;
				apdat_.resCom_.DrawSeb(g, 41 + 44 * i, 239 + offY, 190, i);
			}
			g.SetColor(22, 22, 22);
			int col_1 = 133;
			int col_2 = 133;
			int col_3 = 133;
			int col_4 = 133;
			if (red_1)
			{
				col_1 = 134;
			}
			if (red_2)
			{
				col_2 = 134;
			}
			if (red_3)
			{
				col_3 = 134;
			}
			if (red_4)
			{
				col_4 = 134;
			}
			apdat_.DrawNumImage(g, col_1, (long)tParam[0], TYPE_DEVELOP_CHIP, 239 + offY, 4);
			apdat_.DrawNumImage(g, col_2, (long)tParam[1], 127, 239 + offY, 4);
			apdat_.DrawNumImage(g, col_3, (long)tParam[2], 171, 239 + offY, 4);
			apdat_.DrawNumImage(g, col_4, (long)tParam[3], 215, 239 + offY, 4);
			g.SetColor(22, 22, 255);
			g.SetFont(GameForm.font10px_);
			g.DrawString("所持", 16, 242 + offY);
			g.SetFont(GameForm.font12px_);
			int id = baseSuggestList[select_];
			LandMark lm = AppData.landmarkData_[id];
			apdat_.DrawGauge(g, 84, TYPE_JOBCHANGE_LIST, 253, lm.stockParam_1, tParam[0]);
			apdat_.DrawGauge(g, 84, 102, 253, lm.stockParam_2, tParam[1]);
			apdat_.DrawGauge(g, 84, 146, 253, lm.stockParam_3, tParam[2]);
			apdat_.DrawGauge(g, 84, 190, 253, lm.stockParam_4, tParam[3]);
		}

		/// <summary>
		/// Fills and returns the field tCost1_, so the next call overwrites an earlier result.
		/// Level 2 costs 60 of each material.
		/// </summary>
		public int[] GetNeedCost_1(Chip c)
		{
			int critLv = c.GetLv();
			tCost1_[0] = 20 * critLv + 20;
			tCost1_[1] = 20 * critLv + 20;
			tCost1_[2] = 20 * critLv + 20;
			tCost1_[3] = 20 * critLv + 20;
			return tCost1_;
		}

		/// <summary>
		/// Scales with aroundEffMass_: 3 tiles gives 150, 90, 30 and 30.
		/// </summary>
		public int[] GetNeedCost_2(Chip c)
		{
			int critLv = c.aroundEffMass_;
			tCost2_[0] = 50 * critLv;
			tCost2_[1] = 30 * critLv;
			tCost2_[2] = 10 * critLv;
			tCost2_[3] = 10 * critLv;
			return tCost2_;
		}

		/// <summary>
		/// Scales with sellMoneyMag_: 150 gives 1500, 1500, 7500 and 7500.
		/// </summary>
		public int[] GetNeedCost_3(Chip c)
		{
			int critLv = c.sellMoneyMag_;
			tCost3_[0] = 10 * critLv;
			tCost3_[1] = 10 * critLv;
			tCost3_[2] = 50 * critLv;
			tCost3_[3] = 50 * critLv;
			return tCost3_;
		}

		/// <summary>
		/// Base cost of 100 plus rareBoost_ times the slot weight: 10 gives 200, 500, 200 and 700.
		/// </summary>
		public int[] GetNeedCost_4(Chip c)
		{
			int critLv = c.rareBoost_;
			tCost4_[0] = 10 * critLv + 100;
			tCost4_[1] = 40 * critLv + 100;
			tCost4_[2] = 10 * critLv + 100;
			tCost4_[3] = 60 * critLv + 100;
			return tCost4_;
		}

		/// <summary>
		/// c is used only to find the landmark. Menus 0 to 3 compute costs from nowDetailChip_, and
		/// menus 4 to 7 take need_1 to need_4 of sub skills 1 to 4; any other value returns zeros.
		/// Copying into a new array keeps the result apart from the reused tCostN_ buffers.
		/// </summary>
		public int[] GetEnforceCost(int selmenu, Chip c)
		{
			LandMark lm = AppData.GetTargetLandMarkFromChip(c);
			int[] tParam = new int[4];
			BaseSubSkill bss1 = AppData.GetTargetBaseSubSkill(lm.skillID_1);
			BaseSubSkill bss2 = AppData.GetTargetBaseSubSkill(lm.skillID_2);
			BaseSubSkill bss3 = AppData.GetTargetBaseSubSkill(lm.skillID_3);
			BaseSubSkill bss4 = AppData.GetTargetBaseSubSkill(lm.skillID_4);
			switch (selmenu)
			{
				case 0:
				{
					int[] cost_1 = GetNeedCost_1(nowDetailChip_);
					tParam[0] = cost_1[0];
					tParam[1] = cost_1[1];
					tParam[2] = cost_1[2];
					tParam[3] = cost_1[3];
					break;
				}
				case 1:
				{
					int[] cost_2 = GetNeedCost_2(nowDetailChip_);
					tParam[0] = cost_2[0];
					tParam[1] = cost_2[1];
					tParam[2] = cost_2[2];
					tParam[3] = cost_2[3];
					break;
				}
				case 2:
				{
					int[] cost_3 = GetNeedCost_3(nowDetailChip_);
					tParam[0] = cost_3[0];
					tParam[1] = cost_3[1];
					tParam[2] = cost_3[2];
					tParam[3] = cost_3[3];
					break;
				}
				case 3:
				{
					int[] cost_4 = GetNeedCost_4(nowDetailChip_);
					tParam[0] = cost_4[0];
					tParam[1] = cost_4[1];
					tParam[2] = cost_4[2];
					tParam[3] = cost_4[3];
					break;
				}
				case 4:
					tParam[0] = bss1.need_1;
					tParam[1] = bss1.need_2;
					tParam[2] = bss1.need_3;
					tParam[3] = bss1.need_4;
					break;
				case 5:
					tParam[0] = bss2.need_1;
					tParam[1] = bss2.need_2;
					tParam[2] = bss2.need_3;
					tParam[3] = bss2.need_4;
					break;
				case 6:
					tParam[0] = bss3.need_1;
					tParam[1] = bss3.need_2;
					tParam[2] = bss3.need_3;
					tParam[3] = bss3.need_4;
					break;
				case 7:
					tParam[0] = bss4.need_1;
					tParam[1] = bss4.need_2;
					tParam[2] = bss4.need_3;
					tParam[3] = bss4.need_4;
					break;
			}
			return tParam;
		}

		/// <summary>
		/// Buckets val at 10, 50, 100, SHOW_LVUP_STATUS_FRAME and 500 into 0 to 5, and returns -1
		/// for a negative value. For example, 75 gives 2.
		/// </summary>
		public int GetPlusMinusFrame(int val)
		{
			int ret = -1;
			if (val < 0)
			{
				return ret;
			}
			if (val >= 500)
			{
				ret = 5;
			}
			else if (val >= SHOW_LVUP_STATUS_FRAME)
			{
				ret = 4;
			}
			else if (val >= 100)
			{
				ret = 3;
			}
			else if (val >= 50)
			{
				ret = 2;
			}
			else if (val >= 10)
			{
				ret = 1;
			}
			else
			{
				ret = 0;
			}
			return ret;
		}

		/// <summary>
		/// Uses a truncated percentage of org over need: 100 or more gives 3, TYPE_INVITE or more
		/// gives 2, and 30 or more gives 1. For example, 12 of 40 is 30%, which gives 1. need must
		/// be non-zero.
		/// </summary>
		public int GetParamComp(int org, int need)
		{
			int tVal = 0;
			int prob = org * 100 / need;
			if (prob >= 100)
			{
				tVal = 3;
			}
			else if (prob >= TYPE_INVITE)
			{
				tVal = 2;
			}
			else if (prob >= 30)
			{
				tVal = 1;
			}
			else
			{
				tVal = 0;
			}
			return tVal;
		}

		/// <summary>
		/// Scales org / need to at most 25 points, so that four stats sum to at most 100. For
		/// example, 30 of 40 gives 750 / 40 = 18. need must be non-zero.
		/// </summary>
		public int GetParamCompProb(int org, int need)
		{
			int tVal = 0;
			int prob = org * 25 / need;
			if (prob >= 25)
			{
				prob = 25;
			}
			tVal = prob;
			return tVal;
		}

		/// <summary>
		/// The sum of the four capped stat contributions is the percentage passed to RandPer in
		/// GetJobChangeSuccess.
		/// </summary>
		public int GetJobChangeProb(game.Human h, Job j)
		{
			int tVal = 0;
			int sp = h.staSport_;
			int iq = h.staIQ_;
			int se = h.staSense_;
			int ch = h.staCharm_;
			int[] needParam = j.GetNeedParam();
			int p1 = GetParamCompProb(sp, needParam[0]);
			int p2 = GetParamCompProb(iq, needParam[1]);
			int p3 = GetParamCompProb(se, needParam[2]);
			int p4 = GetParamCompProb(ch, needParam[3]);
			return p1 + p2 + p3 + p4;
		}

		public bool GetJobChangeSuccess(game.Human h, Job j)
		{
			int pro = GetJobChangeProb(h, j);
			bool flg = apdat_.RandPer(pro);
			return flg;
		}

		/// <summary>
		/// The displayed chance is 10 below the real one, with a floor of 15: 60 shows 50, and 20
		/// shows 15.
		/// </summary>
		public int GetShowProbFromProb(int tProb)
		{
			int tVal = tProb - 10;
			if (tVal < 15)
			{
				tVal = 15;
			}
			return tVal;
		}
	}
}
