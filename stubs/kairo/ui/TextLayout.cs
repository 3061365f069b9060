// Stands in for the framework's text layout (kairo.unity.ui.TextLayout): wraps text to its width and reveals it at its speed.
using System.Collections.Generic;

namespace kairo.unity.ui {
	public class TextLayout {
		// break anywhere (Japanese) or at spaces
		private readonly bool charWrap_ = true;
		private int w_ = IApplication.WIDTH, size_ = Font.SIZE, lineSpace_;
		// hundredths of a char revealed a frame, and revealed so far
		private int speed_ = 100, shown_;
		private string text_ = "";

		public TextLayout() {}
		public TextLayout(bool charWrap, bool p1) { charWrap_ = charWrap; }

		public void SetSize(int w, int h) { w_ = w; }
		public void SetFontSize(int size) { size_ = size; }
		public void SetLineSpace(int space) { lineSpace_ = space; }
		public void SetColor(int c) {}
		public void SetSpeed(int speed) { speed_ = speed; }
		public void SetText(string text) { text_ = text; shown_ = 0; }
		public string GetText() { return text_; }
		public void Frame() { if(!IsEnd()) shown_ += speed_; }
		public void Flush() { shown_ = text_.Length * 100; }
		public bool IsEnd() { return shown_ >= text_.Length * 100; }

		// the lines revealed so far, one under the other from x,y
		public void Draw(Graphics g, int x, int y) {
			string s = text_.Substring(0, System.Math.Min(text_.Length, shown_ / 100));
			foreach(string line in Wrap(s)) {
				g.DrawString(line, x, y);
				y += size_ + lineSpace_;
			}
		}

		private List<string> Wrap(string s) {
			List<string> lines = new List<string>();
			foreach(string para in s.Split('\n')) {
				int start = 0, w = 0, space = -1;
				for(int i = 0; i < para.Length; i++) {
					int cw = Font.Width(para[i], size_);
					if(w + cw > w_ && i > start) {
						int end = !charWrap_ && space > start ? space : i;
						lines.Add(para.Substring(start, end - start));
						start = end == space ? end + 1 : end;
						w = Font.Width(para.Substring(start, i - start), size_);
						space = -1;
					}
					if(para[i] == ' ') space = i;
					w += cw;
				}
				lines.Add(para.Substring(start));
			}
			return lines;
		}
	}
}
