// Stands in for the framework's resource pack loader (kairo.unity.io.ResourceManager): the art is blank, the sounds silent.
//
// A resource pack is a small UTF-8 text file, one entry a line; blank lines and lines starting with # are skipped:
//   img W H [COUNT]                   COUNT blank images of W x H pixels (default 1)
//   seb W H [FRAMES [COUNT [IMG]]]    COUNT sprite sheets (default 1) of FRAMES frames (default 1); each frame is
//                                     one W x H sprite cut from image IMG (default 0) at 0,0
//   snd [COUNT]                       COUNT silent sounds (default 1)
// Entries fill img[], seb[] and sound[] in the order they are listed, so index N is the N-th image (sheet, sound).
// Example:  img 240 240 4  /  seb 32 32 5  /  snd 20
using System;
using System.Collections.Generic;
using System.Text;
using kairo.unity.ui;

namespace kairo.unity.io {
	public class ResourceManager {
		public Image[] img = new Image[0];
		public Seb[] seb = new Seb[0];
		public Sound[] sound = new Sound[0];

		// the names of the pack's image and sprite tables are not needed by blank packs
		public ResourceManager(string imgInfo, string sebInfo, object p2, object p3, object p4, object p5, object p6) {}

		// a pack from res/<name> beside the program
		public void Load(string name, int mode) { Load(Storage.Read(3, false, name), mode); }

		public void Load(byte[] data, int mode) {
			List<Image> imgs = new List<Image>();
			List<Seb> sebs = new List<Seb>();
			List<Sound> sounds = new List<Sound>();
			foreach(string raw in Encoding.UTF8.GetString(data).Split('\n')) {
				string line = raw.Trim();
				if(line.Length == 0 || line[0] == '#') continue;
				string[] p = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				int[] v = new int[p.Length - 1];
				for(int i = 0; i < v.Length; i++) v[i] = int.Parse(p[i + 1]);
				int Arg(int i, int def) { return i < v.Length ? v[i] : def; }
				if(p[0] == "img" && v.Length >= 2) {
					for(int i = Arg(2, 1); i > 0; i--) imgs.Add(new Image(v[0], v[1]));
				} else if(p[0] == "seb" && v.Length >= 2) {
					for(int i = Arg(3, 1); i > 0; i--) sebs.Add(new Seb(this, v[0], v[1], Arg(2, 1), Arg(4, 0)));
				} else if(p[0] == "snd") {
					for(int i = Arg(0, 1); i > 0; i--) sounds.Add(new Sound());
				} else {
					throw new FormatException("resource pack line: " + line);
				}
			}
			img = imgs.ToArray();
			seb = sebs.ToArray();
			sound = sounds.ToArray();
		}

		// draws nothing
		public void DrawSeb(Graphics g, float x, float y, int index) {}
		public void DrawSeb(Graphics g, int x, int y, int index, int frame) {}

		// blank art holds nothing to release
		public void Dispose() {}
	}
}
