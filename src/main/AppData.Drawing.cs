/*
 * Draws SEB sprite frames, digit-image numbers, boxes, windows and command buttons for forms. Each
 * SEB layer comes from GetSprite as an int array. Index 1 picks the image, indices 2 to 5 go to
 * the image call, with 4 and 5 used as width and height, and indices 6 and 7 are the offset from
 * the drawing point. DrawSebHuman and GetBRectSeb skip the same layers, so the bounds match what
 * is drawn. DrawNumImage and DrawNumMoneyCommaImage share AnchorTopLeft to turn an anchor into a
 * top-left corner.
 */
using System;
using bririlin.unity.form;
using bririlin.unity.ui;
using form;
using surface;

namespace main
{
	//!
	//! @brief アプリケーションデータ (共通描画)
	//!
	public partial class AppData
	{
		// ---- SEB ----

		//! SEBのフレームを指定の画像で描画する
		public void DrawSeb(Graphics g, float x, float y, Seb seb, Image img, int frame)
		{
			// Finds the highest image index that any layer of this frame uses, so the array below
			// covers every lookup DrawFrame makes. A frame using indices 0 and 2 gets three slots,
			// all holding img.
			int max = 0;
			for (int i = 0; i < seb.GetLayersNum(); i++)
			{
				int[] dat = seb.GetSprite(frame, i);
				if (dat != null && dat[1] > max)
				{
					max = dat[1];
				}
			}
			Image[] imgs = new Image[max + 1];
			for (int i = 0; i < imgs.Length; i++)
			{
				imgs[i] = img;
			}
			seb.DrawFrame(g, x, y, imgs, frame, -1);
		}

		public void DrawSebHuman(Graphics g, float x, float y, Seb seb, Image img, int frame, ResourceManager res, int headImg, int physique)
		{
			DrawSebHuman(g, x, y, seb, img, frame, res, headImg, physique, -1);
		}

		//! 人の体のSEBを描画する
		//! (画像番号 0 は体の画像、負は頭の画像、-500 以下は深度の目印、
		//!  正は乗り物の画像 (vehicleImg が -1 なら res の画像))
		public void DrawSebHuman(Graphics g, float x, float y, Seb seb, Image img, int frame, ResourceManager res, int headImg, int physique, int vehicleImg)
		{
			for (int i = 0; i < seb.GetLayersNum(); i++)
			{
				int[] dat = seb.GetSprite(frame, i);
				// Null layers and markers at -500 or below are never drawn.
				if (dat == null || dat[1] <= -500)
				{
					continue;
				}
				Image image = img;
				float offY = 0;
				if (dat[1] > 0)
				{
					// For positive indices, vehicleImg -1 means the index selects from res.
					// Otherwise every positive layer uses the single resVehicle_ image vehicleImg.
					image = vehicleImg == -1 ? res.img[dat[1]] : resVehicle_.img[vehicleImg];
				}
				else if (dat[1] < 0)
				{
					image = resHead_.img[headImg];
					// physique 1 moves the head one unit lower; any other value leaves it in
					// place.
					if (physique == 1)
					{
						offY = 1;
					}
				}
				g.DrawImage(image, x + dat[6], y + dat[7] + offY, dat[2], dat[3], dat[4], dat[5]);
			}
		}

		//! SEBのフレームを拡大縮小して描画する
		public void DrawSebScale(Graphics g, float x, float y, Seb seb, int frame, float scale)
		{
			Image[] imgs = GetSebImages(seb);
			for (int i = 0; i < seb.GetLayersNum(); i++)
			{
				int[] dat = seb.GetSprite(frame, i);
				// Skips indices outside imgs. This skips every layer when GetSebImages finds no
				// owner and returns an empty array.
				if (dat == null || dat[1] < 0 || dat[1] >= imgs.Length)
				{
					continue;
				}
				// Offsets and drawn size are scaled, but the values passed from indices 2 to 5 are
				// not. With scale 2, a 10x6 layer at offset (3, -4) lands at (x + 6, y - 8) and is
				// drawn 20x12.
				g.DrawScaledImage(imgs[dat[1]], x + dat[6] * scale, y + dat[7] * scale, dat[4] * scale, dat[5] * scale, dat[2], dat[3], dat[4], dat[5]);
			}
		}

