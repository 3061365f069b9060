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
using system.friend;
using Xunit;

// Forms no device command reaches, in the in-process game (InProcessGame) (behind its lock; each test leaves the stack as it found it):
// friend registration and the friend list (J40), the 社員研修 business plan (J21 type 20), the layout file system.dat.
// the games run inside the test process share its save folder: one at a time
[Collection("InProcess")]
public class FriendTest {
	static Action Do(Action a) { return a; }
	static void Push(kairo.unity.form.FormBase f) { FormManager.GetInstance().Push(f); }
	static string Ask(string key) { return ServerStub.Post("friend", key).Split('\n')[0]; }

	// a text `text` without a string cancels the panel: nobody is registered; a name is registered under the next id
	[Fact]
	public void TheFriendFormRegistersTheTypedNameWithTheServer() {
		int forms = 0, num = 0, id = 0;
		bool afterCancel = true, stillOpen = false, closed = false;
		string o = InProcessGame.Run(Do(() => {
			forms = FormManager.GetInstance().GetFormsNum();
			num = int.TryParse(Ask("friend.num"), out int n) ? n : 0;
			Push(new system.form.FriendForm(0));
		}), "wait 2", "screen", "text", "wait 2", Do(() => {
			afterCancel = MyFriend.GetInstance().CheckRegistFriend() || FormManager.GetInstance().GetFormsNum() != forms;
			Push(new system.form.FriendForm(0));
		}), "text ネフェル", "wait 2", "screen", Do(() => stillOpen = FormManager.GetInstance().GetFormsNum() == forms + 1),
			"key fire", "wait 2", Do(() => {
			closed = FormManager.GetInstance().GetFormsNum() == forms;
			id = MyFriend.GetInstance().friSave_.ints[1].Get();
		}));
		Assert.Contains("panel ﾌﾚﾝﾄﾞに見せる名前(全角７文字): ", o);
		Assert.Contains("名前を入力してください", o);
		Assert.False(afterCancel);
		Assert.Contains("ネフェルさんを登録しました", o);
		Assert.True(stillOpen && closed);
		Assert.Equal(num + 1, id);
		Assert.Equal("ネフェル", Ask("friend." + id));
	}

	// the start of a registered player: re-registered under its id, friends read back with their new names, topped up at random
	[Fact]
	public void ARegisteredPlayerKeepsItsFriendsAndGetsNewcomersAtTheStart() {
		int me = 0, newcomer = 0, num = 0;
		int[] first = null, second = null;
		string renamed = null;
		InProcessGame.Run(Do(() => {
			MyFriend f = MyFriend.GetInstance();
			for (int i = 0; i < 3; i++) Other("王" + i);
			f.CgiRegistFriend("クフ", 0);
			me = f.friSave_.ints[1].Get();
			system.BririlinService.GetInstance().OnStart();
			first = Ids(f);
			ServerStub.Post("friend", "friend." + first[0] + "=改名王");
			newcomer = Other("新参王");
			f.Init();	// the next start: the system save holds the name and id
			f.friSave_.strs[0] = new kairo.unity.util.SecureString("クフ二世");
			f.friSave_.ints[1] = new kairo.unity.util.SecureInt(me);
			system.BririlinService.GetInstance().OnStart();
			second = Ids(f);
			renamed = ((Friend)f.friendList_.ElementAt(0)).name_;
			num = int.Parse(Ask("friend.num"));
		}));
		Assert.Equal(Math.Min(me - 1, 10), first.Length);
		Assert.DoesNotContain(me, first);
		Assert.Equal(first.Length, first.Distinct().Count());
		Assert.Equal(first, second.Take(first.Length));		// the friends the server kept for it, in order
		Assert.Contains(newcomer, second);
		Assert.Equal("改名王", renamed);
		Assert.Equal(newcomer, num);						// re-registering gave no new id
		Assert.Equal("クフ二世", Ask("friend." + me));
		Assert.Equal(string.Join(",", second), Ask("friends." + me));
	}

	// another player registering with the same server
	static int Other(string name) {
		int id = int.Parse(Ask("friend.num")) + 1;
		ServerStub.Post("friend", "friend.num=" + id + "\nfriend." + id + "=" + name);
		return id;
	}

	static int[] Ids(MyFriend f) {
		return Enumerable.Range(0, f.friendList_.Size()).Select(i => ((Friend)f.friendList_.ElementAt(i)).id_).ToArray();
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
