// Stands in for the framework's graphics (kairo.unity.ui.Graphics, RenderMode): draws nothing, but keeps every string drawn (with its position) for the host's `screen`.
using System.Collections.Generic;

namespace kairo.unity.ui {
	public static class RenderMode {
		public const int OP_NORMAL = 0;
	}

	public class Graphics {
		public const int RENDER_NORMAL = 0;
		public const int RENDER_VAGUE = 1;

		private static readonly Font font_ = new Font(Font.SIZE);
		// "X Y text" of each string drawn, in screen coordinates
		internal readonly List<string> strings_ = new List<string>();
		private int ox_, oy_;
		private int op_ = RenderMode.OP_NORMAL, src_ = 255, dst_;
		private bool linear_;
		private Matrix matrix_ = new Matrix();

		public static void SetAutoTextLayout(bool b) {}
		public static int GetColorOfRGB(int r, int g, int b) { return (r << 16) | (g << 8) | b; }

		private void Text(string s, float x, float y) { strings_.Add((int)(ox_ + x) + " " + (int)(oy_ + y) + " " + s); }
		private void Text(TextFormat f, string s, float x, float y) { if (f == null) Text(s, x, y); else Text(s, f.X(x), f.Y(y)); }	// no format: as it is

		public void DrawString(string s, float x, float y) { Text(s, x, y); }
		public void DrawString(string s, float x, float y, int anchor) { Text(s, x, y); }
		public void DrawString(TextFormat f, string s, float x, float y) { Text(f, s, x, y); }
		public void DrawString(TextFormat f, string s, float x, float y, int anchor) { Text(f, s, x, y); }
		public void DrawString2(string s, float x, float y) { Text(s, x, y); }
		public void DrawString2(string s, float x, float y, int anchor) { Text(s, x, y); }
		public void DrawString2(TextFormat f, string s, float x, float y) { Text(f, s, x, y); }
		public void DrawString2(TextFormat f, string s, float x, float y, int anchor) { Text(f, s, x, y); }
		public void DrawStringBold(string s, int x, int y, int anchor, int color) { Text(s, x, y); }

		public Font GetFont() { return font_; }
		public Font GetFont(Font f) { return f ?? font_; }

		public void SetOrigin(int x, int y) { ox_ = x; oy_ = y; }
		public int GetOriginX() { return ox_; }
		public int GetOriginY() { return oy_; }

		public void SetRenderMode() { SetRenderMode(RenderMode.OP_NORMAL, 255, 0); }
		public void SetRenderMode(int op, int src) { SetRenderMode(op, src, 255 - src); }
		public void SetRenderMode(int op, int src, int dst) { op_ = op; src_ = src; dst_ = dst; }
		public int GetRenderModeOperator() { return op_; }
		public int GetRenderModeSrcRatio() { return src_; }
		public int GetRenderModeDstRatio() { return dst_; }

		public void LinearFilter(bool b) { linear_ = b; }
		public bool IsLinearFilter() { return linear_; }
		public Matrix GetMatrix() { return matrix_; }
		public void SetMatrix(Matrix m) { matrix_ = m; }

		// nothing is drawn, so colour and clipping change nothing
		public void SetColor(int c) {}
		public void SetColor(int r, int g, int b) {}
		public void SetClip(int x, int y, int w, int h) {}
		public void ClipRect(float x, float y, float w, float h) {}
		public void ClipRect(float x, float y, float w, float h, bool b) {}
		public void PopClip() {}
		public void DrawImage(Image img, float x, float y) {}
		public void DrawImage(Image img, float x, float y, int sx, int sy, int w, int h) {}
		public void DrawScaledImage(Image img, float x, float y, float w, float h, int sx, int sy, int sw, int sh) {}
		public void DrawLine(float x1, float y1, float x2, float y2, float width) {}
		public void DrawRect(float x, float y, float w, float h) {}
		public void FillRect(float x, float y, float w, float h) {}
		public void DrawArc(int x, int y, int w, int h, int start, int angle, int width) {}
		public void FillArc(int x, int y, int w, int h, int start, int angle) {}
	}
}
