using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Starts the program as a user does (its own Main), feeds it device commands and keeps what it printed.
public class GameRun {
	public string Output;
	public int ExitCode;

	// what each `screen` printed (the game screen draws the date in every frame)
	public static string[] Screens(string o) {
		return Regex.Split("\n" + o, @"(?=\n\d+ \d+ ﾒﾆｭｰ)").Skip(1).ToArray();
	}

	// title -> スタート -> the empty slot -> ゲームスタート -> the opening talk (two pages) read through
	public static readonly string[] NewGame = { "wait 400", "key fire", "wait 2", "key fire", "key down", "key down", "key fire",
		"wait 60", "key fire", "wait 60", "key fire", "wait 2" };

	// the commands from a new save folder: what the program printed, which holds no error, and it ended well
	public static string Run(params string[] cmds) {
		GameRun run = Start(NewSaveDir(), cmds);
		Assert.Equal(0, run.ExitCode);
		Assert.DoesNotContain("error", run.Output);
		return run.Output;
	}

	// a new game, then the commands
	public static string Play(params string[] cmds) { return Run(NewGame.Concat(cmds).Append("quit").ToArray()); }

	public static string NewSaveDir() {
		string dir = Path.Combine(Path.GetTempPath(), "pyramid-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	public static GameRun Start(string saveDir, params string[] commands) { return Start(new string[0], saveDir, commands); }

	// env: settings "NAME=value"
	public static GameRun Start(string[] env, string saveDir, params string[] commands) {
		var psi = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll")) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true,
			UseShellExecute = false, WorkingDirectory = saveDir,
		};
		psi.Environment["GAME_SAVE_DIR"] = saveDir;
		psi.Environment["GAME_FRAME_MS"] = "5";
		foreach (string e in env) psi.Environment[e.Split('=', 2)[0]] = e.Split('=', 2)[1];
		using var p = Process.Start(psi);
		var err = p.StandardError.ReadToEndAsync();
		var outp = p.StandardOutput.ReadToEndAsync();
		foreach (string c in commands) p.StandardInput.WriteLine(c);
		p.StandardInput.Close();
		if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("the game did not end"); }
		return new GameRun { Output = outp.Result + err.Result, ExitCode = p.ExitCode };
	}
}
