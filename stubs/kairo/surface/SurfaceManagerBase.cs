// Stands in for the framework's surface manager (kairo.unity.surface.SurfaceManagerBase): draws the forms and surfaces, routes touches.
using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.ui;

namespace kairo.unity.surface {
	public class SurfaceManagerBase {
		public static SurfaceManagerBase instance_;
		public List<SurfaceBase> surfaceList_ = new List<SurfaceBase>();
		// the host lays the surfaces out when this is set and there are forms
		internal bool layout_ = true;

		public SurfaceManagerBase() { instance_ = this; }

		public virtual void AdjustSurfaceLayout() {}

		public virtual void Draw(Graphics g) {
			FormManagerBase.instance_.DrawFrame(g);
			foreach(SurfaceBase s in surfaceList_.ToArray()) s.Draw(g);
			DrawComponents(g);
		}

		// shows the touch areas; nothing is drawn here
		public virtual void DrawComponents(Graphics g) {}

		// device coordinates; the last surface with an area at the point gets the touch as a real tap gives it: a press (event
		// type 1), then the click of its release on the same area (type 5)
		public void Touch(int x, int y) {
			for(int i = surfaceList_.Count - 1; i >= 0; i--) {
				SurfaceBase s = surfaceList_[i];
				float r = s.GetScaleRatio() > 0 ? s.GetScaleRatio() / 100 : 1;
				int sx = (int)((x - s.GetX()) / r), sy = (int)((y - s.GetY()) / r);
				TouchComponent c = s.GetComponent(sx, sy);
				if(c != null) {
					s.OnTouch(new TouchEvent { component = c, type = 1, x = sx, y = sy });
					s.OnTouch(new TouchEvent { component = c, type = 5, x = sx, y = sy });
					return;
				}
			}
		}

		public void CheckScreenRotation(bool b) { layout_ = true; }
	}
}