		//! SEBのフレームの外接矩形 {x, y, 幅, 高さ}
		public int[] GetBRectSeb(Seb seb, int x, int y, int frame)
		{
			int left = int.MaxValue;
			int top = int.MaxValue;
			int right = int.MinValue;
			int bottom = int.MinValue;
			for (int i = 0; i < seb.GetLayersNum(); i++)
			{
				int[] dat = seb.GetSprite(frame, i);
				if (dat == null || dat[1] <= -500)
				{
					continue;
				}
				// Example: at x 100 and y 50, a 10x10 layer at offset (0, 0) and a 4x4 layer at
				// offset (-5, 2) give {95, 50, 15, 10}.
				left = Math.Min(left, x + dat[6]);
				top = Math.Min(top, y + dat[7]);
				right = Math.Max(right, x + dat[6] + dat[4]);
				bottom = Math.Max(bottom, y + dat[7] + dat[5]);
			}
			// If left is still int.MaxValue, no layer was counted, so a zero-size rectangle at (x,
			// y) is returned.
			if (left > right)
			{
				return new int[] { x, y, 0, 0 };
			}
			return new int[] { left, top, right - left, bottom - top };
		}

		//! SEBを持っているリソースの画像
		private Image[] GetSebImages(Seb seb)
		{
			ResourceManager[] all =
			{
				resCom_, resGame_, resEffect_, resSelect_, resTitle_, resEvent_, resBlock_, resAnimal_,
				resChip_, resChipOrg_, resEnemy_, resBody_, resHead_, resVehicle_, resItem_, resChara_
			};
			// Searches the managers in the listed order, and the first whose seb array holds this
			// Seb wins. Null managers are skipped, and resSound_ is not searched.
			for (int i = 0; i < all.Length; i++)
			{
				if (all[i] != null && Array.IndexOf(all[i].seb, seb) >= 0)
				{
					return all[i].img;
				}
			}
			return new Image[0];
		}

		// ---- 数字画像 (resCom_) ----

		public void DrawNumImage(Graphics g, int seb, long value, int x, int y)
		{
			// Anchor 1 sets none of the bits that AnchorTopLeft tests, so x and y stay the
			// top-left corner.
			DrawNumImage(g, seb, value, x, y, 0, 1);
		}

		public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int anchor)
		{
			DrawNumImage(g, seb, value, x, y, 0, anchor);
		}

		public void DrawNumImage(Graphics g, int seb, long value, int x, int y, int padding, int anchor)
		{
			DrawNumImage(g, seb, string.Empty, value, string.Empty, x, y, padding, anchor);
		}

		//! 数字画像を描画する (前後に文字列を付ける)。符号は描かない
		public void DrawNumImage(Graphics g, int seb, string head, long value, string tail, int x, int y, int padding, int anchor)
		{
			// Every digit cell takes its width and height from layer 0 of frame 0 of this SEB.
			int[] pos = resCom_.seb[seb].GetSprite(0, 0);
			int width = pos[4];
			int height = pos[5];
			if (value < 0)
			{
				value = -value;
			}
			// Counts the digits and leaves tmp at 10^(keta-1). For example, 305 gives keta 3 and
			// tmp 100, and 0 gives keta 1 and tmp 1.
			int keta = 1;
			long tmp = 1;
			for (long val = value; val / 10 > 0; val /= 10)
			{
				tmp *= 10;
				keta++;
			}
			Font font = g.GetFont(null);
			int headW = head.Length > 0 ? font.StringWidth(head) : 0;
			int tailW = tail.Length > 0 ? font.StringWidth(tail) : 0;
			// The last digit carries no trailing padding, which is why one padding is subtracted.
			int length = headW + keta * (width + padding) - padding + tailW;
			AnchorTopLeft(ref x, ref y, length, height, anchor);
			if (headW > 0)
			{
				g.DrawString(head, x, y);
				x += headW;
			}
			g.DrawImageText(value.ToString(), x, y);
			long rest = value;
			// Each pass takes the leading digit and draws it as the frame number, then drops it.
			// For 305 this draws frames 3, 0 and 5.
			for (int i = 0; i < keta; i++)
			{
				resCom_.seb[seb].DrawFrame(g, x, y, resCom_.img, (int)(rest / tmp), -1);
				rest %= tmp;
				tmp /= 10;
				x += width + padding;
			}
			if (tailW > 0)
			{
				// The loop moved x forward by one padding after the last digit, so the tail is
				// pulled back by that amount.
				g.DrawString(tail, x - padding, y);
			}
		}

