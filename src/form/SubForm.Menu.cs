/*
 * Draws and drives this form's menu and item windows. DrawMenu paints each entry of menus_ as a
 * sprite row with a label and registers a touch area per row, while FrameMenu handles per-frame
 * input on the same select_ index and returns the chosen entry. sortShowItem rebuilds
 * showHaveItem_ from the counts in haveItemAll_, and DrawHaveItem pages through that list six rows
 * at a time, so it must run before drawing. The scaled-image helpers draw an image enlarged or
 * shrunk about its centre, and the DrawMakeInfo overloads fill in default flags and pass on to the
 * seven-argument version.
 */
using main;
using data;
using bririlin.unity.surface;
using bririlin.unity.ui;
using bririlin.unity.form;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		/// <summary>
		/// Saves the current origin, draws in screen coordinates from (0,0) and restores the origin
		/// at the end; type indexes a four-entry width table, so it must be 0 to 3.
		/// </summary>
		private void DrawMenu(Graphics g, int type, int offBaseY)
		{
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			int num2 = 24;
			// Frame counter for the blinking badge, wrapped so the increment never overflows.
			this.loop_ = (this.loop_ + 1) % 2147483647;
			int[] array = new int[]
			{
				82,
				75,
				42,
				50
			};
			// Width of the cursor offset and of each touch area for this menu type.
			int num4 = array[type];
			int num5 = 0;
			int num6 = 0;
			g.SetOrigin(0, 0);
			num5 = 5;
			num6 = 30;
			int num7 = num5;
			int num8 = num6;
			if (type == 1)
			{
				// Type 1 starts rows lower, by offBaseY rows plus 24 pixels, and 80 pixels to the
				// right.
				num6 += offBaseY * num2 + 24;
				num5 += 80;
			}
			if (this.type_ == 74)
			{
				num5 += 50;
				// This replaces any type 1 vertical offset, placing the menu just below
				// mid-screen.
				num6 = (int)((double)GameForm.height_ * 0.5) + 30;
			}
			for (int i = 0; i < this.menus_.Length; i++)
			{
				int[] array2 = this.menus_[i];
				// Sprite frame is type*2 for the selected row and type*2+1 for other rows, e.g.
				// type 2 gives 4 or 5.
				int num14 = type * 2;
				int num15 = 0;
				if (i != this.select_)
				{
					num14++;
				}
				int num16 = num6 + num2 * i + num15 + 2;
				apdat_.resCom_.DrawSeb(g, (float)(num5 + 1), (float)num16, 53, num14);
				int num17 = num5 + 10;
				if (type == 0)
				{
					num17 += 10;
				}
				int num18 = num6 + 5 + num2 * i;
				int num20 = num17;
				int num21 = num18 + 1;
				// The second element of an entry chooses between a muted label colour (0) and dark
				// text.
				if (array2[1] == 0)
				{
					g.SetColor(Graphics.GetColorOfRGB(104, 120, 131));
				}
				else
				{
					g.SetColor(Graphics.GetColorOfRGB(22, 22, 22));
				}
				if (i == this.select_)
				{
					g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				}
				int num22 = 0;
				if (type == 1)
				{
					num22 = -5;
				}
				int num23 = 10;
				if (type == 0)
				{
					num23 = 0;
				}
				// Each lock check below runs after the white selection colour, so a locked entry
				// shows grey "????" even when selected; entry 36 is hidden only when flags 0, 1
				// and 2 are all off.
				string text = MENU_STR[array2[0]];
				if (text == MENU_STR[34] && !GameForm.GetMenuEnableFlag(0))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[35] && !GameForm.GetMenuEnableFlag(1))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[37] && !GameForm.GetMenuEnableFlag(2))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[20] && !GameForm.GetMenuEnableFlag(3))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[2] && !GameForm.GetMenuEnableFlag(4))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[27] && !GameForm.GetMenuEnableFlag(4))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				if (text == MENU_STR[36] && !GameForm.GetMenuEnableFlag(0) && !GameForm.GetMenuEnableFlag(1) && !GameForm.GetMenuEnableFlag(2))
				{
					text = "????";
					g.SetColor(130, 130, 130);
				}
				g.DrawString(text, (float)(num20 + num22 + 32), (float)(num21 + 3), 2);
				// The cursor appears only while this form is the top form. When the menu starts
				// left of x=120, sprite 7 is placed past the entry's width; otherwise sprite 8
				// sits just left of it.
				if (i == this.select_ && apdat_.IsTopForm(this))
				{
					int num24 = 0;
					if (type == 2)
					{
						num24 = 3;
					}
					if (num5 < 120)
					{
						apdat_.resCom_.seb[7].Draw(g, (float)(num5 + 1 + num4 + 1 + num24), (float)(num6 + 5 + num2 * i + 8), apdat_.resCom_.img, -1);
					}
					else
					{
						apdat_.resCom_.seb[8].Draw(g, (float)(num5 - 2), (float)(num6 + 5 + num2 * i + 8), apdat_.resCom_.img, -1);
					}
				}
				// The badge shows on the entry with this label when it is unlocked and any new
				// quest, research or investment exists; loop_/8%2 toggles its frame every 8
				// frames.
				if (MENU_STR[array2[0]] == "掲示板" && GameForm.GetMenuEnableFlag(3) && (GameForm.CheckNewQuestExist() || GameForm.CheckNewResearchExist() || GameForm.CheckNewInvestExist()))
				{
					AppData.GetInstance().resCom_.DrawSeb(g, (float)(num20 + num23 - 14 - 3 - 2), (float)(num21 - 3 + 1 - 2), 167, this.loop_ / 8 % 2);
				}
				if (type == 0)
				{
					// Touch IDs are a fixed base plus the row index, so a touch on row i maps back
					// to entry i.
					surface.GameView.AddTouch(g, 8, num20 - 15, num21 + 2, array[type], num2, 851968 + i, TouchOption.Create().Margin(10, 10, 10, 10));
				}
				else
				{
					surface.GameView.AddTouch(g, 9, num20 - 15, num21 - 3, array[type], num2, 851968 + i, TouchOption.Create().Margin(10, 10, 10, 10));
				}
			}
			if (type == 1)
			{
				// Type 1 also registers six touch areas at the unshifted base position with the
				// type 0 width, using the same IDs as the rows.
				for (int j = 0; j < 6; j++)
				{
					int num31 = num8 + 5 + num2 * j;
					if (j == this.select_)
					{
						g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
					}
					surface.GameView.AddTouch(g, 8, num7 - 15, num31, array[0], num2, 851968 + j, TouchOption.Create().Margin(10, 10, 10, 10));
				}
			}
			g.SetOrigin(originX, originY);
		}

		private int[] FrameMenu()
		{
			return this.FrameMenu(-1);
		}

		/// <summary>
		/// Runs one input frame and returns the chosen entry, or null while no choice is made;
		/// after a back input it sets result_ to backResult, pops the form and still returns null,
		/// so callers must check for null every frame.
		/// </summary>
		private int[] FrameMenu(int backResult)
		{
			int num = 3;
			this.frame_++;
			if (this.frame_ > num)
			{
				this.frame_ = num;
			}
			this.formMan_.DrawAllForms();
			if (canvas_.CheckKeyRepeat(131072))
			{
				// Adding Length-1 before the modulo wraps upward moves, e.g. with 5 entries select
				// 0 becomes 4.
				this.select_ = (this.select_ + this.menus_.Length - 1) % this.menus_.Length;
			}
			if (canvas_.CheckKeyRepeat(524288))
			{
				this.select_ = (this.select_ + 1) % this.menus_.Length;
			}
			if (canvas_.CheckKeyPulse(1048576) || (this.type_ == 11 && canvas_.CheckKeyPulse(262144)))
			{
				// frame_ is forced to its cap of 3 and the forms are redrawn before the selection
				// is returned.
				this.frame_ = num;
				this.formMan_.DrawAllForms();
				return this.menus_[this.select_];
			}
			if (apdat_.IsPushSoftLabel(1) || (this.type_ == 11 && canvas_.CheckKeyPulse(65536)))
			{
				this.result_ = backResult;
				this.Pop();
			}
			return null;
		}

		public void DrawHaveItem(Graphics g)
		{
			// Last page index at six items per page, e.g. 13 items give 2 (pages 1 to 3); 0 items
			// give (-1)/6 = 0 since integer division truncates toward zero, so the title shows
			// 1/1.
			SubForm.scrollMax_ = (GameForm.showHaveItem_.Size() - 1) / 6;
			string windowTitle = MyFormBase.LT("所持ｱｲﾃﾑ一覧") + " " + (SubForm.scrollPageNow_ + 1) + "/" + (SubForm.scrollMax_ + 1);
			this.DrawNewWindow(220, 188, g, 16, 44, 203, 142, windowTitle);
			g.SetOrigin(g.GetOriginX(), this.boxOffY_);
			g.SetColor(22, 22, 22);
			g.DrawString("名前", 77f, 32f, 2);
			g.SetColor(22, 22, 255);
			g.DrawString("所持", 196f, 32f, 2);
			g.SetColor(22, 22, 22);
			// Left and right page arrows shift outward by frame_%20/5, from 0 to 3 pixels.
			surface.GameView.AddTouch(g, 1, 120 - SubForm.ARROR_WIDTH - 6 - this.frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 3, surface.GameView.KEYID_LEFT);
			surface.GameView.AddTouch(g, 1, 120 + SubForm.ARROR_WIDTH + 3 + this.frame_ % 20 / 5, 17, apdat_.resCom_.seb[55], 2, surface.GameView.KEYID_RIGHT);
			int num = 22;
			if (GameForm.showHaveItem_.Size() == 0)
			{
				g.SetColor(22, 22, 22);
				g.DrawString("何も持っていません", 120f, 112f, 2);
			}
			else
			{
				int num2 = 60;
				int num3 = 0;
				for (int i = SubForm.scrollPageNow_ * 6; i < SubForm.scrollPageNow_ * 6 + 6; i++)
				{
					if (i >= GameForm.showHaveItem_.Size())
					{
						break;
					}
					int kind_ = ((Item)GameForm.showHaveItem_.ElementAt(i)).kind_;
					// Even rows within the page get a light background band.
					if (num3 % 2 == 0)
					{
						g.SetColor(232, 242, 229);
						g.FillRect(21f, (float)(num2 + num3 * num + 6 - 13), 194f, 22f);
					}
					// A fresh Item is built from the kind only to get its name, icon and rarity;
					// the count comes from haveItemAll_ indexed by kind.
					Item item = new Item(kind_, 0.0, 0.0, 0.0);
					g.SetColor(AppData.COLOR_TEXT_BLACK);
					g.DrawString(item.name_, 41f, (float)(num3 * num + num2));
					int num5 = GameForm.haveItemAll_[item.kind_];
					g.DrawString(MyFormBase.LT("", (long)num5), 208f, (float)(num2 + num3 * num), 4);
					item.Draw(g, 31, num2 + num3 * num + 6);
					int num6 = item.rare_;
					// One small mark per rarity level, 6 pixels apart.
					for (int j = 0; j < num6; j++)
					{
						AppData.GetInstance().resCom_.DrawSeb(g, (float)(39 + j * 6), (float)(num2 + num3 * num + 6 - 13), 97);
					}
					num3++;
				}
			}
		}

		/// <summary>
		/// Clears the list and adds one Item for each kind with a positive count, in ascending kind
		/// order.
		/// </summary>
		public static void sortShowItem()
		{
			GameForm.showHaveItem_.RemoveAllElements();
			for (int i = 0; i < GameForm.haveItemAll_.Length; i++)
			{
				if (GameForm.haveItemAll_[i] > 0)
				{
					GameForm.showHaveItem_.AddElement(new Item(i, 0.0, 0.0, 0.0));
				}
			}
		}

		public void DrawScaledImage(Graphics g, ResourceManager res, int imgId, int x, int y, float scale)
		{
			int width = res.img[imgId].GetWidth();
			int height = res.img[imgId].GetHeight();
			float num = (float)width * scale;
			float num2 = (float)height * scale;
			// Offset that keeps the scaled image centred on its unscaled box, e.g. width 100 at
			// scale 1.5 gives 150 and -25, and at scale 0.5 gives 50 and +25.
			int num3 = -(int)(num - (float)width) / 2;
			int num4 = -(int)(num2 - (float)height) / 2;
			g.DrawScaledImage(res.img[imgId], x + num3, y + num4, (float)width * scale, (float)height * scale, 0, 0, width, height);
			g.SetRenderMode();
		}

		public void DrawScaledTransImage(Graphics g, ResourceManager res, int sebId, int frameId, int x, int y, float scale, int trans)
		{
			if (trans < 0)
			{
				trans = 0;
			}
			if (trans > 255)
			{
				trans = 255;
			}
			// trans is clamped to 0..255 first so both alpha arguments stay in range.
			g.SetRenderMode(1, 255 - trans, trans);
			// Uses the image of the first sprite layer, 0 then 1 then 2, with a non-negative image
			// id; if none has one, nothing is drawn.
			int imgId = res.seb[sebId].GetSprite(frameId, 0)[1];
			if (imgId < 0)
			{
				imgId = res.seb[sebId].GetSprite(frameId, 1)[1];
			}
			if (imgId < 0)
			{
				imgId = res.seb[sebId].GetSprite(frameId, 2)[1];
			}
			if (imgId < 0)
			{
				return;
			}
			int width = res.img[imgId].GetWidth();
			int height = res.img[imgId].GetHeight();
			float num = (float)width * scale;
			float num2 = (float)height * scale;
			int num3 = -(int)(num - (float)width) / 2;
			int num4 = -(int)(num2 - (float)height) / 2;
			g.DrawScaledImage(res.img[imgId], x + num3, y + num4, (float)width * scale, (float)height * scale, 0, 0, width, height);
			g.SetRenderMode();
		}

		public void DrawMakeWindow(Graphics g)
		{
			DrawAllBackBlack(g);
			int originX = g.GetOriginX();
			int originY = g.GetOriginY();
			// Anchors the window 289 pixels (126+163) above the screen bottom, shifted by
			// typeMakeOffY_.
			g.SetOrigin(0, GameForm.height_ - 126 - 163 + SubForm.typeMakeOffY_);
			apdat_.resCom_.DrawSeb(g, 0f, 0f, 65);
			apdat_.resCom_.DrawSeb(g, 0f, 0f, 151);
			apdat_.resCom_.DrawSeb(g, 63f, 126f, 169);
			// With nothing picked yet, the panel is dimmed and a prompt is drawn over it.
			if (SubForm.makeUseObject_.Size() == 0)
			{
				g.SetRenderMode(1, 120);
				g.SetColor(0, 7, 35);
				g.FillRect(63f, 0f, 177f, 163f);
				g.SetRenderMode();
				apdat_.resCom_.DrawSeb(g, 88f, 56f, 168);
				g.SetColor(255, 255, 255);
				g.DrawString("強化する物を\n選んで下さい", 152f, 69f, 2);
			}
			g.SetOrigin(originX, originY + 13 + SubForm.typeMakeOffY_);
			SubForm.DrawMakeInfo(g, this.selMenu_, this.select_, SubForm.scrollValue_, true, false, true);
		}

		public static void DrawMakeInfo(Graphics g, int selMenu_, int select, int scrollValue)
		{
			SubForm.DrawMakeInfo(g, selMenu_, select, scrollValue, false, false);
		}

		public static void SortInfoList()
		{
			for (int i = 0; i < SubForm.nowInfoChipList_.Length; i++)
			{
				// Marks each chip whose type equals the selected tab; indexes chipData_ by the
				// flag array's length, so chipData_ must be at least that long.
				if (AppData.chipData_[i].GetType() == GameForm.tabChipSelect_)
				{
					SubForm.nowInfoChipList_[i] = true;
				}
				else
				{
					SubForm.nowInfoChipList_[i] = false;
				}
			}
		}

		public static void DrawMakeInfo(Graphics g, int selMenu_, int select, int scrollValue, bool touchInvalidTImeEnable, bool showDig)
		{
			SubForm.DrawMakeInfo(g, selMenu_, select, scrollValue, touchInvalidTImeEnable, showDig, false);
		}
	}
}
