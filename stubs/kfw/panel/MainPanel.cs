// Stands in for the text-entry panel (kfw.panel.MainPanel): printed as `panel CAPTION: TEXT`, answered by the device command `text`.
using kairo.unity.ui;

namespace kfw.panel {
	public class MainPanel {
		public delegate void OnFinishMethod(string name);

		private static MainPanel open_;
		private readonly string caption_, text_;
		private readonly int max_;
		private OnFinishMethod done_;

		// maxLength counts half-width chars (a full-width char counts 2)
		public MainPanel(string caption, string text, int maxLength) {
			caption_ = caption;
			text_ = text;
			max_ = maxLength;
		}

		public void Show(Canvas canvas, OnFinishMethod done) {
			done_ = done;
			open_ = this;
			IApplication.Print("panel " + caption_ + ": " + text_);
		}

		// host: the answer (null cancels), cut to the panel's length; false when no panel is open
		internal static bool Answer(string s) {
			MainPanel p = open_;
			if(p == null) return false;
			open_ = null;
			if(s != null && p.max_ > 0) {
				int i = 0;
				for(int n = 0; i < s.Length; i++) {
					n += Font.Half(s[i]) ? 1 : 2;
					if(n > p.max_) break;
				}
				s = s.Substring(0, i);
			}
			p.done_(s);
			return true;
		}
	}
}
