namespace system.form {
	using System.Threading;
	using kairo.unity.surface;
	using kairo.unity.ui;

	// the language button of the title screen
	public class LanguageForm {

		// touch-area id of the button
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

		// false when the touch was the button's (its action has run)
		public static bool OnTouchEvent(TouchEvent e) {
			if(e.component.id != TOUCH_ID || onTouch_ == null || e.type != 5) return true;
			onTouch_();
			return false;
		}
	}
}
