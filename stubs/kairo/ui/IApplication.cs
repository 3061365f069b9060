// Stands in for the Unity engine and the device (kairo.unity.ui.IApplication): a console host that runs the frame loop and takes device commands.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using kairo.unity.form;
using kairo.unity.surface;
using kairo.unity.system;

namespace kairo.unity.ui {
	// Device commands, one a line: `key NAME [N]` (fire, up, down, left, right, softN, or the key's bit number: held N frames,
	// one when N is not given, released the next), `touch X Y`, `text STRING` (answers the open text panel; `text` alone cancels it), `wait N`,
	// `screen` (prints `X Y text` for each string of the last frame), `quit`.
	public class IApplication {
		public const int WIDTH = 240, HEIGHT = 320;
		public static TextWriter Out = Console.Out;
		internal static int frameMs_ = 20;
		private static IApplication current_;

		private TextReader in_;
		private bool end_, hadForms_, started_;
		private List<string> screen_ = new List<string>();
		private string error_, lastError_;

		public IApplication() { current_ = this; }

		public static IApplication GetCurrentApp() { return current_ ?? new IApplication(); }

		public bool Focus() { return true; }
		public FormManagerBase GetFormManager() { return FormManagerBase.instance_; }
		public int GetWidth() { return WIDTH; }
		public int GetHeight() { return HEIGHT; }
		public int[] GetViewport() { return new int[] { WIDTH, HEIGHT }; }
		// percent: game coordinates are device coordinates
		public float GetScaleRatio(bool b) { return 100; }
		// a portrait device that does not turn
		public bool IsSide() { return false; }
		public int GetOrientation() { return 0; }
		public void SetOrientation(int o) {}
		public void ResetOrientation() {}
		// this Lite edition's package: the full edition's (jp.kairo.pyramid) with one more letter
		public string GetPackageName() { return "jp.kairo.pyramidl"; }

		// one line of output (a line break in it is written as \n)
		internal static void Print(string s) {
			lock(Out) {
				Out.WriteLine(s.Replace("\n", "\\n"));
				Out.Flush();
			}
		}

		// an error is printed once while it repeats frame after frame
		internal void Error(Exception e) {
			error_ = "error " + e.Message;
			if(error_ != lastError_) Print(error_);
			if(Environment.GetEnvironmentVariable("GAME_TRACE") != null) Console.Error.WriteLine(e);
		}

		private void Try(Action a) {
			try { a(); } catch(Exception e) { Error(e); }
		}

		public void Run(TextReader input, TextWriter output) {
			in_ = input;
			Out = output;
			end_ = started_ = false;
			int ms;
			if(int.TryParse(Environment.GetEnvironmentVariable("GAME_FRAME_MS"), out ms) && ms > 0) frameMs_ = ms;
			BririlinBase service = BririlinBase.instance_;
			if(service != null && !service.IsInit()) Try(service.Init);
			hadForms_ = FormManagerBase.instance_ != null && FormManagerBase.instance_.GetFormsNum() > 0;
			string line;
			while(!end_ && (line = input.ReadLine()) != null) {
				string[] p = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
				if(p.Length == 0) continue;
				string arg = p.Length > 1 ? p[1] : null;
				int n, y;
				switch(p[0]) {
				case "quit": end_ = true; break;
				case "screen": foreach(string s in screen_) Print(s); break;
				case "wait":
					if(!int.TryParse(arg, out n)) goto default;
					for(int i = 0; i < n && !end_; i++) Frame();
					break;
				case "key": Key(arg ?? ""); break;
				case "touch":
					string[] xy = (arg ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
					if(xy.Length != 2 || !int.TryParse(xy[0], out n) || !int.TryParse(xy[1], out y) || SurfaceManagerBase.instance_ == null) goto default;
					lock(FormManagerBase.lock_) Try(() => SurfaceManagerBase.instance_.Touch(n, y));
					Frame();
					Frame();
					break;
				case "text":
					bool open = false;
					lock(FormManagerBase.lock_) Try(() => open = kfw.panel.MainPanel.Answer(arg));
					if(!open) Print("error no text panel is open");
					Frame();
					break;
				default: Print("error unknown command: " + line); break;
				}
			}
			// the app closes: the service saves everything, as the engine has it do when the app pauses or ends
			if(service != null) {
				lock(FormManagerBase.lock_) Try(service.SaveAll);
				Try(service.Finish);
			}
		}

		private void Key(string arg) {
			Canvas c = Canvas.GetInstance();
			string[] a = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			string name = a.Length > 0 ? a[0] : "";
			int n, mask, hold = 1;
			if(a.Length > 1 && (!int.TryParse(a[1], out hold) || hold < 1)) {
				Print("error bad key hold: " + arg);
				return;
			}
			if(name.StartsWith("soft") && int.TryParse(name.Substring(4), out n)) {
				c.PressSoft(n);
				Frame();
				Frame();
				return;
			}
			switch(name) {
			case "fire": mask = Canvas.fire; break;
			case "up": mask = Canvas.up; break;
			case "down": mask = Canvas.down; break;
			case "left": mask = Canvas.left; break;
			case "right": mask = Canvas.right; break;
			default:
				if(!int.TryParse(name, out n) || n < 0 || n > 31) {
					Print("error unknown key: " + name);
					return;
				}
				mask = 1 << n;
				break;
			}
			c.Hold(mask);
			for(int i = 0; i < hold; i++) Frame();
			c.Hold(0);
			Frame();
		}

		// one frame: key step, touch areas cleared, the top form's Update, then everything drawn on a recording Graphics
		private void Frame() {
			if(end_) return;
			Stopwatch watch = Stopwatch.StartNew();
			FormManagerBase fm = FormManagerBase.instance_;
			SurfaceManagerBase sm = SurfaceManagerBase.instance_;
			BririlinBase service = BririlinBase.instance_;
			Graphics g = new Graphics();
			error_ = null;
			lock(FormManagerBase.lock_) {
				Canvas.GetInstance().Step();
				if(sm != null) {
					foreach(SurfaceBase s in sm.surfaceList_) s.ClearComponents();
					if(sm.layout_ && fm != null && fm.GetFormsNum() > 0) {
						sm.layout_ = false;
						Try(sm.AdjustSurfaceLayout);
					}
				}
				if(fm != null) Try(fm.UpdateFrame);
				// the service starts once the first form has given way to another (the boot is over)
				if(service != null && !started_ && fm != null && fm.changes_ > 0) {
					started_ = true;
					service.Start();
				}
				// the game has quit once its forms are all removed: the service is not driven any more
				if(service != null && (fm == null || fm.GetFormsNum() > 0)) Try(service.Update);
				if(sm != null) Try(() => sm.Draw(g));
				else if(fm != null) Try(() => fm.DrawFrame(g));
			}
			screen_ = g.strings_;
			lastError_ = error_;
			int forms = fm != null ? fm.GetFormsNum() : 0;
			if(forms > 0) hadForms_ = true;
			else if(hadForms_) end_ = true;
			int rest = frameMs_ - (int)watch.ElapsedMilliseconds;
			if(rest > 0) Thread.Sleep(rest);
		}

		// Dialog.Show: reads the device until `key fire` dismisses the dialog (`screen` still prints, `quit` or the end of input ends)
		internal void WaitDismiss() {
			string line;
			while(in_ != null && (line = in_.ReadLine()) != null) {
				line = line.Trim();
				if(line == "key fire") return;
				if(line == "quit") break;
				if(line == "screen") foreach(string s in screen_) Print(s);
				else if(line.Length > 0) Print("error a dialog is open: " + line);
			}
			end_ = true;
		}
	}
}
