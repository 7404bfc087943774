/*
 * Partial AppData members for the game screen: scaled item sprites, conversions between screen and
 * map coordinates, the in-game clock, rounding and number formatting, the border road around the
 * map, money and season indicators, scroll bars, gauges, and the popup queue. Popups are queued by
 * the AddPopup methods, animated once per frame by UpdatePopupBuffer, and drawn by DrawPopupBuffer
 * through DrawPopup. The scroll-bar methods register touch regions with GameView rather than
 * painting a thumb, except DrawVerticalScroll, which paints its bar directly. The file ends with
 * linear lookups over the loaded data tables and small save-slot counters.
 */
namespace main
{
	using bririlin.unity.ui;
	using System;
	using System.Linq;

	public partial class AppData
	{
		/// <summary>
		/// Uses anchor 0, so the scaled image is centred on its unscaled position in both axes.
		/// </summary>
		public void  DrawScaledTransItemImage(Graphics g, int x, int y, float scale, int trans, int kind)
		{
			DrawScaledTransItemImage(g, x, y, scale, trans, kind, 0);
		}
		
		/// <summary>
		/// trans is clamped to 0..255 and split into the pair (255 - trans, trans) for the render
		/// mode. The mode is reset after drawing so later draws are unaffected.
		/// </summary>
		public void DrawScaledTransItemImage(Graphics g, int x, int y, float scale, int trans, int kind, int anchor)
		{
			if (trans < 0)
			{
				trans = 0;
			}
			if (trans > 255)
			{
				trans = 255;
			}
			
		    g.SetRenderMode(1, 255 - trans, trans);
			// The sprite's image index is the second entry of frame (0,0) of the item's seb. Its
			// width and height are the unscaled size.
			int item_seb = data.Item.GetSebFromKind(kind);
			int img_num = resItem_.seb[item_seb].GetSprite(0, 0)[1];
			int sw = resItem_.img[img_num].GetWidth();
			int sh = resItem_.img[img_num].GetHeight();
			
			float dy = 0;
			// The x offset sw*(scale-1)/2 keeps the centre fixed: sw=20 and scale=2 give x-10 and
			// a width of 40. Anchor 0 does the same vertically. Anchor 1 puts the bottom edge at
			// y+5. Any other anchor leaves dy at 0.
			if (anchor == 0)
			{
				dy = y- sh*(scale-1)/2;
			}
			else if (anchor == 1)
			{
				dy = y - sh*(scale) + 5;
			}
			
			g.DrawScaledImage(resItem_.img[img_num], x-sw*(scale-1)/2, dy, sw*(scale), sh*(scale), 0, 0, sw, sh);
			
			g.SetRenderMode();
		}
		
		public void  DrawScaledItemImage(Graphics g, int x, int y, float scale, int kind)
		{
			DrawScaledItemImage(g, x, y, scale, kind, 0);
		}
		
		/// <summary>
		/// Same placement rules as DrawScaledTransItemImage, but without changing or restoring the
		/// render mode.
		/// </summary>
		public void DrawScaledItemImage(Graphics g, int x, int y, float scale, int kind, int anchor)
		{
			int item_seb = data.Item.GetSebFromKind(kind);
			int img_num = resItem_.seb[item_seb].GetSprite(0, 0)[1];
			int sw = resItem_.img[img_num].GetWidth();
			int sh = resItem_.img[img_num].GetHeight();

			float dy = 0;
			
			if (anchor == 0)
			{
				dy = y - sh*(scale-1)/2;
			}
			else if (anchor == 1)
			{
				dy = y - sh*(scale) + 5;
			}
			
			g.DrawScaledImage(resItem_.img[img_num], x - sw*(scale-1)/2, dy, sw*(scale), sh*(scale), 0, 0, sw, sh);
		}
		
		
		public int Get2DtoQuaX(float x, float y)
		{
			// The cast applies to (x + y) before the multiply, so the sum is truncated first: x+y
			// = 1.5 gives 1*28 = 28.
			return (int) (x + y) * 28;
		}
		
		public int Get2DtoQuaY(float x, float y, float z)
		{
			// Here the whole expression is cast after the multiply, so fractions survive until the
			// end. Each unit of z adds 5.
			return (int) ((y - x) * 14 + z * 5);
		}
		
		public float GetQuaXfrom2D(float x, float y)
		{
			// Divides screen x by 56 and screen y by 28; the Y variant subtracts the y term
			// instead of adding it.
			return (x / 56) + (y / 28);
		}
		
		public float GetQuaYfrom2D(float x, float y)
		{
			return (x / 56) - (y / 28);
		}
		
		public int GetTime()
		{
			// save_.ints[2] is passed as the week and save_.ints[3] as the raw time.
			return GetTime(save_.ints[2], save_.ints[3]);
		}
		
		public int GetHour()
		{
			int time = GetTime();
			// Integer division into hours; GetTime()=21800 gives hour 6.
			return time / 3600;
		}
		
		/// <summary>
		/// Only week % 4 counts, each worth 21600, and the raw time is quartered: week=5, time=800
		/// gives 21600 + 200 = 21800.
		/// </summary>
		public int GetTime(int week, int time)
		{
			int ret = 0;
			ret += week % 4 * 21600;
			ret += time / 4;
			return ret;
		}
		
