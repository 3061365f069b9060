using System;
using System.Collections.Generic;
using System.IO;
using form;
using kairo.unity.ui;
using main;
using Xunit;

// Issue 3: boot (J1-J4) and title (J6), the high-score screen (J27), the generic dialogs (§2a).
// the games run inside the test process share its save folder: one at a time
[Collection("InProcess")]
public class BootTitleTest {
	const string Title = InProcessGame.Title;	// boot is over and the title menu is up

	static string Save(params string[] cmds) { return GameRun.Run(cmds); }

	[Fact]
	public void BootShowsTheLoadingBoxThenTheTitleMenu() {
		string o = Save("wait 2", "screen", Title, "screen", "quit");
		int box = o.IndexOf("ｱﾌﾟﾘ起動中"), menu = o.IndexOf("スタート");
		Assert.True(box >= 0 && box < menu);
		Assert.Contains("正式版へ", o);
		Assert.Contains("Lite版", o);
	}

	[Fact]
	public void TheTrialItemOpensTheStoreAndSoft13TheSite() {
		string o = Save(Title, "key down", "key fire", "key soft13", "quit");
		Assert.Contains("browser market://details?id=jp.kairo.pyramid\n", o.Replace("\r", ""));
		Assert.Contains("browser https://example.invalid/pyramid", o);
	}

	[Fact]
	public void TheQuitDialogReturnsOnNoAndEndsTheProgramOnYes() {
		string o = Save(Title, "key soft2", "screen", "key right", "key fire", "wait 2", "screen",
			"key soft2", "key fire", "key soft13", "quit");
		Assert.Contains("ゲームを終了します", o);
		Assert.Contains("いいえ", o);
		string after = o.Substring(o.IndexOf("いいえ"));
		Assert.Contains("スタート", after);
		Assert.DoesNotContain("ゲームを終了します", after);	// いいえ closed it
		Assert.DoesNotContain("browser", o);		// はい ended it before soft 13
	}

	[Fact]
	public void StartOnAFreshSaveShowsTwoEmptySlots() {
		string o = Save(Title, "key fire", "wait 2", "screen", "quit");
		Assert.Contains("セーブスロット 1/2", o);
		Assert.Contains("中断データなし", o);
		Assert.Contains("空きスロット", o);
	}

	[Fact]
	public void TheLanguageButtonGoesBackToBoot() {
		string o = Save(Title, "touch 36 28", "wait 1", "screen", Title, "screen", "quit");
		int box = o.IndexOf("ｱﾌﾟﾘ起動中");
		Assert.True(box >= 0 && o.IndexOf("スタート", box) > box);
	}

	// a registration reply whose version is no number: boot goes on to the title
	[Fact]
	public void ARegistrationReplyWithNoVersionNumberGoesOnToTheTitle() {
		GameRun run = GameRun.Start(new[] { "GAME_SERVER=version=abc" }, GameRun.NewSaveDir(), Title, "screen", "quit");
		Assert.DoesNotContain("error", run.Output);
		Assert.Contains("スタート", run.Output);
	}

	// the first start registers (countdown 30); the second reads it and counts on without registering
	[Fact]
	public void ASecondStartReadsTheSystemSaveTheFirstWrote() {
		string dir = GameRun.NewSaveDir();
		Assert.Contains("スタート", GameRun.Start(dir, Title, "screen", "quit").Output);
		Assert.Equal(30, Countdown(dir));
		Assert.Contains("スタート", GameRun.Start(dir, Title, "screen", "quit").Output);
		Assert.Equal(29, Countdown(dir));
	}

	// the countdown as the program's own load reads it from that save folder (then the in-process game's own again)
	static int Countdown(string dir) {
		int n = 0;
		InProcessGame.Run((Action)(() => {
			AppData a = AppData.GetInstance();
			string keep = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", dir);
			Assert.True(a.LoadSystem());
			n = a.sysSave_.ints[5];
			Environment.SetEnvironmentVariable("GAME_SAVE_DIR", keep);
			a.LoadSystem();
		}));
		return n;
	}

	// store 1 in the save folder: the common art (record 1) and a data jar (record 8) that is no jar
	[Fact]
	public void ABrokenDataRecordEndsOnTheErrorScreen() {
		string dir = GameRun.NewSaveDir();
		byte[] art = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "res", "rs1", "1.dat"));
		using (var w = new BinaryWriter(File.Create(Path.Combine(dir, "rs1.dat")))) {
			w.Write(8);
			w.Write(art.Length);
			w.Write(art);
			for (int i = 2; i < 8; i++) w.Write(-1);
			w.Write(3);
			w.Write(new byte[] { 1, 2, 3 });
		}
		GameRun run = GameRun.Start(dir, "wait 100", "screen", "key fire", "gone?", "quit");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("読み込みに失敗しました。", run.Output);
		Assert.DoesNotContain("スタート", run.Output);
		Assert.DoesNotContain("unknown command", run.Output);	// dismissing it ended the program
	}

	//---------------------------------------------------------- in this process: forms no device command reaches
	static Action Open(Func<kairo.unity.form.FormBase> make) { return () => FormManager.GetInstance().Push(make()); }

	[Fact]
	public void TheHighScoreScreenPagesThroughTheSavedScoresAndGoesBack() {
		string p1 = InProcessGame.Run((Action)(() => {
			SaveData s = AppData.GetInstance().sysSave_;
			s.lngs[0] = 12345;
			s.strs[0] = "ナイル王国";
			s.lngs[2] = 67890;
			s.strs[1] = "黄金王国";
		}), Open(() => new RankForm()), "wait 2", "screen");
		string p2 = InProcessGame.Run("key right", "screen");
		string back = InProcessGame.Run("key soft3", "screen");
		Assert.Contains("最高クリアポイント", p1);
		Assert.Contains("ナイル王国", p1);
		Assert.Contains("12,345", p1);
		Assert.Contains("最高売上達成", p2);
		Assert.Contains("黄金王国", p2);
		Assert.Contains("67,890", p2);
		Assert.DoesNotContain("ﾊｲｽｺｱ", back);
		Assert.Contains("スタート", back);
	}

	// §2a: talk (0), event pages (14), news (10), site dialog (18), two-choice picker (22)
	[Fact]
	public void TheGenericDialogsShowTheirTextAndButtons() {
		string o = InProcessGame.Run(
			Open(() => SubForm.MakeTalkForm(-1, "旅人です<br>ようこそ", null)), "wait 2", "screen", "key fire", "key fire",
			Open(() => SubForm.MakeEvent("一頁\t二頁", null)), "key right", "screen", "key fire",
			Open(() => SubForm.MakeNews(0, "砂漠の塔")), "wait 2", "screen", "key fire", "key fire",
			Open(() => { SubForm f = new SubForm(18); f.InitDialog("サイトへ", "はい\tいいえ"); return f; }), "wait 2", "screen", "key fire",
			Open(() => new SubForm(22)), "wait 2", "screen", "key soft3", "wait 2", "screen");
		foreach (string s in new[] { "旅人です", "ようこそ", "二頁", "砂漠の塔がオープン!", "サイトへ", "browser https://example.invalid/pyramid" }) {
			Assert.Contains(s, o);
		}
		int picker = o.LastIndexOf("はい");
		Assert.True(picker > o.IndexOf("browser") && o.IndexOf("いいえ", picker) > picker);
		Assert.Equal(1, FormManager.GetInstance().GetFormsNum());
	}
}
