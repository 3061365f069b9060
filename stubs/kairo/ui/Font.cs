// Stands in for the framework's font and text format (kairo.unity.ui.Font, TextFormat) with fixed metrics: a half-width char is half the size wide, any other the full size.
namespace kairo.unity.ui {
	public class Font {
		internal const int SIZE = 12;
		private readonly int size_;

		internal Font(int size) { size_ = size; }

		public int GetHeight() { return size_; }
		public int StringWidth(string s) { return Width(s, size_); }
		public int StringWidth(TextFormat f, string s) { return Width(s, f.Size(size_)); }
		public int StringWidthF(string s) { return Width(s, size_); }
		public int StringWidthF(TextFormat f, string s) { return Width(s, f.Size(size_)); }

		// ASCII and half-width katakana are half-width
		internal static bool Half(char c) { return c < 0x80 || (c >= 0xFF61 && c <= 0xFF9F); }
		internal static int Width(char c, int size) { return Half(c) ? size / 2 : size; }
		internal static int Width(string s, int size) {
			int w = 0;
			foreach(char c in s) w += Width(c, size);
			return w;
		}
	}

	// "SIZE, X, Y": font size, then x and y; a signed value moves the coordinate, an unsigned one replaces it, an empty one keeps it
	public class TextFormat {
		private int size_;
		private string x_, y_;

		public static TextFormat Create(string format) {
			string[] p = format.Split(',');
			TextFormat f = new TextFormat();
			int.TryParse(p[0].Trim(), out f.size_);
			f.x_ = p.Length > 1 ? p[1].Trim() : "";
			f.y_ = p.Length > 2 ? p[2].Trim() : "";
			return f;
		}

		internal int Size(int size) { return size_ > 0 ? size_ : size; }
		internal float X(float x) { return Pos(x_, x); }
		internal float Y(float y) { return Pos(y_, y); }

		private static float Pos(string s, float v) {
			int n;
			if(!int.TryParse(s, out n)) return v;
			return s[0] == '+' || s[0] == '-' ? v + n : n;
		}
	}
}