		/// <summary>
		/// Rounds up to the next multiple of 10: 23 gives remainder 3, plus 7, so 30. Exact
		/// multiples are unchanged. Negative input has a non-positive remainder and comes back
		/// unchanged (-23 stays -23).
		/// </summary>
		public int RoundUp(int val)
		{
			int tmp = val-val/10*10;
			int plus = 0;
			if (tmp > 0)
				plus = 10-tmp;
			return val+plus;
		}
		
		/// <summary>
		/// Adds 1 and truncates, so whole numbers also go up: 2.0 gives 3 and 2.3 gives 3.
		/// </summary>
		public int RoundUpDouble(double val)
		{
			val += 1;
			int result = (int) val;
			return result;
		}
		
		
		public void  DrawOutsideRoad(Graphics g, int camX, int camY)
		{
			// Each step along the road moves 14 px across and 7 px up. mx and my start from the
			// camera offset plus fixed constants, then shift by 840 and 870 to the map corner the
			// road is built from.
			int stepX = 14;
			int stepY = 7;
			int mx = - 26 + camX - 130 + 404;
			int my = 0 + camY - 140 + 410;
			
			int X_WIDE = 30 * 28;
			int Y_WIDE = 870;
			
			mx += X_WIDE;
			my += Y_WIDE;
			int dx = - 9;
			int dy = 21;
			
			// First edge: walks from RESTRICT_AREA_X+2 down to 1, moving right and up, skipping
			// steps 62 and above. Even steps use frame 1, odd steps frame 0, so tiles alternate.
			for (int i = form.GameForm.RESTRICT_AREA_X + 2; i >= 1; i--)
			{
				if (i >= 62)
				{
					continue;
				}
				int gx = 0;
				if (i % 2 == 0)
				{
					gx += 1;
				}
				resGame_.DrawSeb(g, mx + stepX * i + 31 - 14, my - stepY * i + dx + dy, 51, gx);
			}
			
			// Second edge runs left and up from the same corner. Its length comes from 60 minus
			// RESTRICT_AREA_Y, and it uses frames 2 and 3 by parity.
			for (int i2 = (60 - form.GameForm.RESTRICT_AREA_Y) + 1; i2 >= 1; i2--)
			{
				int gx2 = 0;
				if (i2 % 2 == 0)
				{
					gx2 += 1;
				}
				resGame_.DrawSeb(g, mx - stepX * i2 + 3 + 14, my - stepY * i2 + dx + dy, 51, (gx2 + 2));
			}
			// Step -1 is the corner piece itself, drawn after both road edges so it covers their
			// ends.
			resGame_.DrawSeb(g, mx - stepX * - 1 + 3, my - stepY * - 1 + dx - 7 + dy, 50);
			
			// Every 13th step along each edge gets seb 48, raised 15 px. Frame 1 is on the first
			// edge and frame 0 on the second.
			for (int i3 = form.GameForm.RESTRICT_AREA_X; i3 >= 1; i3--)
			{
				if (i3 % 13 == 0)
				{
					resGame_.DrawSeb(g, mx + stepX * i3 + 31, my - stepY * i3 + dx - 15, 48, 1);
				}
			}
			
			for (int i4 = (60 - form.GameForm.RESTRICT_AREA_Y) - 1; i4 >= 1; i4--)
			{
				if (i4 % 13 == 0)
				{
					resGame_.DrawSeb(g, mx - stepX * i4 + 3, my - stepY * i4 + dx - 15, 48, 0);
				}
			}
			
			// The chip layer (seb 55) goes over the road along both edges, from step 0. The corner
			// seb 49 is drawn last so it sits on top.
			for (int i5 = form.GameForm.RESTRICT_AREA_X; i5 >= 0; i5--)
			{
				if (i5 >= 60)
				{
					continue;
				}
				resChip_.DrawSeb(g, mx + stepX * i5 + 31, my - stepY * i5 + dx, 55, 1);
			}
			
			for (int i6 = (60 - form.GameForm.RESTRICT_AREA_Y) - 1; i6 >= 0; i6--)
			{
				resChip_.DrawSeb(g, mx - stepX * i6 + 3, my - stepY * i6 + dx, 55, 0);
			}
			resGame_.DrawSeb(g, mx + stepX * - 1 + 31, my - stepY * - 1 + dx, 49, 0);
		}
		
		public void  SetNight(Graphics g)
		{
		}
		
		/// <summary>
		/// Works on the absolute value and restores the sign at the end. Digits are taken from the
		/// right, with a comma before every third: -1234567 gives "1,234,567", then "-1,234,567".
		/// </summary>
		public static string CommaSeparate(long value)
		{
			bool minus = value < 0;
			if (minus)
			{
				value = - value;
			}
			string text = string.Empty + value;
			string result = string.Empty;
			int cnt = 0;
			for (int i = java.lang.StringEx.Length(text) - 1; i >= 0; i--)
			{
				if (cnt > 0 && cnt %3 == 0)
				{
					result = ',' + result;
				}
				result = text[i] + result;
				cnt++;
			}
			if (minus)
			{
				result = "-" + result;
			}
			return result;
		}
		
		public int RoundUp(double n)
		{
			return (int) (n + 0.999999999999999);
		}
		
		public int RoundDown(double n)
		{
			return (int) n;
		}
		
		public int RoundDown2(int n)
		{
			return n / 10 * 10;
		}
		
