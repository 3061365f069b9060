// Stands in for the framework's canvas (kairo.unity.ui.Canvas): the device's keys, soft keys, screen size, status bar and browser.
using kairo.unity.surface;

namespace kairo.unity.ui {
	public class Canvas {
		// key bits (the bit number is the key's number for the device command `key N`)
		public const int pound = 1 << 11;
		public const int left  = 1 << 16;
		public const int up    = 1 << 17;
		public const int right = 1 << 18;
		public const int down  = 1 << 19;
		public const int fire  = 1 << 20;

		private static Canvas instance_;
		private int held_, click_, ignore_, state_, pulse_, repeat_;
		private int soft_ = -1, softNext_ = -1;
		private int repeatInterval_ = 10;
		private readonly int[] count_ = new int[32];
		private SurfaceManagerBase surfaceManager_;
		private bool fullscreen_;

		public static Canvas GetInstance() {
			if(instance_ == null) instance_ = new Canvas();
			return instance_;
		}

		// host: what the device holds now, and a soft key pressed for the next frame
		internal void Hold(int mask) { held_ = mask; }
		internal void PressSoft(int n) { softNext_ = n; }

		// host, at the start of each frame: held keys (and clicks) become state, pulse and repeat
		internal void Step() {
			int now = held_ | click_;
			click_ = 0;
			ignore_ &= now;
			now &= ~ignore_;
			pulse_ = now & ~state_;
			state_ = now;
			repeat_ = 0;
			for(int i = 0; i < 32; i++) {
				count_[i] = (now & (1 << i)) != 0 ? count_[i] + 1 : 0;
				if(count_[i] == 1 || count_[i] > repeatInterval_) repeat_ |= 1 << i;
			}
			soft_ = softNext_;
			softNext_ = -1;
		}

		public bool CheckKeyState(int mask) { return (state_ & mask) != 0; }
		public bool CheckKeyPulse(int mask) { return (pulse_ & mask) != 0; }
		public bool CheckKeyRepeat(int mask) { return (repeat_ & mask) != 0; }
		public int GetKeypadState() { return state_; }
		public bool CheckSoftLabel(int n) { return soft_ == n; }

		// a press for the next frame
		public void KeyClick(int mask) { click_ |= mask; }

		// the keys held now count no more until they are released
		public void DecideKeyState() {
			ignore_ |= state_;
			state_ = pulse_ = repeat_ = 0;
			soft_ = -1;
		}

		public void ClearKeyBuffer() {
			click_ = pulse_ = repeat_ = 0;
			soft_ = -1;
		}

		public void SetKeyRepeatInterval(int frames) { repeatInterval_ = frames; }
		// double presses are not told apart
		public void SetKeyDoubleInterval(int frames) {}
		public void SetLinearFilterEnable(bool b) {}
		// soft key captions are the forms' own (FormBase.SetSoftLabel)
		public void SetSoftLabel(string left, string right, object a, object b) {}
		public void UpdateSoftLabel() {}
		public void UpdateAdMobView() {}

		public SurfaceManagerBase GetSurfaceManager() { return surfaceManager_; }
		public void SetSurfaceManager(SurfaceManagerBase m) { surfaceManager_ = m; }

		public int GetWidth2() { return IApplication.WIDTH; }
		public int GetHeight2() { return IApplication.HEIGHT; }
		public void Fullscreen(bool b) { fullscreen_ = b; }
		public bool IsFullscreen() { return fullscreen_; }
		// the console has no status bar
		public int GetStatusBarHeight() { return 0; }
		public void GetStatusBarPosition() {}
		public bool IsGetStatusBarHeight() { return true; }
		public bool IsGetStatusBarPosition() { return true; }

		public static void OpenBrowser(string url) { IApplication.Print("browser " + url); }
	}
}
