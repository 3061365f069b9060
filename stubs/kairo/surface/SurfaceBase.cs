// Stands in for the framework's surfaces and touch areas (kairo.unity.surface: SurfaceBase, TouchComponent, TouchEvent, TouchOption).
using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.ui;

namespace kairo.unity.surface {
	// a region of the screen; the touch areas registered while it is drawn turn touches into OnTouch calls
	public class SurfaceBase {
		private int x_, y_, w_, h_;
		private float scale_ = 100;
		protected readonly List<TouchComponent> components_ = new List<TouchComponent>();

		public int GetX() { return x_; }
		public int GetY() { return y_; }
		public int GetWidth() { return w_; }
		public int GetHeight() { return h_; }
		public void SetLocation(int x, int y) { x_ = x; y_ = y; }
		public void SetSize(int w, int h) { w_ = w; h_ = h; }
		public void SetHeight(int h) { h_ = h; }
		// percent
		public float GetScaleRatio() { return scale_; }
		public void SetScaleRatio(float r) { scale_ = r; }

		public virtual void Draw(Graphics g) {}
		public virtual void OnTouch(TouchEvent e) {}

		// an area belongs to the form that is drawn while it is added
		public void AddComponent(TouchComponent c) {
			c.form = FormManagerBase.instance_ != null ? FormManagerBase.instance_.drawing_ : null;
			lock(components_) components_.Add(c);
		}
		public void ClearComponents() { lock(components_) components_.Clear(); }

		// the top-most area of the top form (or of no form) containing the point (surface coordinates): first by the area
		// itself, then widened by its option's margins
		public TouchComponent GetComponent(int x, int y) {
			FormBase top = FormManagerBase.instance_ != null ? FormManagerBase.instance_.GetTopForm() : null;
			lock(components_) {
				for(int pass = 0; pass < 2; pass++) {
					for(int i = components_.Count - 1; i >= 0; i--) {
						TouchComponent c = components_[i];
						if(c.form != null && c.form != top) continue;
						int[] m = pass > 0 && c.option != null && c.option.margin != null ? c.option.margin : new int[4];
						if(x >= c.x - m[0] && y >= c.y - m[1] && x < c.x + c.w + m[2] && y < c.y + c.h + m[3]) return c;
					}
				}
			}
			return null;
		}
	}

	public class TouchComponent {
		public int id, x, y, w, h, paintX, paintY;
		public long value;
		public TouchOption option;
		// the sprite sheet the area shows, if any (a touch effect over it shows its frame)
		public Seb seb;
		// the form that added it
		internal FormBase form;

		public long GetKey() { return ((long)id << 32) | (uint)value; }
		public static int GetId(long key) { return (int)(key >> 32); }
	}

	public class TouchEvent {
		public TouchComponent component;
		public int type;
		// the point touched (surface coordinates)
		public int x, y;
	}

	// how a touch area behaves: its values (Create), flags, margins (left, top, right, bottom) and extra arguments
	public class TouchOption {
		public int[] values, margin, arg;
		public int flag;

		public static TouchOption Create(params int[] values) { return new TouchOption { values = values }; }
		public TouchOption Flag(int f) { flag = f; return this; }
		public TouchOption Margin(int left, int top, int right, int bottom) { margin = new int[] { left, top, right, bottom }; return this; }
		public TouchOption Arg(int[] a) { arg = a; return this; }
	}
}
