// Stands in for the framework's images, sprite sheets and matrices (kairo.unity.ui.Image, Seb, Matrix): blank placeholders of known sizes.
using kairo.unity.io;

namespace kairo.unity.ui {
	public class Image {
		public enum Format { RGB_OPAQUE }
		public enum Filter { NEAREST }

		private readonly int w_, h_;

		internal Image(int w, int h) { w_ = w; h_ = h; }

		public int GetWidth() { return w_; }
		public int GetHeight() { return h_; }
	}

	// frames of sprites; a sprite is {0, image index, src x, src y, width, height, offset x, offset y}
	public class Seb {
		private readonly ResourceManager res_;
		private readonly int[][][] frames_;

		// each of the frames is one w x h piece of image img at 0,0
		internal Seb(ResourceManager res, int w, int h, int frames, int img) {
			res_ = res;
			frames_ = new int[frames][][];
			for(int i = 0; i < frames; i++) frames_[i] = new int[][] { new int[] { 0, img, 0, 0, w, h, 0, 0 } };
		}

		public ResourceManager GetManager() { return res_; }
		// placeholder art has fewer frames than the game may ask for: frame numbers wrap
		public int[][] GetSprites(int frame) { return frames_[(frame % frames_.Length + frames_.Length) % frames_.Length]; }
		public int[] GetSprite(int frame, int index) { return GetSprites(frame)[index]; }
		public int[] GetBoundingRect() {
			int[] s = frames_[0][0];
			return new int[] { s[6], s[7], s[4], s[5] };
		}

		// animation and drawing show nothing
		public void Frame() {}
		public void Draw(Graphics g, int x, int y, Image[] imgs, int anime) {}
		public void DrawFrame(Graphics g, int x, int y, Image[] imgs, int frame, int p5) {}
	}

	public class Matrix {
		public void PostScale(float sx, float sy, float px, float py) {}
		public void PostTranslate(float x, float y) {}
	}
}
