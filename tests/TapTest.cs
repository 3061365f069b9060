using System.Linq;
using data;
using main;
using Xunit;

// Taps (issue 20): a tap on what a screen draws does what its key does. A tap on an item selects it and a tap on the
// selected one opens it; only the top form's areas take a tap; a row's own rect before its neighbour's margins; the
// screens' whole view is their fire and their arrows turn their pages (the facility info's in BuildTest).
public class TapTest {
	static readonly string[] SystemMenu = { "touch 10 10", "wait 3", "touch 51 152", "wait 3", "touch 51 152", "wait 3" };	// ﾒﾆｭｰ > ｼｽﾃﾑ

	static string Play(params string[] cmds) { return GameRun.Play(cmds); }

	// 正式版へ: the first tap selects it, the second opens the full version's page; スタート likewise opens the slots
	[Fact]
	public void TheTitlesItemsAreSelectedByATapAndOpenedByTheNext() {
		string o = GameRun.Run("wait 400", "touch 187 202", "wait 2", "screen", "touch 187 202", "wait 2", "touch 187 178", "wait 2", "screen",
			"touch 187 178", "wait 3", "screen", "quit");
		string[] s = o.Split("browser ");
		Assert.Equal(2, s.Length);
		Assert.Contains("正式版へ", s[0]);
		Assert.DoesNotContain("セーブスロット", s[1].Substring(0, s[1].LastIndexOf("スタート")));
		Assert.Contains("セーブスロット", s[1]);
	}

	// after a key moved the menu's cursor to 運営, a tap on 建設 selects 建設 and the next opens it
	[Fact]
	public void AKeyMovesTheMainMenusFocusThatATapJudges() {
		string[] s = GameRun.Screens(Play("touch 10 10", "wait 3", "key down", "touch 51 37", "wait 3", "screen", "touch 51 37", "wait 5", "screen"));
		Assert.DoesNotContain("仕事", s[0]);
		Assert.Contains("ここでは施設を建設できます", s[1]);
	}

	// with ｼｽﾃﾑ open over the main menu, taps where 運営 is drawn open nothing
	[Fact]
	public void OnlyTheTopFormsAreasTakeATap() {
		string[] s = GameRun.Screens(Play(SystemMenu.Concat(new[] { "touch 51 60", "wait 3", "touch 51 60", "wait 3", "screen" }).ToArray()));
		Assert.Contains("説明書", s[0]);
		Assert.DoesNotContain("仕事", s[0]);
		Assert.DoesNotContain("画質", s[0]);
	}

	// in the build list, taps on 撤去's text take 撤去, not 階段 below it
	[Fact]
	public void ATapOnARowsTextTakesThatRow() {
		string o = Play("key soft1", "wait 3", "key fire", "wait 80", "key fire", "wait 3", "touch 170 68", "wait 2", "touch 170 68", "wait 3", "screen");
		Assert.Contains("どこを撤去しますか", o);
	}

	// ｾｰﾌﾞ's message and 説明書 close by a tap, the manual's arrow turns its page; 情報 > 収支 likewise
	[Fact]
	public void TheSaveMessageTheManualAndTheIncomeTurnAndCloseByTap() {
		string[] s = GameRun.Screens(Play(SystemMenu.Concat(new[] { "touch 75 126", "wait 3", "screen", "touch 120 120", "wait 3", "screen" })
			.Concat(SystemMenu).Concat(new[] { "touch 75 172", "wait 3", "touch 75 172", "wait 3", "touch 220 70", "wait 2", "screen", "touch 120 120", "wait 3", "screen",
				"key soft1", "key up", "key up", "key fire", "key up", "key up", "key fire", "wait 2", "touch 220 70", "wait 2", "screen", "touch 120 120", "wait 3", "screen" }).ToArray()));
		Assert.Contains("ゲームセーブ完了", s[0]);
		Assert.Contains("【建設】", s[2]);
		Assert.Contains("先月の収支", s[4]);
		foreach (int i in new[] { 1, 3, 5 }) Assert.DoesNotMatch("ゲームセーブ完了|【|収支|ｼｽﾃﾑ", s[i]);
	}

	// the arrows beside the selected row change its value: the ruler of the name entry, a point of the build info, the staff
	// list's page, each setting (速度 stays locked as its key leaves it)
	[Fact]
	public void TheArrowsBesideARowChangeItsValue() {
		string o = GameRun.Run(BuildTest.F(new[] { "wait 400", "key fire", "wait 2", "key fire", "wait 3", "touch 120 66", "wait 3", "touch 230 72", "wait 3", "screen",
			"key down", "key fire", "wait 60", "key fire", "wait 60", "key fire", "wait 2" }, BuildTest.First, BuildTest.Shop, BuildTest.To14, "wait 3", BuildTest.Talk,
			"wait 2", "touch 230 72", "wait 3", "screen", "touch 20 72", "wait 3", "screen", "key soft3", "wait 3", "key soft3", "wait 3", "key soft3", "wait 3",
			"touch 10 10", "wait 3", "touch 51 129", "wait 3", "touch 51 129", "wait 3", "touch 75 126", "wait 3", "touch 75 126", "wait 3",
			"touch 232 60", "wait 3", "screen", "touch 30 60", "wait 3", "screen", "key soft3", "wait 3", "key soft3", "wait 3", "key soft3", "wait 3",
			SystemMenu, "touch 75 149", "wait 3", "touch 75 149", "wait 3", "touch 230 50", "wait 3", "touch 120 64", "wait 3",
			"touch 230 70", "wait 3", "touch 120 84", "wait 3", "touch 20 90", "wait 3", "touch 120 104", "wait 3", "touch 230 110", "wait 3",
			"touch 120 124", "wait 3", "touch 230 130", "wait 3", "touch 120 144", "wait 3", "touch 20 150", "wait 3", "screen", "quit").Cast<string>().ToArray());
		BuildTest.InOrder(o, "120 66 女王様", "価格 30→30 (+1)", "価格 30→30 (+0)", "従業員一覧 2/4", "従業員一覧 1/4",
			"画質 高画質", "速度 普通", "BGM 2", "効果音 4", "金額表示 小数なし", "画面の向き 縦固定");
	}
}

// the staff list's scroll bar (id 12): a tap low on it shows the last rows, with the selection among them, and opens nothing
[Collection("InProcess")]
public class ScrollBarTapTest {
	[Fact]
	public void ATapLowOnTheScrollBarShowsTheLastRows() {
		string o = InProcessGame.Play(() => {
			foreach (ClerkData c in AppData.GetInstance().clerkData_) if (c.flag_ != ClerkData.FLAG_NOT_APPEAR) c.ChangeState(ClerkData.STATE_FINDED);
		}, new object[] { "key soft1", "key up", "key up", "key fire", "key down", "key fire", "wait 3", "screen", "touch 222 190", "wait 3", "screen",
			"key soft3", "wait 3", "key soft3", "wait 3", "key soft3", "wait 3" });
		string[] s = GameRun.Screens(o);
		Assert.Contains("現在6人の従業員がいます", s[0]);
		Assert.Contains("ネフェル", s[0]);
		Assert.DoesNotContain("セティ", s[0]);
		Assert.Contains("セティ", s[1]);
		Assert.DoesNotContain("ネフェル", s[1]);
		Assert.Contains("従業員一覧 1/4", s[1]);
		Assert.DoesNotContain("調子", s[1]);
	}
}