		//! 幅 length、高さ height の描画を anchor (2:横中央 4:右 32:縦中央 64:下) に合わせた左上の位置へ
		private static void AnchorTopLeft(ref int x, ref int y, int length, int height, int anchor)
		{
			// Horizontal centre wins over right if both bits are set, and vertical centre wins
			// over bottom. For example, length 50 with anchor 2 | 64 moves x left by 25 and y up
			// by height.
			if ((anchor & 2) != 0)
			{
				x -= length / 2;
			}
			else if ((anchor & 4) != 0)
			{
				x -= length;
			}
			if ((anchor & 32) != 0)
			{
				y -= height / 2;
			}
			else if ((anchor & 64) != 0)
			{
				y -= height;
			}
		}

		//! 3桁ごとにカンマを入れた金額の数字画像 (前後のフレームは int.MaxValue で無し、カンマはフレーム11)
		public static void DrawNumMoneyCommaImage(Graphics g, ResourceManager res, int seb, int headFrame, long value, int tailFrame, int x, int y, int padding, int anchor)
		{
			Seb s = res.seb[seb];
			int[] pos = s.GetSprite(0, 0);
			int width = pos[4];
			int height = pos[5];
			if (value < 0)
			{
				value = -value;
			}
			string digits = string.Empty + value;
			// Adds one comma for each full group of three after the first digit. 1234567 has 7
			// digits and 2 commas, so 9 cells before any head or tail.
			int count = digits.Length + (digits.Length - 1) / 3;
			if (headFrame != int.MaxValue)
			{
				count++;
			}
			if (tailFrame != int.MaxValue)
			{
				count++;
			}
			int length = count * (width + padding) - padding;
			AnchorTopLeft(ref x, ref y, length, height, anchor);
			if (headFrame != int.MaxValue)
			{
				s.DrawFrame(g, x, y, res.img, headFrame, -1);
				x += width + padding;
			}
			for (int i = 0; i < digits.Length; i++)
			{
				// A comma goes before digit i whenever the digits left, counting digit i, are a
				// multiple of three. For 7 digits that happens at i 1 and i 4, giving 1,234,567.
				if (i > 0 && (digits.Length - i) % 3 == 0)
				{
					s.DrawFrame(g, x, y, res.img, 11, -1);
					x += width + padding;
				}
				// Subtracting '0' turns each character into a frame number from 0 to 9.
				s.DrawFrame(g, x, y, res.img, digits[i] - '0', -1);
				x += width + padding;
			}
			if (tailFrame != int.MaxValue)
			{
				s.DrawFrame(g, x, y, res.img, tailFrame, -1);
			}
		}

		// ---- ウィンドウ ----

