// Stand-in for the maker's bririlin Graphics (bririlin.unity.ui): the renderer. It draws no
// pixels. It keeps the drawing state the game reads back (origin, colour, font, clip, render
// mode) and remembers every string drawn in the current frame with its position after the
// origin (Strings, cleared at frame start) so the host can print what the screen shows.

using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace bririlin.unity.ui
{
	public class Graphics
	{
		public const int LEFT = 1;
		public const int HCENTER = 2;
		public const int RIGHT = 4;

		// one string drawn in this frame
		public class DrawnString
		{
			public string Text;
			public int X;
			public int Y;
			public int Anchor;
			public int Color;
		}

		public static List<DrawnString> Strings = new List<DrawnString>();

		private static Graphics frame_ = new Graphics();
		private static int frameCount_;
		private static bool autoTextLayout_;
		private static float outlineWidth_;
		private static float imageExpand_;

		private int originX_;
		private int originY_;
		private int color_;
		private Font font_ = new Font(12);
		private int[] clip_;
		private int renderOp_;
		private int renderSrc_ = 255;
		private int renderDst_;
		private int flipMode_;
		private float scale_ = 1f;
		private int meshId_;
		private Dictionary<int, MeshManager> meshes_ = new Dictionary<int, MeshManager>();
		private Stack<int[]> origins_ = new Stack<int[]>();
		private Stack<int[]> clips_ = new Stack<int[]>();
		private Stack<Font> fonts_ = new Stack<Font>();
		private Stack<Matrix> matrices_ = new Stack<Matrix>();
		private Stack<int[]> blends_ = new Stack<int[]>();

		// the graphics of the frame being drawn
		internal static Graphics GetFrameGraphics()
		{
			return frame_;
		}

		// start of a frame: forget the strings of the last one
		internal static void BeginFrame()
		{
			frameCount_++;
			Strings.Clear();
			frame_.originX_ = 0;
			frame_.originY_ = 0;
			frame_.clip_ = null;
			frame_.origins_.Clear();
			frame_.clips_.Clear();
			frame_.matrices_.Clear();
			frame_.blends_.Clear();
		}

		// number of the frame being drawn
		public static int GetFrameCount()
		{
			return frameCount_;
		}

		public static int GetColorOfRGB(int r, int g, int b)
		{
			return GetColorOfRGB(r, g, b, 255);
		}

		public static int GetColorOfRGB(int r, int g, int b, int a)
		{
			return ((a & 0xFF) << 24) | ((r & 0xFF) << 16) | ((g & 0xFF) << 8) | (b & 0xFF);
		}

		public static void SetAutoTextLayout(bool auto)
		{
			autoTextLayout_ = auto;
		}

		public static void SetOutlineWidth(float width)
		{
			outlineWidth_ = width;
		}

		public static void SetImageExpand(float expand)
		{
			imageExpand_ = expand;
		}

		// ---- origin ----
		public void SetOrigin(int x, int y)
		{
			originX_ = x;
			originY_ = y;
		}

		public int GetOriginX()
		{
			return originX_;
		}

		public int GetOriginY()
		{
			return originY_;
		}

		public void PushOrigin(int x, int y)
		{
			PushOrigin(x, y, true);
		}

		// relative: the new origin is added to the current one
		public void PushOrigin(int x, int y, bool relative)
		{
			origins_.Push(new int[] { originX_, originY_ });
			if (relative)
			{
				originX_ += x;
				originY_ += y;
			}
			else
			{
				originX_ = x;
				originY_ = y;
			}
		}

		public void PopOrigin()
		{
			if (origins_.Count > 0)
			{
				int[] o = origins_.Pop();
				originX_ = o[0];
				originY_ = o[1];
			}
		}

		// ---- colour, font, modes ----
		public void SetColor(int color)
		{
			color_ = color;
		}

		public void SetColor(int r, int g, int b)
		{
			color_ = GetColorOfRGB(r, g, b);
		}

		public void SetColor(int r, int g, int b, int a)
		{
			color_ = GetColorOfRGB(r, g, b, a);
		}

		public int GetColor()
		{
			return color_;
		}

		public void SetFont(Font font)
		{
			if (font != null)
			{
				font_ = font;
			}
		}

		// the current font (the argument names a font; null is the current one)
		public Font GetFont(Font font)
		{
			return font != null ? font : font_;
		}

		public void PushFont(int size)
		{
			fonts_.Push(font_);
			font_ = new Font(size);
		}

		public void PopFont()
		{
			if (fonts_.Count > 0)
			{
				font_ = fonts_.Pop();
			}
		}

		public void SetRenderMode()
		{
			SetRenderMode(0, 255, 0);
		}

		public void SetRenderMode(int op, int src)
		{
			SetRenderMode(op, src, 255 - src);
		}

		public void SetRenderMode(int op, int src, int dst)
		{
			renderOp_ = op;
			renderSrc_ = src;
			renderDst_ = dst;
		}

		public int GetRenderModeOperator()
		{
			return renderOp_;
		}

		public int GetRenderModeSrcRatio()
		{
			return renderSrc_;
		}

		public void PushBlendMode(int mode, int r, int g, int b, int a)
		{
			blends_.Push(new int[] { mode, r, g, b, a });
		}

		public void PopBlendMode()
		{
			if (blends_.Count > 0)
			{
				blends_.Pop();
			}
		}

		public void SetFlipMode(int mode)
		{
			flipMode_ = mode;
		}

		public float GetScale()
		{
			return scale_ * 100f;
		}

		public void PushMatrix(Matrix m)
		{
			matrices_.Push(m);
		}

		public void PopMatrix()
		{
			if (matrices_.Count > 0)
			{
				matrices_.Pop();
			}
		}

		public MeshManager GetMeshManager()
		{
			MeshManager m;
			if (!meshes_.TryGetValue(meshId_, out m))
			{
				m = new MeshManager();
				meshes_[meshId_] = m;
			}
			return m;
		}

		public void SetCurrentMeshManager(int id)
		{
			meshId_ = id;
		}

		public void BeginGLRender(bool clear)
		{
		}

		public void EndGLRender(bool flush)
		{
		}

		public void GLClear(bool color, bool depth, bool stencil, int clearColor)
		{
		}

		// ---- clip ----
		public void SetClip(float x, float y, float w, float h)
		{
			clip_ = new int[] { (int)x + originX_, (int)y + originY_, (int)w, (int)h };
		}

		public void ClipRect(float x, float y, float w, float h, bool intersect)
		{
			SetClip(x, y, w, h);
		}

		public void ClearClip()
		{
			clip_ = null;
		}

		// the clip as x, y, width, height in screen coordinates (null when none)
		public int[] GetClip()
		{
			return clip_ == null ? null : (int[])clip_.Clone();
		}

		public void PushClip(float x, float y, float w, float h)
		{
			clips_.Push(clip_);
			SetClip(x, y, w, h);
		}

		public void PopClip()
		{
			clip_ = clips_.Count > 0 ? clips_.Pop() : null;
		}

		public void SetImageClip(float x, float y, float w, float h)
		{
		}

		public void ClearImageClip()
		{
		}

		// ---- shapes and images: nothing is drawn ----
		public void FillRect(float x, float y, float w, float h)
		{
		}

		public void DrawRect(float x, float y, float w, float h)
		{
		}

		public void DrawRect2(float x, float y, float w, float h)
		{
		}

		public void DrawRectPoint(float x1, float y1, float x2, float y2)
		{
		}

		public void DrawLine(float x1, float y1, float x2, float y2, float width)
		{
		}

		public void DrawImage(Image img, float x, float y)
		{
		}

		public void DrawImage(Image img, float x, float y, float sx, float sy, float w, float h)
		{
		}

		public void DrawScaledImage(Image img, float dx, float dy, float dw, float dh, float sx, float sy, float sw, float sh)
		{
		}

		// ---- strings: remembered for the host ----
		public void DrawString(string text, float x, float y)
		{
			DrawString(text, x, y, 0);
		}

		public void DrawString(string text, float x, float y, int anchor)
		{
			Record(text, x, y, anchor);
		}

		public void DrawString(Font font, string text, float x, float y)
		{
			DrawString(font, text, x, y, 0);
		}

		public void DrawString(Font font, string text, float x, float y, int anchor)
		{
			Record(text, x + font.OffsetX, y + font.OffsetY, anchor);
		}

		// a number drawn with digit images: no pixels; its digits are kept like a drawn string
		public void DrawImageText(string text, float x, float y)
		{
			Record(text, x, y, 0);
		}

		// outlined string with colour tags (<co=RRGGBB>...</co>): the tags are not drawn
		public void DrawString2(string text, float x, float y)
		{
			DrawString2(text, x, y, 0);
		}

		public void DrawString2(string text, float x, float y, int anchor)
		{
			DrawString(EraseTags(text), x, y, anchor);
		}

		public void DrawString2(Font font, string text, float x, float y, int anchor)
		{
			DrawString(font, EraseTags(text), x, y, anchor);
		}

		// the text without its colour tags
		internal static string EraseTags(string text)
		{
			return text == null ? null : Regex.Replace(text, "<co=[0-9A-Fa-f]*>|</co>", string.Empty);
		}

		public void DrawStringBold(string text, float x, float y, int color)
		{
			DrawStringBold(text, x, y, color, 0);
		}

		public void DrawStringBold(string text, float x, float y, int color, int anchor)
		{
			int c = color_;
			color_ = color;
			Record(text, x, y, anchor);
			color_ = c;
		}

		internal void Record(string text, float x, float y, int anchor)
		{
			if (text == null)
			{
				return;
			}
			DrawnString s = new DrawnString();
			s.Text = text;
			s.X = (int)x + originX_;
			s.Y = (int)y + originY_;
			s.Anchor = anchor;
			s.Color = color_;
			Strings.Add(s);
		}
	}
}
