using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using form;
using kairo.unity.ui;
using main;
using Xunit;

// The game run inside the test process, started as Program.Main starts it, for forms no device command reaches.
// One game a process: the test classes that use it are in the collection "InProcess" (they share its save folder too).
static class InProcessGame {
	internal const string Title = "wait 400";	// boot is over and the title menu is up
	static readonly object gate_ = new object();
	static bool started_;

	// steps: device commands, or actions run between frames; the first call starts the game
	internal static string Run(params object[] steps) {
		lock (gate_) {
			StringWriter w = new StringWriter();
			if (!started_) {
				started_ = true;
				Environment.SetEnvironmentVariable("GAME_SAVE_DIR", GameRun.NewSaveDir());
				Environment.SetEnvironmentVariable("GAME_FRAME_MS", "5");
				TextReader i = Console.In;
				TextWriter o = Console.Out;
				Console.SetIn(new Steps(Title));
				Console.SetOut(w);
				try { Program.Main(null); } finally { Console.SetIn(i); Console.SetOut(o); }
			}
			IApplication.GetCurrentApp().Run(new Steps(steps), w);
			return w.ToString();
		}
	}

	class Steps : TextReader {
		readonly Queue<object> q_;
		public Steps(params object[] steps) { q_ = new Queue<object>(steps); }
		public override string ReadLine() {
			while (q_.Count > 0) {
				object s = q_.Dequeue();
				if (s is string line) return line;
				((Action)s)();
			}
			return null;
		}
	}

	internal static string Play(params object[] steps) { return Play(null, steps); }

	// a new kingdom as ゲームスタート makes it (then setup, if any), its opening talk read through, the steps, then back to
	// the title with no game left to save; what they printed, which holds no error
	internal static string Play(Action setup, object[] steps) {
		AppData apdat = AppData.GetInstance();
		object[] start = { (Action)(() => {
			apdat.NewGame(0, "テスト王国");
			FormManager.GetInstance().ChangeCurrentForm(apdat.frmGame_, false);
			setup?.Invoke();
		}), "wait 60", "key fire", "wait 60", "key fire", "wait 2" };
		Action end = () => {
			FormManager.GetInstance().ChangeCurrentForm(apdat.frmTitle_, false);
			apdat.save_ = null;
		};
		string o = Run(start.Concat(steps).Append(end).ToArray());
		Assert.DoesNotContain("error", o);
		return o;
	}
}
