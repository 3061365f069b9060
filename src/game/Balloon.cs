using kairo.unity.ui;

namespace game
{
	// 吹き出し(文字列＋アイコンを枠で囲み、下辺中央を(x,y)に合わせて描く)
	public class Balloon
	{
		public int TextColor;
		public Seb Seb;

		private string text_;
		private int color_;
		private Seb spaceL_;
		private int frameL_;
		private Seb spaceR_;
		private int frameR_;

		public Balloon(string text, int color) {
			text_ = text;
			color_ = color;
			TextColor = color;
		}

		//左右に置くseb
		public void SetSpace(Seb left, int leftFrame, Seb right, int rightFrame, int p4, int p5, object p6) {
			spaceL_ = left;
			frameL_ = leftFrame;
			spaceR_ = right;
			frameR_ = rightFrame;
		}

		public void Draw(Graphics g, int x, int y) {
			Font font = g.GetFont();
			int lw = SebWidth(spaceL_);
			int iw = SebWidth(Seb);
			int tw = font.StringWidth(text_);
			int w = lw + iw + tw + SebWidth(spaceR_) + 8;
			int h = 18;
			int bx = x - w / 2;
			int by = y - h - 4;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(bx, by, w, h);
			g.SetColor(color_);
			g.DrawRect(bx, by, w, h);
			g.DrawLine(x - 3, by + h, x, y, 1);
			g.DrawLine(x + 3, by + h, x, y, 1);
			int px = bx + 4;
			DrawSeb(g, spaceL_, frameL_, px, by);
			px += lw;
			DrawSeb(g, Seb, 0, px, by);
			px += iw;
			g.SetColor(TextColor);
			g.DrawString(text_, px, by + 3);
			DrawSeb(g, spaceR_, frameR_, px + tw, by);
		}

		private static int SebWidth(Seb seb) {
			return seb == null ? 0 : seb.GetBoundingRect()[2];
		}

		private static void DrawSeb(Graphics g, Seb seb, int frame, int x, int y) {
			if (seb == null) {
				return;
			}
			int[] r = seb.GetBoundingRect();
			seb.DrawFrame(g, x - r[0], y - r[1], seb.GetManager().img, frame, -1);
		}
	}
}