		//! 枠付きの箱 (左上と右下の座標)
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			// The second fill is inset by one on every side, leaving a one-unit border in the
			// first colour. x2 and y2 are exclusive because the width is x2 - x1.
			g.SetColor(Graphics.GetColorOfRGB(120, 80, 40));
			g.FillRect(x1, y1, x2 - x1, y2 - y1);
			g.SetColor(Graphics.GetColorOfRGB(255, 250, 235));
			g.FillRect(x1 + 1, y1 + 1, x2 - x1 - 2, y2 - y1 - 2);
		}

		public void DrawWindow(Graphics g, int w, int h, int style, string title)
		{
			DrawWindow(g, w, h, style, title, true);
		}

		//! 画面中央のタイトル付きウィンドウ (閉じるボタンは戻るのソフトキー)
		public void DrawWindow(Graphics g, int w, int h, int style, string title, bool closeEnable)
		{
			GameView view = GameView.GetInstance();
			// The window is centred in GameView's game width and height.
			int x = (view.GetGameWidth() - w) / 2;
			int y = (view.GetGameHeight() - h) / 2;
			g.SetColor(Graphics.GetColorOfRGB(60, 40, 20));
			g.FillRect(x, y, w, h);
			if (style == 0)
			{
				g.SetColor(Graphics.GetColorOfRGB(240, 200, 120));
			}
			else
			{
				g.SetColor(Graphics.GetColorOfRGB(140, 190, 240));
			}
			// The inset of 2 leaves a two-unit dark frame. style 0 picks one fill colour, and any
			// other value picks the second.
			g.FillRect(x + 2, y + 2, w - 4, h - 4);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(title, x + w / 2, y + 5, 2);
			if (closeEnable)
			{
				int bx = x + w - 22;
				int by = y + 2;
				g.SetColor(Graphics.GetColorOfRGB(200, 60, 40));
				g.FillRect(bx, by, 20, 18);
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString("×", bx + 10, by + 2, 2);
				// Registers the 20x18 button as a touch area tied to KEYID_SOFT2.
				GameView.AddTouch(g, 4, bx, by, 20, 18, GameView.KEYID_SOFT2);
			}
		}

		public int[] DrawCommand(Graphics g, string str, float x, float y, int anchor, bool active, int margin, bool cursor, FormBase form, int loopCounter)
		{
			// The width is the text width plus the margin on both sides.
			int w = g.GetFont(null).StringWidth(str) + margin * 2;
			return DrawCommand(g, str, x, y, w, anchor, active, cursor, form, loopCounter);
		}

		//! コマンドのボタンを描画し {x, y, 幅, 高さ} を返す (カーソルはそのフォームが一番上の時だけ点滅)
		public int[] DrawCommand(Graphics g, string str, float x, float y, int w, int anchor, bool active, bool cursor, FormBase form, int loopCounter)
		{
			// The height is fixed at 20. The anchor bits follow the same rules as AnchorTopLeft,
			// with centre winning over the far edge.
			int h = 20;
			int left = (int)x;
			int top = (int)y;
			if ((anchor & 2) != 0)
			{
				left -= w / 2;
			}
			else if ((anchor & 4) != 0)
			{
				left -= w;
			}
			if ((anchor & 32) != 0)
			{
				top -= h / 2;
			}
			else if ((anchor & 64) != 0)
			{
				top -= h;
			}
			DrawBox(g, left, top, left + w, top + h);
			// loopCounter / 4 % 2 shows the highlight for four counts and hides it for four. It
			// shows only when cursor is set and form is the top form.
			if (cursor && IsTopForm(form) && loopCounter / 4 % 2 == 0)
			{
				g.SetColor(COLOR_SELECT_FILL);
				g.FillRect(left + 1, top + 1, w - 2, h - 2);
			}
			if (active)
			{
				g.SetColor(COLOR_TEXT_BLACK);
			}
			else
			{
				g.SetColor(Graphics.GetColorOfRGB(150, 150, 150));
			}
			g.DrawString(str, left + w / 2, top + 4, 2);
			// Returns the box as drawn after anchoring, not the x and y that were passed in.
			return new int[] { left, top, w, h };
		}

		// ---- 吹き出し ----

		public void DrawFukidashi(Graphics g, int x, int y, int kind)
		{
			// Both overloads forward to GameForm's static drawing.
			GameForm.DrawFukidashi(g, x, y, kind);
		}

		public void DrawFukidashi(Graphics g, int x, int y, string str)
		{
			GameForm.DrawFukidashi(g, x, y, str);
		}
	}
}
