namespace system.form {
	using System.Threading;
	using kairo.unity.surface;
	using kairo.unity.ui;

	// タイトル画面の言語ボタン
	public class LanguageForm {

		// ボタンのタッチID
		const int TOUCH_ID = 100;

		static ThreadStart onTouch_;

		public static void DrawButton(Graphics g, ThreadStart onTouch, int y) {
			onTouch_ = onTouch;
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.FillRect(4, y, 64, 16);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString("Language", 36, y + 2, 2);
			global::surface.GameView.AddTouch(g, TOUCH_ID, 4, y, 64, 16, 0);
		}

		// ボタンのタッチなら処理して false
		public static bool OnTouchEvent(TouchEvent e) {
			if(e.component.id != TOUCH_ID || onTouch_ == null || e.type != 5) return true;
			onTouch_();
			return false;
		}
	}
}
