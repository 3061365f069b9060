namespace surface {
	using kairo.unity.io;
	using kairo.unity.surface;

	// ゲーム画面の下のパッド(タッチ範囲なし)
	public class GamePad : SurfaceBase {

		public const int MODE_VIRTUAL = 0;
		public const int MODE_PLAIN = 1;
		public const int MODE_FULL = 2;

		// 幅320ドットでのパッドの高さ
		public const float SIZE_FULL = 120;
		public static int SIZE_PLAIN = 65;
		public const float SIZE_PLAIN_MIN = 40;

		public static bool versionVisible_;
		public bool hide_;
		public bool visibleTouchRange_;
		public bool cursorKeyIsTouch_;

		int mode_;

		static GamePad instance_;

		public static GamePad GetInstance() {
			if(instance_ == null) instance_ = new GamePad();
			return instance_;
		}

		// system.dat の gamepad.txt: 1行目がパッドの高さ
		public static void Load(JarInflater inflater) {
			SIZE_PLAIN = java.lang.JInteger.ParseInt(kairo.unity.util.StringUtil.LoadStringArray(inflater, "gamepad.txt")[0].Trim());
		}

		public int GetMode() {
			return mode_;
		}

		public void SetMode(int mode) {
			mode_ = mode;
		}

		public bool IsTouch() {
			return false;
		}
	}
}