		public void  DrawMoney(Graphics g)
		{
			// The string is drawn twice: light grey at y=8, then red (negative) or black at y=7,
			// so the grey shows as a one-pixel shadow below.
			string str = CommaSeparate(secureMoney_.Get());
			g.SetColor(200, 200, 200);
			g.DrawString(str + YEN_STR_LAN, 234, 8, 4);
			if (secureMoney_.Get() < 0)
			{
				g.SetColor(COLOR_TEXT_RED);
			}
			
			else
			{
				g.SetColor(0, 0, 0);
			}
			
			
			g.DrawString(str + YEN_STR_LAN, 234, 7, 4);
		}
		
		public void  DrawSeason(Graphics g)
		{
			// save_.ints[1] holds a zero-based month, hence the switch on month+1: 2 becomes March
			// and selects spring. A value outside 0..11 leaves season at -1, which is passed as
			// the frame.
			int month = save_.ints[1];
			int season = - 1;
			switch (month + 1)
			{
				
				case 1: 
					season = SEASON_WINTER;
					break;
				
				case 2: 
					season = SEASON_WINTER;
					break;
				
				case 3: 
					season = SEASON_SPRING;
					break;
				
				case 4: 
					season = SEASON_SPRING;
					break;
				
				case 5: 
					season = SEASON_SPRING;
					break;
				
				case 6: 
					season = SEASON_SUMMER;
					break;
				
				case 7: 
					season = SEASON_SUMMER;
					break;
				
				case 8: 
					season = SEASON_SUMMER;
					break;
				
				case 9: 
					season = SEASON_AUTUMN;
					break;
				
				case 10: 
					season = SEASON_AUTUMN;
					break;
				
				case 11: 
					season = SEASON_AUTUMN;
					break;
				
				case 12: 
					season = SEASON_WINTER;
					break;
				}
			resCom_.DrawSeb(g, 5, 2, 52, season);
		}
		
		/// <summary>
		/// Only the track is painted. The thumb is handled by the touch region DrawScroll
		/// registers.
		/// </summary>
		public void DrawVerticalScroll2(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange, int gameViewVal)
		{
			g.SetColor(Graphics.GetColorOfRGB(52, 109, 172));
			g.FillRect(x,y+1, w, h-2);
			// maximum is raised to at least largeChange-1 and at least 0, so maximum+1 is never
			// below 1 and the divisions are safe.
			if (maximum < largeChange - 1)
			{
				maximum = largeChange - 1;
			}
			if (maximum < 0)
			{
				maximum = 0;
			}
			// h=100, maximum=9, largeChange=5, value=8 gives top y+80 and height 50. That runs
			// past y+100, so the height is cut to 20. Only a positive height leads to
			// registration.
			int drawBarY = y+(value * h) / (maximum + 1);
			int drawBarH = (int)((largeChange * h) / (maximum + 1));
			
			if (drawBarY + drawBarH > y + h)
			{
				drawBarH = y + h - drawBarY;
			}
			if (drawBarH <= 0)
			{
				return ;
			}
			
			// Passes maximum+1 as the item count and expand 6. With 6, DrawScroll's region height
			// works out to exactly h.
			DrawScroll(g, x-3, y, w, h, maximum + 1, largeChange, 6, gameViewVal);
		}
		
		public void  DrawVerticalScroll2(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
		{
			// Uses 131072 as the selection value type; the horizontal path uses 262144.
			DrawVerticalScroll2(g, x, y, w, h, value, maximum, largeChange, 131072);
		}

		/// <summary>
		/// (y + h) - y reduces to h, so the touch strip is 2 px wide, starts at (x+4, y+1) and is h
		/// + expand - 6 tall. The three ints travel to the touch handler as its option.
		/// </summary>
		public static void DrawScroll(Graphics g, int x, int y, int w, int h, int num, int showMax, int expand, int selectValueType)
		{
			surface.GameView.AddTouch(g, 12, x+4, y+1, 2, (y + (h)) - y - 2+expand-4, 262144, bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType }));
		}
		
