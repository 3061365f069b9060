// Stands in for the framework's offscreen image (kairo.unity.graphics.Offscreen): rendered once, on a Graphics of its own.
using kairo.unity.ui;

namespace kairo.unity.graphics {
	public class Offscreen {
		public delegate bool RenderMethod(Graphics g, Offscreen offscreen);
		public delegate void GetLayoutMethod(out int width, out int height, out kairo.unity.ui.Image.Format format, out kairo.unity.ui.Image.Filter filterMode);

		public kairo.unity.ui.Image Image;

		public static Offscreen CreateOffscreen(object p0, RenderMethod render, GetLayoutMethod layout, int p3) {
			int w, h;
			kairo.unity.ui.Image.Format format;
			kairo.unity.ui.Image.Filter filter;
			layout(out w, out h, out format, out filter);
			Offscreen o = new Offscreen { Image = new kairo.unity.ui.Image(w, h) };
			render(new Graphics(), o);
			return o;
		}

		public void Dispose() {}
	}
}
