/*
 * Draws and times the park contest screen, driven entirely by the form's frame_ counter. The
 * sampling window, the text overlay and the comment box each pick what to show by checking which
 * frame window frame_ is in. Over those windows the three entries are presented one after another,
 * their scores count up, voting happens and the winner is announced. Audience state lives in
 * static SubForm fields. InitConcourAudience fills audAll_ with plain int records, SetConcAudVec
 * turns them into drawable humans, and ShootConcourAudience and DrawConcourAudience then work on
 * that list each frame. Speech-bubble records in tFukidashiAll_ age by one per draw or update call
 * until they expire.
 */
using System;
using UnityEngine;
using bririlin.unity.ui;
using java.util;
using Assets.Scripts.data;
using game;
using bririlin.unity.form;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Filters humans by an age selector into the shared tHumanList_, which is cleared on every
		/// call, so a previously returned vector is emptied and refilled. Selector 0 means no
		/// filter (num -1), and 1 to 4 match age_ 0 to 3. Any other selector leaves num at 0 and so
		/// acts like selector 1.
		/// </summary>
		public java.util.Vector<game.Human> GetSortHumanAge(int age, java.util.Vector<game.Human> humans)
		{
			tHumanList_.RemoveAllElements();
			int num = 0;
			switch (age)
			{
			case 0:
				num = -1;
				break;
			case 1:
				num = 0;
				break;
			case 2:
				num = 1;
				break;
			case 3:
				num = 2;
				break;
			case 4:
				num = 3;
				break;
			}
			for (int i = 0; i < humans.Size(); i++)
			{
				game.Human human = humans.ElementAt(i);
				// num == -1 lets every human through. Otherwise only exact age_ matches are kept,
				// in their original order.
				if (human.age_ == num || num == -1)
				{
					tHumanList_.AddElement(human);
				}
			}
			return tHumanList_;
		}

		/// <summary>
		/// Shifts the origin 36 pixels down for the whole window. Each entry then gets a 50-frame
		/// intro (50, 230, 410) followed by a 130-frame detail window, during which its three
		/// category scores roll up beside the labels from DrawConcTString.
		/// </summary>
		private void DrawConcourSamplingWindow(bririlin.unity.ui.Graphics g)
		{
			int num = 36;
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			// num2 is -5, so every 20 - num2 below is 25 and 22 - num2 is 27.
			int num2 = -5;
			g.SetOrigin(0, originY + num);
			g.SetColor(0, 0, 0);
			g.FillRect(0f, (float)(124 + 24), (float)WALL_RIGHT_X, (float)(22 - num2));
			this.apdat_.resCom_.DrawSeb(g, 0f, 14f, 221);
			this.apdat_.resCom_.DrawSeb(g, 0f, (float)(154 + 0), 228);
			// Score digit positions. The x of 174 and the y values 30, 45, 60 and 77 line up with
			// the label rows drawn by DrawConcTString at x 108.
			int num4 = 174;
			int num5 = 174;
			int num6 = 174;
			int num7 = 174;
			int num8 = 30;
			int num9 = 45;
			int num10 = 60;
			int num11 = 77;
			int num12 = 0;
			num12 = 50;
			if (this.frame_ >= num12 && this.frame_ < num12 + 50)
			{
				this.DrawTestArrow(g, (int)Rival_1.x_ - 2 + 15, (int)Rival_1.y_ - 36 + 4, this.frame_);
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 0);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 0);
			}
			num12 = 100;
			if (this.frame_ >= num12 && this.frame_ < num12 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 0);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 0);
				this.DrawTestArrow(g, (int)Rival_1.x_ - 2 + 15, (int)Rival_1.y_ - 36 + 4, this.frame_);
			}
			int num16 = 230;
			// num12 is still 100 here, so this rolls rival 1's scores on frames 100 to 229.
			if (this.frame_ >= num12 + 130 - 130 && this.frame_ < num16)
			{
				SubForm.com_rival_1_a_end = SubForm.rival_1_com_a;
				SubForm.com_rival_1_b_end = SubForm.rival_1_com_b;
				SubForm.com_rival_1_c_end = SubForm.rival_1_com_c;
				// Each call moves the shown value one step (two with turbo) toward the target, so
				// the digits count up over successive frames instead of jumping.
				SubForm.com_rival_1_a_now = this.culcPointRole(SubForm.com_rival_1_a_now, SubForm.com_rival_1_a_end);
				SubForm.com_rival_1_b_now = this.culcPointRole(SubForm.com_rival_1_b_now, SubForm.com_rival_1_b_end);
				SubForm.com_rival_1_c_now = this.culcPointRole(SubForm.com_rival_1_c_now, SubForm.com_rival_1_c_end);
				// Rival scores are shown only when the first category target is non-zero, while
				// the own shop below checks the running sum instead.
				if (SubForm.com_rival_1_a_end != 0)
				{
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_a_now, num4, num8, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_b_now, num5, num9, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_1_c_now, num6, num10, 4);
					int n = SubForm.com_rival_1_a_now + SubForm.com_rival_1_b_now + SubForm.com_rival_1_c_now;
					this.apdat_.DrawNumImage(g, 106, (long)n, num7, num11, 4);
				}
			}
			num12 = 230;
			if (this.frame_ >= num12 && this.frame_ < num12 + 50)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 1);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 1);
				this.DrawTestArrow(g, (int)Rival_2.x_ - 2 + 15, (int)Rival_2.y_ - 36 + 4, this.frame_);
			}
			num12 = 280;
			if (this.frame_ >= num12 && this.frame_ < num12 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 1);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 279);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 1);
				this.DrawTestArrow(g, (int)Rival_2.x_ - 2 + 15, (int)Rival_2.y_ - 36 + 4, this.frame_);
			}
			num16 = 410;
			// num12 was just set to 280, so rival 2 rolls on frames 280 to 409.
			if (this.frame_ >= num12 && this.frame_ < num16)
			{
				SubForm.com_rival_2_a_end = SubForm.rival_2_com_a;
				SubForm.com_rival_2_b_end = SubForm.rival_2_com_b;
				SubForm.com_rival_2_c_end = SubForm.rival_2_com_c;
				SubForm.com_rival_2_a_now = this.culcPointRole(SubForm.com_rival_2_a_now, SubForm.com_rival_2_a_end);
				SubForm.com_rival_2_b_now = this.culcPointRole(SubForm.com_rival_2_b_now, SubForm.com_rival_2_b_end);
				SubForm.com_rival_2_c_now = this.culcPointRole(SubForm.com_rival_2_c_now, SubForm.com_rival_2_c_end);
				if (SubForm.com_rival_2_a_end != 0)
				{
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_a_now, num4, num8, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_b_now, num5, num9, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_rival_2_c_now, num6, num10, 4);
					int n2 = SubForm.com_rival_2_a_now + SubForm.com_rival_2_b_now + SubForm.com_rival_2_c_now;
					this.apdat_.DrawNumImage(g, 106, (long)n2, num7, num11, 4);
				}
			}
			num12 = 410;
			if (this.frame_ >= num12 && this.frame_ < num12 + 50)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 2);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 236);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 2);
				this.DrawTestArrow(g, (int)Clerk_1.x_ - 2 + 15, (int)Clerk_1.y_ - 36 + 4, this.frame_);
			}
			num12 = 460;
			if (this.frame_ >= num12 && this.frame_ < num12 + 130)
			{
				this.apdat_.resCom_.DrawSeb(g, 101f, (float)(20 - num2), 235);
				this.DrawBigHead(g, 2);
				this.DrawConcTString(g);
				this.apdat_.resCom_.DrawSeb(g, 80f, 76f, 236);
				this.apdat_.resCom_.DrawSeb(g, 75f, 31f, 233, 2);
				this.DrawTestArrow(g, (int)Clerk_1.x_ - 2 + 15, (int)Clerk_1.y_ - 36 + 4, this.frame_);
			}
			num16 = 590;
			// num12 is 460 here, so the own shop's scores roll on frames 460 to 589.
			if (this.frame_ >= num12 && this.frame_ < num16)
			{
				SubForm.com_my_end_a = SubForm.comPoint_A;
				SubForm.com_my_end_b = SubForm.comPoint_B;
				SubForm.com_my_end_c = SubForm.comPoint_C;
				SubForm.com_my_now_a = this.culcPointRole(SubForm.com_my_now_a, SubForm.com_my_end_a);
				SubForm.com_my_now_b = this.culcPointRole(SubForm.com_my_now_b, SubForm.com_my_end_b);
				SubForm.com_my_now_c = this.culcPointRole(SubForm.com_my_now_c, SubForm.com_my_end_c);
				if (SubForm.com_my_now_a + SubForm.com_my_now_b + SubForm.com_my_now_c > 0)
				{
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_a, num4, num8, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_b, num5, num9, 4);
					this.apdat_.DrawNumImage(g, 106, (long)SubForm.com_my_now_c, num6, num10, 4);
					int n3 = SubForm.com_my_now_a + SubForm.com_my_now_b + SubForm.com_my_now_c;
					this.apdat_.DrawNumImage(g, 106, (long)n3, num7, num11, 4);
				}
			}
			// Drawn on every frame whatever the phase: the three podium images, the clerk's
			// marker, both rivals, and the entry tags 0 to 2 above each contestant.
			this.apdat_.resCom_.DrawSeb(g, 70f, (float)(100 + 1), 229);
			this.apdat_.resCom_.DrawSeb(g, 110f, (float)(100 + 1), 229);
			this.apdat_.resCom_.DrawSeb(g, 150f, (float)(100 + 1), 229);
			this.apdat_.resCom_.DrawSeb(g, (float)((int)Clerk_1.x_ - 9 + 15), (float)((int)Clerk_1.y_ - 1), 226);
			this.apdat_.resCom_.DrawSeb(g, (float)((int)Clerk_1.x_ + 5), (float)((int)Clerk_1.y_ - 25), 85, 2);
			Rival_1.Draw(g, (int)Rival_1.x_, (int)Rival_1.y_, Rival_1.frame_, false);
			Rival_2.Draw(g, (int)Rival_2.x_, (int)Rival_2.y_, Rival_2.frame_, false);
			this.apdat_.resCom_.DrawSeb(g, 15f, (float)((int)Rival_1.y_ - 27), 233, 0);
			this.apdat_.resCom_.DrawSeb(g, 33f, (float)((int)Rival_2.y_ - 27), 233, 1);
			this.apdat_.resCom_.DrawSeb(g, 51f, (float)((int)Clerk_1.y_ - 27), 233, 2);
			// A judge bubble is shown only when a bubble id is set (not -1) and its wait counter
			// has run down to zero or below.
			if (SubForm.Judge_1.fukidashi_ != -1 && SubForm.Judge_1.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_1.x_, (int)SubForm.Judge_1.y_ - 40, SubForm.Judge_1.fukidashi_);
			}
			if (SubForm.Judge_2.fukidashi_ != -1 && SubForm.Judge_2.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_2.x_, (int)SubForm.Judge_2.y_ - 40, SubForm.Judge_2.fukidashi_);
			}
			if (SubForm.Judge_3.fukidashi_ != -1 && SubForm.Judge_3.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_3.x_, (int)SubForm.Judge_3.y_ - 40, SubForm.Judge_3.fukidashi_);
			}
			int num27 = 60;
			// First sweep of image 225, from frame 581 to 869. For example, at frame 581 the
			// offset is 20*4 = 80, so y = 71. From frame 587 on, 140*4 = 560 holds it at y = 551,
			// below the 157-pixel clip.
			if (this.frame_ > 580 && this.frame_ < 870)
			{
				int num28 = this.frame_ - 580;
				int num29 = num28 * 20;
				if (num29 > 140)
				{
					num29 = 140;
				}
				int num30 = num29 * 4;
				if (num30 > 744)
				{
					num30 = 744;
				}
				g.SetClip(0f, (float)-3, 240f, (float)(217 - num27));
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(num30 - 9), 225);
				g.ClearClip();
			}
			else if (this.frame_ >= 870)
			{
				// Second sweep from frame 870. At frame 871 the offset is 30*4*1.5 = 180, so y =
				// 720 - 180 - 60 - 9 = 471. From frame 874 the 115 cap gives 690, so y settles at
				// -39.
				int num31 = this.frame_ - 870;
				int num32 = num31 * 30;
				if (num32 > 115)
				{
					num32 = 115;
				}
				int num33 = num32 * 4;
				num33 = (int)((float)num33 * 1.5f);
				if (num33 > 744)
				{
					num33 = 744;
				}
				g.SetClip(0f, (float)-3, 240f, (float)(217 - num27));
				this.apdat_.resCom_.DrawSeb(g, 0f, 720f - (float)num33 - (float)num27 - 9f, 225);
				g.ClearClip();
			}
			if (this.frame_ >= 890)
			{
				g.SetClip(0f, (float)(24 - num2 - 15), 240f, 216f);
				// Image 197 is drawn twice, clipped. The second copy is indexed by (frame_ + 60) %
				// 40 / 4, so it cycles through ten frames while the first uses frame_ / 4
				// unbounded.
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(-(float)num2 - 15), 197, this.frame_ / 4);
				int imageid = (this.frame_ + 20 + 40) % 40;
				this.apdat_.resCom_.DrawSeb(g, 0f, (float)(-(float)num2 - 15), 197, imageid / 4);
				g.ClearClip();
				// The winner badge x follows winnerIs_, which DrawConcourStringOnly sets: 11 for
				// rival 1, 29 for rival 2, 47 for the own shop, and 19 while no winner is set.
				int num34 = 19;
				if (SubForm.winnerIs_ == 1)
				{
					num34 = 7 + 4;
				}
				if (SubForm.winnerIs_ == 2)
				{
					num34 = 25 + 4;
				}
				if (SubForm.winnerIs_ == 3)
				{
					num34 = 47;
				}
				// Badge image index is the contest level minus one for levels 1 to 3. Any other
				// level uses 0.
				int imageid2 = 0;
				if (GameForm.nowConcourLv_ == 1)
				{
					imageid2 = 0;
				}
				else if (GameForm.nowConcourLv_ == 2)
				{
					imageid2 = 1;
				}
				else if (GameForm.nowConcourLv_ == 3)
				{
					imageid2 = 2;
				}
				// The y alternates between 68 and 69 every 10 frames, making the badge bob.
				this.apdat_.resCom_.DrawSeb(g, (float)num34, (float)(121 + this.frame_ / 10 % 2 - 48 - 5), 200, imageid2);
			}
			// The frame checks run in this order. The frame ≥ 830 check comes last, so it decides
			// last_concour_bgm_stop from frame 830 on.
			if (this.frame_ >= 650 && this.frame_ < 670 && SubForm.last_concour_bgm_stop == 0)
			{
				SubForm.last_concour_bgm_stop = 1;
			}
			if (this.frame_ > 974)
			{
				SubForm.last_concour_bgm_stop = 2;
			}
			if (this.frame_ >= 830)
			{
				SubForm.last_concour_bgm_stop = 0;
			}
			// Restores the x origin but keeps the 36-pixel downward shift for the header drawn
			// next.
			g.SetOrigin(originX, originY + num);
			this.apdat_.resCom_.DrawSeb(g, 0f, -10f, 224);
			g.SetColor(22, 22, 22);
			int num37 = GameForm.nowConcourLv_;
			int x = 224;
			int num38 = 8;
			this.apdat_.resCom_.DrawSeb(g, (float)(x - 36), (float)(num38 - 11), 227, 0);
			// Header shows the current contest level as a number, using digit set 163, next to
			// image 227.
			this.apdat_.DrawNumImage(g, 163, (long)num37, x - 6, num38 - 11, 4);
		}

		/// <summary>
		/// Draws the three category labels and the total label at the same rows the score digits
		/// use. Each label is drawn once 1 pixel lower in a light colour and then in place in a
		/// dark colour (blue for the total), giving a shadow. The font is reset to 12px on exit.
		/// </summary>
		public void DrawConcTString(bririlin.unity.ui.Graphics g)
		{
			int x = 108;
			int x2 = 108;
			int x3 = 108;
			int x4 = 108;
			int num2 = 15;
			int num3 = 30 + num2 * 0;
			int num4 = 30 + num2 * 1;
			int num5 = 30 + num2 * 2;
			int num6 = 30 + num2 * 3 + 2;
			g.SetFont(GameForm.font10px_);
			g.SetColor(222, 222, 222);
			g.DrawString("景観", (float)x, (float)(num3 + 1), 1);
			g.DrawString("楽しさ", (float)x2, (float)(num4 + 1), 1);
			g.DrawString("安らぎ", (float)x3, (float)(num5 + 1), 1);
			g.SetColor(22, 22, 22);
			g.DrawString("景観", (float)x, (float)num3, 1);
			g.DrawString("楽しさ", (float)x2, (float)num4, 1);
			g.DrawString("安らぎ", (float)x3, (float)num5, 1);
			g.SetColor(222, 222, 235);
			g.DrawString("合計", (float)x4, (float)(num6 + 1), 1);
			g.SetColor(22, 22, 255);
			g.DrawString("合計", (float)x4, (float)num6, 1);
			g.SetFont(GameForm.font12px_);
		}

		/// <summary>
		/// Text overlay for the contest, timed by frame_. Entry names appear 10 frames into each
		/// intro window (frames 60, 241 and 421), voting notices appear at 590 to 629 and 635 to
		/// 674, and the results text follows. The origin read on entry is put back at the end.
		/// </summary>
		public void DrawConcourStringOnly(bririlin.unity.ui.Graphics g)
		{
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int num3 = 0;
			if (this.frame_ >= num3 && this.frame_ < 50)
			{
				this.DrawContestMessage(g, "コンクールを始めます");
			}
			num3 = 50;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num5 = this.frame_ - num3;
				if (num5 >= 10)
				{
					this.DrawContestMessage(g, MyFormBase.LT("ｴﾝﾄﾘｰNO.1  <0>", SubForm.RIVAL_SHOP_NAME_1));
				}
			}
			num3 = 230;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num6 = this.frame_ - num3;
				if (num6 > 10)
				{
					this.DrawContestMessage(g, MyFormBase.LT("ｴﾝﾄﾘｰNO.2  <0>", SubForm.RIVAL_SHOP_NAME_2));
				}
			}
			num3 = 410;
			if (this.frame_ >= num3 && this.frame_ < num3 + 50)
			{
				int num7 = this.frame_ - num3;
				if (num7 > 10)
				{
					this.DrawContestMessage(g, MyFormBase.LT("ｴﾝﾄﾘｰNO.3  <0>", main.AppData.GetInstance().GetParkName()));
				}
			}
			num3 = 590;
			if (this.frame_ >= num3)
			{
				int num24 = this.frame_ - num3;
				if (num24 >= 0 && num24 < 40)
				{
					this.DrawContestMessage(g, "ここで投票タイムです");
				}
				if (num24 >= 45 && num24 < 85)
				{
					this.DrawContestMessage(g, "投票点が加算されます");
				}
			}
			if (SubForm.Judge_1.fukidashi_ != -1 && SubForm.Judge_1.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_1.x_, (int)SubForm.Judge_1.y_ - 40, SubForm.Judge_1.fukidashi_);
			}
			if (SubForm.Judge_2.fukidashi_ != -1 && SubForm.Judge_2.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_2.x_, (int)SubForm.Judge_2.y_ - 40, SubForm.Judge_2.fukidashi_);
			}
			if (SubForm.Judge_3.fukidashi_ != -1 && SubForm.Judge_3.fukidashiWait_ <= 0)
			{
				this.apdat_.DrawFukidashi(g, (int)SubForm.Judge_3.x_, (int)SubForm.Judge_3.y_ - 40, SubForm.Judge_3.fukidashi_);
			}
			int num26 = 60;
			// num26 shifts the announcement phase by 60 frames: the first message runs on frames
			// 755 to 774 and the second on 795 to 824.
			if (this.frame_ >= 695 + num26 && this.frame_ < 715 + num26)
			{
				this.DrawContestMessage(g, "発表します");
			}
			if (this.frame_ >= 735 + num26 && this.frame_ < 765 + num26)
			{
				this.DrawContestMessage(g, "優勝は・・・");
			}
			num3 = 590;
			// From frame 591 on, the final heads and points are drawn every frame.
			if (this.frame_ > num3)
			{
				this.DrawFinalHead(g);
				this.DrawFinalPoint(g);
			}
			if (this.frame_ >= 830 + num26)
			{
				int num27 = 0;
				string text = string.Empty;
				// Picks the highest total with >= comparisons in the order rival 1, rival 2, own
				// shop. On a tie the later entry wins, so the own shop wins any tie it is part of.
				// For example, sums 40, 55 and 55 give winnerIs_ = 3.
				if (SubForm.sum_rival_1 >= num27)
				{
					SubForm.winnerIs_ = 1;
					num27 = SubForm.sum_rival_1;
				}
				if (SubForm.sum_rival_2 >= num27)
				{
					SubForm.winnerIs_ = 2;
					num27 = SubForm.sum_rival_2;
				}
				if (SubForm.sum_my_shop >= num27)
				{
					SubForm.winnerIs_ = 3;
					num27 = SubForm.sum_my_shop;
				}
				if (SubForm.winnerIs_ == 3)
				{
					text = main.AppData.GetInstance().GetParkName();
				}
				if (SubForm.winnerIs_ == 1)
				{
					text = SubForm.RIVAL_SHOP_NAME_1;
				}
				if (SubForm.winnerIs_ == 2)
				{
					text = SubForm.RIVAL_SHOP_NAME_2;
				}
				// Score and name are joined with a tab and passed as one argument to LT for the
				// placeholders in the template.
				this.DrawContestMessage(g, MyFormBase.LT("総合<0>点 <1>です！", num27 + "\t" + text));
			}
			g.SetColor(22, 22, 22);
			string text2 = SubForm.nowConcour_.GetName();
			string empty = string.Empty;
			g.DrawString(text2 + string.Empty + empty, 120f, -4f, 2);
			g.SetOrigin(originX, originY);
		}

		/// <summary>
		/// Draws a small red downward-pointing triangle of four shrinking horizontal lines (6, 5, 3
		/// and 1 pixels wide) with its top edge at y - 1. The frame argument does not affect the
		/// drawing.
		/// </summary>
		public void DrawTestArrow(bririlin.unity.ui.Graphics g, int x, int y, int frame)
		{
			g.SetColor(255, 0, 0);
			int num = 0;
			g.DrawLine(x - 1, y - 1 + num, x + 5, y + num - 1, 1f);
			g.DrawLine(x, y + num, x + 4, y + num, 1f);
			g.DrawLine(x + 1, y + 1 + num, x + 3, y + 1 + num, 1f);
			g.DrawLine(x + 2, y + 2 + num, x + 2, y + 2 + num, 1f);
		}

		/// <summary>
		/// Every contest message shares one spot: centred at x 120 and y 159, in white.
		/// </summary>
		public void DrawContestMessage(bririlin.unity.ui.Graphics g, string arg)
		{
			int height_ = 159;
			g.SetColor(255, 255, 255);
			g.DrawString(arg, 120f, (float)height_, 2);
		}

		/// <summary>
		/// Draws nothing unless nowFrame lies in the inclusive range startFrame to endFrame. It
		/// reuses the single commentHuman instance, overwriting its id, head and body with the
		/// speaker's on each call.
		/// </summary>
		public void DrawContestCommnet(bririlin.unity.ui.Graphics g, game.Human human, string arg, int nowFrame, int startFrame, int endFrame)
		{
			if (nowFrame < startFrame)
			{
				return;
			}
			if (nowFrame > endFrame)
			{
				return;
			}
			int num = 7;
			int num2 = -24;
			this.apdat_.resCom_.DrawSeb(g, 0f, (float)(188 - num + num2), 220, 1);
			int x = 17;
			int num3 = 207;
			int num5 = 20;
			this.commentHuman.id_ = human.id_;
			this.commentHuman.head_ = human.head_;
			this.commentHuman.body_ = human.body_;
			this.commentHuman.exist_ = true;
			this.commentHuman.direction_ = 2;
			// The clip is 20 pixels high starting at y 152, so only the upper part of the figure
			// drawn at (1, 181) shows inside the comment box.
			g.SetClip(-14f, (float)(num3 - num5 - 21 + 12 - 2 + num2), 100f, (float)(num5 + 12 - 12));
			this.commentHuman.Draw(g, x - 2 - 14, num3 - 2 + num2);
			g.ClearClip();
			g.SetColor(0, 0, 0);
			g.DrawString(arg, 50f, (float)(191 - num + num2), 1);
		}

		/// <summary>
		/// Fakes bold text by drawing four white copies offset by one pixel left, right, up and
		/// down, then the dark text on top, which gives a white outline.
		/// </summary>
		public void DrawBoldString(bririlin.unity.ui.Graphics g, int x, int y, string str)
		{
			g.SetColor(255, 255, 255);
			g.DrawString(str, (float)(x - 1), (float)y, 2);
			g.DrawString(str, (float)(x + 1), (float)y, 2);
			g.DrawString(str, (float)x, (float)(y - 1), 2);
			g.DrawString(str, (float)x, (float)(y + 1), 2);
			g.SetColor(22, 22, 22);
			g.DrawString(str, (float)x, (float)y, 2);
		}

		/// <summary>
		/// Advances nowPoint toward endPoint by add without overshooting. For example, now 58, end
		/// 59 and add 2 give 59. It only counts upward: if nowPoint is already at or above endPoint
		/// it is returned unchanged.
		/// </summary>
		public int culcPointRole(int nowPoint, int endPoint, int add)
		{
			if (nowPoint < endPoint)
			{
				nowPoint += add;
				if (nowPoint > endPoint)
				{
					nowPoint = endPoint;
				}
			}
			return nowPoint;
		}

		/// <summary>
		/// The step is 1 per call, or 2 when concourTurbo_ is set, so turbo halves the time the
		/// scores take to roll up.
		/// </summary>
		public int culcPointRole(int nowPoint, int endPoint)
		{
			int add = 1;
			if (SubForm.concourTurbo_)
			{
				add++;
			}
			return this.culcPointRole(nowPoint, endPoint, add);
		}

		public static void ChangeJudgeGraphic(data.Character chara, int concId, int judgeId, int concLv)
		{
		}

		/// <summary>
		/// Resets the vote box totals and voteInEff_, then builds 20 audience records in two rows
		/// of 10. The second row is 12 pixels lower. Each record is an int array: id, x, y, a
		/// random value from Random(3)+2, a random value from Random(2)+1, age, and a sex flag (0
		/// male, 1 female).
		/// </summary>
		public static void InitConcourAudience()
		{
			SubForm.boxPoint_1 = 0;
			SubForm.boxPoint_2 = 0;
			SubForm.boxPoint_3 = 0;
			for (int i = 0; i < SubForm.voteInEff_.Length; i++)
			{
				SubForm.voteInEff_[i] = 0;
			}
			SubForm.audAll_.RemoveAllElements();
			for (int i = 0; i < 10; i++)
			{
				game.Human human = null;
				// Each seat independently picks one of the contest's five audience types.
				switch (main.AppData.Random(5))
				{
				case 0:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience1_);
					break;
				case 1:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience2_);
					break;
				case 2:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience3_);
					break;
				case 3:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience4_);
					break;
				case 4:
					human = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience5_);
					break;
				}
				// x spaces seats 22 pixels apart with a small random jitter. For example, seat 3
				// lands near 3*22 + 10 = 76, plus Random(6) - 3.
				int[] element = new int[]
				{
					human.id_,
					i * 22 + main.AppData.Random(6) - 3 + 10,
					147 + main.AppData.Random(6) - 3,
					main.AppData.Random(3) + 2,
					main.AppData.Random(2) + 1,
					human.age_,
					0
				};
				if (human.male_)
				{
					element[element.Length - 1] = 0;
				}
				else
				{
					element[element.Length - 1] = 1;
				}
				SubForm.audAll_.AddElement(element);
			}
			for (int i = 0; i < 10; i++)
			{
				game.Human human2 = null;
				switch (main.AppData.Random(5))
				{
				case 0:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience1_);
					break;
				case 1:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience2_);
					break;
				case 2:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience3_);
					break;
				case 3:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience4_);
					break;
				case 4:
					human2 = GameForm.GetHumanBaseData(SubForm.nowConcour_.audience5_);
					break;
				}
				int[] element2 = new int[]
				{
					human2.id_,
					i * 22 + main.AppData.Random(6) - 3 + 10,
					147 + main.AppData.Random(6) - 3 + 12,
					main.AppData.Random(3) + 2,
					main.AppData.Random(2) + 1,
					human2.age_,
					0
				};
				if (human2.male_)
				{
					element2[element2.Length - 1] = 0;
				}
				else
				{
					element2[element2.Length - 1] = 1;
				}
				SubForm.audAll_.AddElement(element2);
			}
		}

		/// <summary>
		/// Rebuilds concAudVec_ from audAll_ as fresh copies of each base human, so it must follow
		/// InitConcourAudience. Humans left of x 120 get direction 1 and the rest direction 0, and
		/// every human is set to state 13.
		/// </summary>
		public static void SetConcAudVec()
		{
			SubForm.concAudVec_.RemoveAllElements();
			for (int i = 0; i < SubForm.audAll_.Size(); i++)
			{
				int[] array = SubForm.audAll_.ElementAt(i);
				game.Human humanBaseData = GameForm.GetHumanBaseData(array[0]);
				game.Human human = new game.Human();
				humanBaseData.CopyHuman(human);
				human.x_ = (float)array[1];
				human.y_ = (float)array[2];
				if (human.x_ < 120f)
				{
					human.direction_ = 1;
				}
				else
				{
					human.direction_ = 0;
				}
				human.state_ = 13;
				SubForm.concAudVec_.AddElement(human);
			}
		}

		public void DrawConcourAudience(bririlin.unity.ui.Graphics g)
		{
			// Clips the audience to the 82-pixel band from y 72. Each human's frame_ is synced to
			// the form's frame before drawing so they all animate together.
			g.SetClip(0f, 72f, 240f, 82f);
			for (int i = 0; i < SubForm.concAudVec_.Size(); i++)
			{
				game.Human human = SubForm.concAudVec_.ElementAt(i);
				human.frame_ = this.frame_;
				human.Draw(g);
				human.DrawConcVoteNumber(g);
			}
			g.ClearClip();
		}

		/// <summary>
		/// Each audience member casts a vote effect when Random(num) returns 1. num falls as boost
		/// rises, with a floor of 2: for example, boost 100 gives 300 - 130 = 170.
		/// </summary>
		public void ShootConcourAudience(int boost)
		{
			for (int i = 0; i < SubForm.concAudVec_.Size(); i++)
			{
				game.Human human = SubForm.concAudVec_.ElementAt(i);
				int num = 300 - (int)((double)boost * 1.3);
				if (num <= 2)
				{
					num = 2;
				}
				if (main.AppData.Random(num) == 1)
				{
					// The vote kind starts random but sticks to the member's previous vote if one
					// is recorded. A 1-in-8 roll then rerolls it, and owning comp item 32 gives a
					// per-mille chance of forcing kind 2.
					int num2 = main.AppData.Random(3);
					if (human.preVoteNum_ != -1)
					{
						num2 = human.preVoteNum_;
					}
					if (main.AppData.Random(8) == 1)
					{
						num2 = main.AppData.Random(3);
					}
					int id = 32;
					int haveCompItem = GameForm.GetHaveCompItem(id);
					if (this.apdat_.RandPer1000(haveCompItem))
					{
						num2 = 2;
					}
					// The amount is 1 by default. The 1-in-20 check runs last, so it overrides a 3
					// with a 5 when both hit.
					int num3 = 1;
					if (main.AppData.Random(10) == 1)
					{
						num3 = 3;
					}
					if (main.AppData.Random(20) == 1)
					{
						num3 = 5;
					}
					this.MakeVoteUpEff((int)human.x_, (int)human.y_ - 25, num2, num3, 40);
				}
			}
		}

		/// <summary>
		/// Builds a bubble record of text, x, y and age 0. It is queued only when the list is
		/// empty, so at most one bubble is live and calls made while one is showing are dropped.
		/// </summary>
		public void AddConcFukidashi(string str, int x, int y)
		{
			SubForm.tFukidashi = new object[4];
			SubForm.tFukidashi[0] = str;
			SubForm.tFukidashi[1] = x;
			SubForm.tFukidashi[2] = y;
			SubForm.tFukidashi[3] = 0;
			if (SubForm.tFukidashiAll_.Size() == 0)
			{
				SubForm.tFukidashiAll_.AddElement(SubForm.tFukidashi);
			}
		}

		public void DrawConcFukidashi(bririlin.unity.ui.Graphics g)
		{
			// Walks the list backwards and also adds one to each bubble's age while drawing.
			for (int i = SubForm.tFukidashiAll_.Size() - 1; i >= 0; i--)
			{
				object[] array = SubForm.tFukidashiAll_.ElementAt(i);
				string str = (string)array[0];
				int num = (int)array[1];
				int num2 = (int)array[2];
				array[3] = (int)array[3] + 1;
				GameForm.DrawFukidashi(g, num, num2, str);
			}
		}

		/// <summary>
		/// Ages each bubble and drops it once its age passes 30. Iterating backwards keeps removal
		/// at index i from shifting the entries still to be visited.
		/// </summary>
		public void UpdateConcFukidashi()
		{
			for (int i = SubForm.tFukidashiAll_.Size() - 1; i >= 0; i--)
			{
				object[] array = SubForm.tFukidashiAll_.ElementAt(i);
				array[3] = (int)array[3] + 1;
				if ((int)array[3] > 30)
				{
					SubForm.tFukidashiAll_.RemoveElementAt(i);
				}
			}
		}
	}
}