		/// <summary>
		/// Registers the same touch kind and region as DrawScroll.
		/// </summary>
		public static void DrawScrollVertical(Graphics g, int x, int y, int w, int h, int num, int showMax, int expand, int selectValueType)
		{
			surface.GameView.AddTouch(g, 12, x + 4, y+1, 2, (y + (h)) - y - 2 + expand-4, 262144, bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType }));
		}
		
		/// <summary>
		/// The colour set here is not used for any fill in this method. The clipping and zero-width
		/// check decide whether DrawScrollHorizontal registers a region.
		/// </summary>
		public void  DrawHorizontalScroll2(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
		{
			g.SetColor(Graphics.GetColorOfRGB(52, 109, 172));
			if (maximum < largeChange - 1)
			{
				maximum = largeChange - 1;
			}
			if (maximum < 0)
			{
				maximum = 0;
			}
			int drawBarX = x+(value * w) / (maximum + 1);
			int drawBarW = (int) ((largeChange * w) / (maximum + 1));
			if (drawBarX + drawBarW > x + w)
			{
				drawBarW = x + w - drawBarX;
			}
			if (drawBarW <= 0)
			{
				return ;
			}
			// Unlike the vertical path, maximum is passed unchanged and largeChange is passed as
			// both showMax and expand.
			DrawScrollHorizontal(g, x-3, y, w, h, maximum, largeChange, largeChange, 262144);
		}
		
		public static void DrawScrollHorizontal(Graphics g, int x, int y, int w, int h, int num, int showMax, int expand, int selectValueType)
		{
			// The horizontal region is 4 px tall and w + expand wide, at (x+4, y+2), with touch
			// kind 25.
			surface.GameView.AddTouch(g, 25, x+4, y+2, w+expand, 4, 262144, bririlin.unity.surface.TouchOption.Create(new int[] { num, showMax, selectValueType }));
		}
		
		public void  DrawVerticalScroll(Graphics g, int x, int y, int w, int h, int value, int maximum, int largeChange)
		{
			if (maximum < largeChange - 1)
			{
				maximum = largeChange - 1;
			}
			// A light border one pixel wider on each side, then a dark track, then a lighter inner
			// track.
			g.SetColor(Graphics.GetColorOfRGB(220, 180, 120));
			g.FillRect(x - 1, y - 1, w + 2, h + 2);
			g.SetColor(Graphics.GetColorOfRGB(88, 23, 5));
			g.FillRect(x, y, w, h);
			g.SetColor(Graphics.GetColorOfRGB(150, 56, 23));
			g.FillRect(x + 1, y, w - 2, h);
			// The bar's size is proportional to largeChange/(maximum+1), and its position to
			// value/(maximum+1).
			int drawBarY = y + (value * h) / (maximum + 1);
			int drawBarH = (int) ((largeChange * h) / (maximum + 1));
			if (drawBarY + drawBarH > y + h)
			{
				drawBarH = y + h - drawBarY;
			}
			// A bar shorter than 18 px is enlarged to 18 and repositioned over the remaining h-18.
			// value=maximum then puts its bottom at y+h. maximum >= 1 guards the division.
			if (drawBarH < 18 && maximum >= 1)
			{
				drawBarH = 18;
				drawBarY = y + (h - drawBarH) * value / maximum;
			}
			// Bands of increasingly light blue are layered over the bar rectangle, each later fill
			// drawn over the earlier one.
			g.SetColor(Graphics.GetColorOfRGB(0, 120, 190));
			g.FillRect(x, drawBarY, w, drawBarH);
			g.SetColor(Graphics.GetColorOfRGB(0, 160, 240));
			g.FillRect(x, drawBarY, w, drawBarH - 1);
			g.SetColor(Graphics.GetColorOfRGB(42, 166, 255));
			g.FillRect(x, drawBarY + 1, w - 1, drawBarH - 3);
			g.SetColor(Graphics.GetColorOfRGB(87, 197, 255));
			g.FillRect(x, drawBarY + 1, w - 1, drawBarH - 3);
		}
		
		public void  DrawGauge(Graphics g, int sebId, int x, int y, int maxVal, int nowVal)
		{
			// Frame 0 of the seb is the gauge body and frame 1 the fill. Width comes from index 4
			// of frame 0, height from index 3 of frame 1, and vertical offset from index 7 of
			// frame 1.
			int[] base_data = resGame_.seb[sebId].GetSprite(0, 0);
			int[] img_data = resGame_.seb[sebId].GetSprite(1, 0);
			int image_w = base_data[4];
			int image_h = img_data[3];
			int pos_y = img_data[7];
			int width = image_w - 2;
			int sx = 0;
			// The fill is proportional to nowVal/maxVal over width-2 pixels: body width 52, nowVal
			// 30 and maxVal 60 give 25.
			sx = (int) ((double) nowVal / (double) maxVal * width);
			resGame_.DrawSeb(g, x, y, sebId, 0);
			g.DrawImage(resGame_.img[base_data[1]], (x + 1), (y + pos_y), 1, image_h, sx, img_data[5]);
		}
		
		public void  DrawExpGauge(Graphics g, int sebId, int x, int y, int maxVal, int nowVal)
		{
			// Draws the ordinary gauge one pixel to the right.
			DrawGauge(g, sebId, x + 1, y, maxVal, nowVal);
		}
		
		public void  DrawChipDetailGauge(Graphics g, int x, int y, int maxVal, int nowVal, int kind)
		{
			// Zero draws only the empty shadow sprite.
			if (nowVal == 0)
			{
				resCom_.DrawSeb(g, x - 1, y, RESCOM_SEB_NO_PARAM_SHADOW);
				return ;
			}
			
			int sebId = RESCOM_SEB_CHIP_DETAIL_GAUGE;
			int[] base_data = resCom_.seb[sebId].GetSprite(0, 0);
			int image_w = 8;
			int image_h = 15;
			int height = image_h;
			int sy = 0;
			// The proportional value is replaced by the threshold ladder below for every positive
			// nowVal. Only a negative nowVal keeps it. For example, 300 passes the >280 test and
			// gives 8 of 15 steps.
			sy = (int) ((double) nowVal / (double) maxVal * height);
			if (nowVal > 900)
			{
				sy = 15;
			}
			else if (nowVal > 800)
			{
				sy = 14;
			}
			else if (nowVal > 700)
			{
				sy = 13;
			}
			else if (nowVal > 600)
			{
				sy = 12;
			}
			else if (nowVal > RESGAME_AREA_BOUNDARY_BASE)
			{
				sy = 11;
			}
			else if (nowVal > 420)
			{
				sy = 10;
			}
			else if (nowVal > 350)
			{
				sy = 9;
			}
			else if (nowVal > 280)
			{
				sy = 8;
			}
			else if (nowVal > 220)
			{
				sy = 7;
			}
			else if (nowVal > 170)
			{
				sy = 6;
			}
			else if (nowVal > 120)
			{
				sy = 5;
			}
			else if (nowVal > 80)
			{
				sy = 4;
			}
			else if (nowVal > 50)
			{
				sy = 3;
			}
			else if (nowVal > 20)
			{
				sy = 2;
			}
			else if (nowVal > 0)
			{
				sy = 1;
			}
			else if (nowVal == 0)
			{
				sy = 0;
			}
			
			// The frame sits above y. The column's destination top is y - sy and it is sy tall, so
			// it rises from y. kind times 8 picks the source column.
			resCom_.DrawSeb(g, (x - 1), (y - image_h - 1), RESCOM_SEB_INFO_BASE_FRAME);
			int baseSebId = RESCOM_SEB_CHIP_DETAIL_BASE;
			g.DrawImage(resCom_.img[baseSebId], x, y - sy, image_w * kind, height - sy, image_w, sy);
		}
		
		public void  DrawInterestGauge(Graphics g, int x, int y, int maxVal, int nowVal)
		{
			// Uses a fixed seb. The fill height is proportional over 15 px: nowVal 50 of 100 gives
			// 7. It is drawn from y+1+15-7, so it grows upward from the gauge bottom.
			int sebId = 83;
			int[] base_data = resGame_.seb[sebId].GetSprite(0, 0);
			int[] img_data = resGame_.seb[sebId].GetSprite(1, 0);
			int image_w = base_data[4];
			int pos_y = img_data[5];
			int height = 15;
			int sy = 0;
			sy = (int) ((double) nowVal / (double) maxVal * height);
			resGame_.DrawSeb(g, x, y, sebId, 0);
			g.DrawImage(resGame_.img[base_data[1]], (x + 1), (y + 1 + height - sy), 7, 1, 4, sy);
		}
		
		public void  AddPopup(string text, int frameEnd)
		{
			AddPopup(text, frameEnd, 1);
		}
		
		/// <summary>
		/// Text already in the queue is ignored, so repeated calls within one popup's lifetime
		/// queue it once.
		/// </summary>
		public void  AddPopup(string text, int frameEnd, int frameFrame)
		{
			if (ExistPopup(text))
			{
				return ;
			}
			Popup popup = new Popup();
			popup.type_ = 0;
			popup.text_ = text;
			popup.frame_ = 0;
			popup.frameEnd_ = frameEnd;
			popup.frameFrame_ = frameFrame;
			popupBuffer_.AddElement(popup);
		}
		
		public void  AddPopupEntranceFee(string text, int frameEnd)
		{
			if (ExistPopup(text))
			{
				return ;
			}
			// Walks backwards so removing an entry does not shift entries still to be visited.
			// After this call exactly one type 12 popup is queued.
			for (int i = popupBuffer_.Size() - 1; i >= 0; i--)
			{
				Popup p = (Popup) popupBuffer_.ElementAt(i);
				if (p.type_ == 12)
				{
					popupBuffer_.RemoveElementAt(i);
				}
			}
			
			Popup popup = new Popup();
			popup.type_ = 12;
			popup.text_ = text;
			popup.frame_ = 0;
			popup.frameEnd_ = frameEnd;
			popup.frameFrame_ = 1;
			popupBuffer_.AddElement(popup);
		}
		
		public void  AddPopupCharaLevelUp(string text, int frameEnd, game.Human charaTemp, int upIncome)
		{
			if (ExistPopup(text))
			{
				return ;
			}
			Popup popup = new Popup();
			popup.type_ = 11;
			popup.text_ = text;
			popup.frame_ = 0;
			popup.frameEnd_ = frameEnd;
			// The level-up popup carries its own copy of the character, facing direction 3.
			// defaultMoney_ on that copy holds the income increase that DrawPopup prints.
			popup.charaName_ = charaTemp.name_;
			if (popup.lvupHuman_ == null)
			{
				popup.lvupHuman_ = new game.Human();
			}
			charaTemp.CopyHuman(popup.lvupHuman_);
			popup.lvupHuman_.direction_ = 3;
			popup.lvupHuman_.exist_ = true;
			popup.lvupHuman_.defaultMoney_ = upIncome;
			popup.frameFrame_ = 3;
			popupBuffer_.AddElement(popup);
		}
		
		/// <summary>
		/// Unlike the text overloads, this does no duplicate check and resets the animation fields
		/// of the given object.
		/// </summary>
		public void  AddPopup(Popup item)
		{
			item.y_ = 0;
			item.frame_ = 0;
			popupBuffer_.AddElement(item);
		}
		
		public void  DrawPopupBuffer(Graphics g, int x, int y)
		{
			// Only the first two queued popups are drawn, each offset by the y_ that
			// UpdatePopupBuffer computed.
			int hlimit = popupBuffer_.Size() < 2?popupBuffer_.Size():2;// 最大表示の置き換え。
			for (int i = 0; i < hlimit; i++)
			{
				Popup popup = (Popup) popupBuffer_.ElementAt(i);
				DrawPopup(g, x, y + popup.y_, popup);
			}
		}
		
		/// <summary>
		/// Called once per frame. It advances popups from the front and stops at the first one not
		/// yet within 12 frames of its end, so a following popup only starts once the one ahead is
		/// almost finished.
		/// </summary>
		public void  UpdatePopupBuffer()
		{
			int index = 0;
			int hit = 0;
			int size = popupBuffer_.Size();
			while (hit < size)
			{
				if (index >= popupBuffer_.Size())
				{
					break;
				}
				Popup obj = (Popup) popupBuffer_.ElementAt(index);
				// A frame_ of int.MaxValue holds a popup: it neither advances nor expires, and its
				// offset is 0.
				if (obj.frame_ != int.MaxValue)
				{
					if (obj.frame_ == 0)
					{
						// The sound plays on the first update of each popup.
						PlaySe(27);
					}
					obj.frame_ += 1;
					// An expired popup is removed from the front of the buffer. hit counts
					// removals so the loop ends after size of them, and index is not advanced.
					if (obj.frame_ >= obj.frameEnd_)
					{
						popupBuffer_.RemoveElementAt(0);
						hit++;
						continue;
					}
				}
				
				int py = 0;
				if (obj.frame_ != int.MaxValue)
				{
					// Slides up 4 px per frame for six frames, holds at -22, then slides back in
					// the last six frames. With frameEnd 60, frame 3 gives -12 and frame 57 gives
					// -12. Type 4 uses 6 px steps and a -35 cap.
					if (obj.type_ != 4)
					{
						if (obj.frame_ < 6)
						{
							py = obj.frame_ * 2 * - 2;
						}
						else if (obj.frame_ > obj.frameEnd_ - 6)
						{
							py = (obj.frameEnd_ - obj.frame_) * 2 * - 2;
						}
						else
						{
							py = - 22;
						}
						if (py < - 22)
						{
							py = - 22;
						}
					}
					else
					{
						if (obj.frame_ < 6)
						{
							py = obj.frame_ * 2 * - 3;
						}
						else if (obj.frame_ > obj.frameEnd_ - 6)
						{
							py = (obj.frameEnd_ - obj.frame_) * 2 * - 3;
						}
						else
						{
							py = - 35;
						}
						if (py < - 35)
						{
							py = - 35;
						}
					}
				}
				obj.y_ = py;
				index++;
				// Continue to the next popup only while this one is in its last 12 frames.
				if (obj.frame_ > obj.frameEnd_ - 12)
				{
					continue;
				}
				break;
			}
		}
		
		public void  DrawPopup(Graphics g, int x, int y, Popup popup)
		{
			// phase is logged if drawing throws. Any exception is caught, so a bad popup does not
			// stop the frame.
			int phase = 0;
			try
			{
				phase = 2;
				int textX = x + 6;
				int textY = y + 4;
				textY = y + 6;
				int offY = 0;
				bool bottomInfo = false;
				// With nothing selected, the clip follows the bottom human-info panel offset. With
				// a chip or block selected and the bottom info shown, the strip is lifted 60 px.
				// The kind 46 block forces no offset.
				if (form.GameForm.touchChip_ == null && form.GameForm.targetBlock_ == null)
				{
					offY = form.GameForm.GetBottomHumanInfoOffY();
				}
				else
				{
					bottomInfo = true;
				}
				bool seasonWindow = false;
				if (form.GameForm.targetBlock_ != null && form.GameForm.targetBlock_.kind_ == 46)
				{
					seasonWindow = true;
					offY = 0;
				}
				if (popup.text_ != null)
				{
					g.SetColor(COLOR_TEXT_BLACK);
					if (popup.type_ == 11)
					{
						int cy = surface.GameView.GetInstance().GetGameHeight();
						if (form.GameForm.bottomInfoShow_ && bottomInfo && !seasonWindow)
						{
							cy -= 60;
						}
						cy += offY;
						int ch = 22;
						// All drawing is clipped to a 22 px strip ending at cy across the view
						// width. Only the character sprite gets the strip inset one pixel top and
						// bottom.
						g.ClipRect(form.GameForm.VIEW_X, cy - ch, form.GameForm.VIEW_W, ch, true);
						resCom_.DrawSeb(g, x, y, RESCOM_SEB_POPUP_FRAME, popup.frameFrame_);
						g.ClipRect(form.GameForm.VIEW_X, (cy - ch) + 1, form.GameForm.VIEW_W, ch - 2, true);
						popup.lvupHuman_.Draw(g, textX + 20 + 3 - 7, textY + 19, 0, false);
						g.ClearClip();
						cy = surface.GameView.GetInstance().GetGameHeight();
						if (form.GameForm.bottomInfoShow_ && bottomInfo && !seasonWindow)
						{
							cy -= 60;
						}
						cy += offY;
						ch = 22;
						g.ClipRect(form.GameForm.VIEW_X, cy - ch, form.GameForm.VIEW_W, ch, true);
						g.SetColor(COLOR_TEXT_BLACK);
						g.DrawString2(popup.text_, textX, textY, 1);
						// The income suffix changes only for the zh-CN language code. The <co=...>
						// tags set colour inside DrawString2.
						string langCode = bririlin.unity.util.Language.GetLanguageCode();
						if ("zh-CN".Equals(langCode))
						{
							g.DrawString2("<co=2222FF>収入</co> <co=222222>+" + CommaSeparate(popup.lvupHuman_.defaultMoney_) + "币</co>", 214, textY, 4);
						}
						else
						{
							g.DrawString2("<co=2222FF>収入</co> <co=222222>+" + CommaSeparate(popup.lvupHuman_.defaultMoney_) + "Ｇ</co>", 214, textY, 4);
						}
						g.ClearClip();
					}
					else
					{
						int cy2 = surface.GameView.GetInstance().GetGameHeight();
						if (form.GameForm.bottomInfoShow_ && bottomInfo && !seasonWindow)
						{
							cy2 -= 60;
						}
						cy2 += offY;
						int ch2 = 22;
						g.ClipRect(form.GameForm.VIEW_X, cy2 - ch2, form.GameForm.VIEW_W, ch2, true);
						resCom_.DrawSeb(g, x, y, RESCOM_SEB_POPUP_FRAME, popup.frameFrame_);
						g.DrawString2(popup.text_, textX, textY, 1);
						g.ClearClip();
					}
				}
			}
			catch (Exception)
			{
			    bririlin.unity.util.Log.Print("type:" + popup.type_.ToString() + "\t" + phase.ToString());
			}
		}
		
		/// <summary>
		/// The object casts force a reference comparison, so two distinct popups with the same text
		/// are not treated as equal.
		/// </summary>
		public bool ExistPopup(Popup popup)
		{
			for (int i = 0; i < popupBuffer_.Size(); i++)
			{
				Popup p = (Popup) popupBuffer_.ElementAt(i);
				if ((object) p == (object) popup)
				{
					return true;
				}
			}
			return false;
		}

	    /// <summary>
	    /// Matches by text_ content; this is the check the text-based AddPopup overloads use to
	    /// skip duplicates.
	    /// </summary>
	    public bool ExistPopup(string text)
		{
			for (int i = 0; i < popupBuffer_.Size(); i++)
			{
				Popup p = (Popup) popupBuffer_.ElementAt(i);
				if (p.text_.Equals(text))
				{
					return true;
				}
			}
			return false;
		}

	    public string Replace(string text, string args)
		{
			if (args != null)
			{
				text = bririlin.unity.util.StringUtil.Replace(text, args);
			}
			return text;
		}

	    public void  AddMedal(int amount)
		{
			form.GameForm.AddMedal(amount);
		}
		
		public void  AutoSave()
		{
			SaveGame();
		}

		
		public static int[] getIntArray(string src)
		{
			// "1,2,3" gives {1,2,3}. Each piece goes through ParseInt.
			string[] src_arr = bririlin.unity.util.StringUtil.Split(src, ",");
			int[] ret = new int[src_arr.Length];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = java.lang.JInteger.ParseInt(src_arr[i]);
			}
			
			return ret;
		}
		
		public static int[][] getInt2Array(string src)
		{
			// Rows are separated by '&' and values by ',': "1,2&3" gives {{1,2},{3}}.
			string[] src_arr = bririlin.unity.util.StringUtil.Split(src, "&");
			int[][] ret = new int[src_arr.Length][];
			for (int i = 0; i < ret.Length; i++)
			{
				ret[i] = getIntArray(src_arr[i]);
			}
			
			return ret;
		}
		
		public int GetGouseiExp()
		{
			return gouseiExp_;
		}
		
		public int GetNextGouseiExp()
		{
			// Each level adds 30 to a base of 50: level 3 needs 140.
			int ret = 50 + GetGouseiLv() * 30;
			return ret;
		}
		
		public int GetGouseiLv()
		{
			return gouseiLv_;
		}
		
		public void  GouseiLvUp()
		{
			gouseiLv_++;
		}
		
		public bool AddGouseiExp(int add)
		{
			return false;
		}
		
		public bool SubMoney(int sub)
		{
			// Money is only reduced when the balance covers the amount. Otherwise it is left
			// unchanged and false is returned.
			if (secureMoney_.Get() >= sub)
			{
				secureMoney_ = (bririlin.unity.util.SecureLong) (secureMoney_.Get() - sub);
				return true;
			}
			return false;
		}
		
		public int GetLvVal(int lv, int min, int max)
		{
			// Linear from min at level 1 to max at level 100, with integer division after the
			// multiply: min 10, max 208, lv 50 gives 10 + 198*49/99 = 108.
			return min + (max - min) * (lv - 1) / 99;
		}
		
		public data.Character GetCharaData(int id)
		{
			// Returns the first entry with the id, or null.
			for (int i = 0; i < characters_.Length; i++)
			{
				if (characters_[i].id_ == id)
				{
					return characters_[i];
				}
			}
			return null;
		}

	    public void  DrawHasen(Graphics g, int x, int y, int width, int height)
		{
			// The clip limits the sprite to the given rectangle and is cleared afterwards.
			g.SetClip(x, y, width, height);
			resCom_.DrawSeb(g, x, y, RESCOM_SEB_HASEN);
			g.ClearClip();
		}
		
		/// <summary>
		/// Monthly investment is also added to the yearly total. ints[8] and ints[9] are cleared
		/// separately.
		/// </summary>
		public void  AddThisMonthInvestCost(int add)
		{
			AddThisYearInvestCost(add);
			save_.ints[8] += add;
		}
		
		public void  ClearThisMonthInvestCost()
		{
			save_.ints[8] = 0;
		}
		
		public int GetThisMonthInvestCost()
		{
			return save_.ints[8];
		}
		
		
		public void  AddThisYearInvestCost(int add)
		{
			save_.ints[9] += add;
		}
		
		public void  ClearThisYearInvestCost()
		{
			save_.ints[9] = 0;
		}
		
		public int GetThisYearInvestCost()
		{
			return save_.ints[9];
		}
		
		public bool Push(bririlin.unity.form.FormBase form)
		{
			form.FormManager manager = global::form.FormManager.GetInstance();
			// Pushes onto the current form. FormAdd uses the one-argument Push instead.
			return manager.Push(manager.GetCurrentForm(), form);
		}
		
		public bool FormAdd(bririlin.unity.form.FormBase form)
		{
			form.FormManager manager = global::form.FormManager.GetInstance();
			return manager.Push(form);
		}
		
		public void  MakeNews(int id)
		{
			// The dialog is pushed before the news form, in that order.
			Push(form.SubForm.MakeDialog("回覧板が回ってきました"));
			Push(form.SubForm.MakeNews(id));
		}
		
		public void  MakeNewsDebug(int id)
		{
			Push(form.SubForm.MakeDialog("回覧板が回ってきました"));
			Push(form.SubForm.MakeNews(id));
		}
		
		public static Assets.Scripts.data.Talk GetTargetTalk(int tagId)
		{
			// Returns the first talk whose talkTag_ matches. A miss is logged and returns null.
			for (int i = 0; i < talkData_.Size(); i++)
			{
				Assets.Scripts.data.Talk talk = talkData_.ElementAt(i);
				if (talk.talkTag_ == tagId)
				{
					return talk;
				}
			}
			bririlin.unity.util.Log.Print("◆◆◆ 会話ﾃﾞｰﾀ取得エラー  tagId : " + tagId + " ◆◆◆");
			return null;
		}
		
		public static string GetTargetTalkString(int tagId)
		{
			string ret = string.Empty;
			// A miss returns null, not an empty string, and is logged both here and in
			// GetTargetTalk.
			Assets.Scripts.data.Talk talk = GetTargetTalk(tagId);
			if (talk != null)
			{
				ret = talk.text_;
			}
			else
			{
				bririlin.unity.util.Log.Print("◆◆◆ 会話ﾃﾞｰﾀ取得エラー  tagId : " + tagId + " ◆◆◆");
				return null;
			}
			return ret;
		}
		
		public static data.FixEvent GetTargetEvent(int id)
		{
			// Negative ids return null without scanning; the Job, Rival and Area lookups do the
			// same.
			if (id < 0)
			{
				return null;
			}
			for (int i = 0; i < form.GameForm.eventData_.Size(); i++)
			{
				data.FixEvent e = form.GameForm.eventData_.ElementAt(i);
				if (e.id_ == id)
				{
					return e;
				}
			}
			return null;
		}
		
		public static data.Job GetTargetJob(int id)
		{
			if (id < 0)
			{
				return null;
			}
			for (int i = 0; i < jobData_.Length; i++)
			{
				if (jobData_[i].id_ == id)
				{
					return jobData_[i];
				}
			}
			return null;
		}
		
		public static Assets.Scripts.data.Rival GetTargetRival(int id)
		{
			if (id < 0)
			{
				return null;
			}
			for (int i = 0; i < rivalData_.Length; i++)
			{
				if (rivalData_[i].id_ == id)
				{
					return rivalData_[i];
				}
			}
			return null;
		}
		
		public static Assets.Scripts.data.Area GetTargetArea(int id)
		{
			if (id < 0)
			{
				return null;
			}
			for (int i = 0; i < areaData_.Length; i++)
			{
				// Areas match on tagId_ rather than id_.
				if (areaData_[i].tagId_ == id)
				{
					return areaData_[i];
				}
			}
			return null;
		}
		
		public static data.BaseMainSkill GetTargetBaseMainSkill(int tagId)
		{
			// No negative-id guard here. Entries are read through ElementAt, and the first id_
			// match wins.
			for (int i = 0; i < baseMainSkillData_.Length; i++)
			{
				data.BaseMainSkill item = baseMainSkillData_.ElementAt(i);
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.BaseSubSkill GetTargetBaseSubSkill(int tagId)
		{
			for (int i = 0; i < baseSubSkillData_.Length; i++)
			{
				data.BaseSubSkill item = baseSubSkillData_.ElementAt(i);
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.Vehicle GetTargetVehicle(int tagId)
		{
			for (int i = 0; i < vehicleData_.Length; i++)
			{
				data.Vehicle item = vehicleData_.ElementAt(i);
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.LandMark GetTargetLandMark(int tagId)
		{
			for (int i = 0; i < landmarkData_.Length; i++)
			{
				data.LandMark item = landmarkData_.ElementAt(i);
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.LandMark GetTargetLandMarkFromChip(data.Chip c)
		{
			for (int i = 0; i < landmarkData_.Length; i++)
			{
				data.LandMark item = landmarkData_.ElementAt(i);
				// Finds the landmark whose chipTagId_ equals the chip's id.
				if (item.chipTagId_ == c.id_)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.Chip GetTargetChip(int tagId)
		{
			for (int i = 0; i < chipData_.Length; i++)
			{
				data.Chip item = chipData_[i];
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
		
		public static data.Item GetTargetItem(int tagId)
		{
			for (int i = 0; i < itemData_.Length; i++)
			{
				data.Item item = itemData_[i];
				if (item.id_ == tagId)
				{
					return item;
				}
			}
			return null;
		}
	}
}
