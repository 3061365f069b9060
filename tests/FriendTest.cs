using Xunit;

// The friend service through the start with its settings (GameRun).
public class FriendTest {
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

}
