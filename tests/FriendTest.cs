using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using data;
using form;
using game;
using kairo.unity.io;
using main;
using surface;
using Xunit;

// The friend service through the start with its settings (GameRun); and forms no device command reaches, in the in-process game
// (InProcessGame) (behind its lock; each test leaves the stack as it found it): the 社員研修 business plan (J21 type 20), the layout file system.dat.
// the games run inside the test process share its save folder: one at a time
[Collection("InProcess")]
public class FriendTest {
	static Action Do(Action a) { return a; }
	static void Push(kairo.unity.form.FormBase f) { FormManager.GetInstance().Push(f); }

	// with a user id (GAME_USER_ID), once the boot is over: the registration; cancelled, it is asked again at the next start;
	// a name registers under the server's next id; the start after reads it from the system save and asks no more
	[Fact]
	public void AUserIdRegistersAFriendNameThatTheNextStartKeeps() {
		string dir = GameRun.NewSaveDir();
		string[] env = { "GAME_USER_ID=u1", "GAME_SERVER=friend.num=2;friend.1=クフ;friend.2=カフラー" };
		string cancel = GameRun.Start(env, dir, InProcessGame.Title, "screen", "text", "wait 60", "screen", "quit").Output;
		string regist = GameRun.Start(env, dir, InProcessGame.Title, "text ネフェル", "wait 2", "screen", "key fire", "wait 60", "screen", "quit").Output;
		string again = GameRun.Start(env, dir, InProcessGame.Title, "screen", "quit").Output;
		Assert.Contains("panel ﾌﾚﾝﾄﾞに見せる名前(全角７文字): ", cancel);
		Assert.Contains("名前を入力してください", cancel);
		Assert.Contains("panel ﾌﾚﾝﾄﾞ", regist);
		Assert.Contains("ネフェルさんを登録しました", regist);
		Assert.Contains("ID 3", regist);
		Assert.DoesNotContain("panel", again);
		foreach (string o in new[] { cancel, regist, again }) {
			Assert.Contains("スタート", o);
			Assert.DoesNotContain("error", o);
		}
	}

	// a newer service.version on the server: the service's version-up dialog, then the store, and the program ends
	[Fact]
	public void ANewerVersionOnTheServerSendsThePlayerToTheStore() {
		GameRun run = GameRun.Start(new[] { "GAME_SERVER=service.version=101" }, GameRun.NewSaveDir(),
			InProcessGame.Title, "screen", "key fire", "wait 20", "gone?", "quit");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("ｱﾌﾟﾘのﾊﾞｰｼﾞｮﾝｱｯﾌﾟを行います", run.Output);
		Assert.Contains("browser market://details?id=jp.kairo.pyramid", run.Output);
		Assert.DoesNotContain("error", run.Output);	// the program had ended before `gone?`
	}

	// 社員研修: list -> confirm (30 hearts) -> animation -> every clerk's four base params +efValue -> the clerks after it
	[Fact]
	public void TheStaffTrainingPlanRaisesEveryClerksBaseParams() {
		BusinessData plan = null;
		ClerkData clerk = null;
		int forms = 0, hearts = 0;
		int[] before = null, after = null;
		bool back = false;
		string o = InProcessGame.Run(Do(() => {
			AppData apdat = AppData.GetInstance();
			plan = Array.Find(apdat.businessData_, b => b.type_ == 20);
			clerk = apdat.clerkData_[0];
			forms = FormManager.GetInstance().GetFormsNum();
			foreach (BusinessData b in apdat.businessData_) b.state_ = 0;
			plan.ChangeState(1);
			UserData.GetInstance().heartPoint_ = 40;
			clerk.state_ = ClerkData.STATE_FINDED;
			before = (int[])clerk.baseParam_.Clone();
			Push(new SubForm(SubForm.TYPE_BUSINESS_PROJECT));
		}), "wait 2", "screen", "key fire", "key fire", "wait 70", "key fire", "wait 2", "screen", Do(() => {
			after = (int[])clerk.baseParam_.Clone();
			hearts = UserData.GetInstance().heartPoint_;
		}), "key fire", "key soft3", Do(() => back = FormManager.GetInstance().GetFormsNum() == forms));
		Assert.Contains("社員研修", o);
		Assert.Equal(before.Select(v => Math.Min(v + plan.efValue_, ClerkData.BPVALUE_MAX)), after);
		Assert.Equal(10, hearts);
		Assert.Contains(clerk.name_, o.Substring(o.LastIndexOf("社員研修")));
		Assert.True(back);
	}

	// res/system.dat (not shipped): the side soft key width and the plain pad height
	[Fact]
	public void TheLayoutFileSetsTheSideSoftWidthAndThePlainPadHeight() {
		int width = -1, pad = -1;
		InProcessGame.Run(Do(() => {
			Load("8", "70");
			width = SurfaceManager.view_.GetSideSoftWidth();
			pad = GamePad.SIZE_PLAIN;
			Load("0", "65");
		}));
		Assert.Equal(8, width);
		Assert.Equal(70, pad);
	}

	static void Load(string view, string pad) {
		MemoryStream m = new MemoryStream();
		using (ZipArchive z = new ZipArchive(m, ZipArchiveMode.Create, true)) {
			foreach (var e in new[] { ("gameview.txt", view), ("gamepad.txt", pad) }) {
				using Stream s = z.CreateEntry(e.Item1).Open();
				s.Write(Encoding.UTF8.GetBytes(e.Item2 + "\n"));
			}
		}
		JarInflater jar = new JarInflater(m.ToArray());
		GameView.Load(jar);
		GamePad.Load(jar);
		jar.Close();
	}
}
