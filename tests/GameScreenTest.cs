using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// Issue 4 (game screen): the date and money, time passing and the month's upkeep, the main menu,
// the cursor by touch and keys, the clerks who come to work.
public class GameScreenTest {
	// the view starts left of the entrance (13,0): each touch on a ground chip centres the view on it
	static readonly string[] ToEntrance = { "touch 230 200", "touch 230 120", "touch 230 120", "touch 80 120", "wait 2" };
	const string Clerk = "ネフェル ";	// the bottom bar over a clerk of the new game: name and work
	const string Info = "120 40 (ネフェル|クフ)";	// a clerk's info (type 25)
	static readonly string[] MenuItems = { "建設", "運営", "経営計画", "ﾋﾟﾗﾐｯﾄﾞ協会", "情報", "ｼｽﾃﾑ" };

	static string Play(params string[] cmds) { return GameRun.Play(cmds); }

	static string[] Dates(string o) {
		return Regex.Matches(o, @"\d+年\d+月\d+週").Select(m => m.Value).ToArray();
	}

	static int Money(string screen) {
		return int.Parse(Regex.Match(screen, @"([\d,]+)币").Groups[1].Value.Replace(",", ""));
	}

	[Fact]
	public void ANewGameShowsTheDateAndMoneyAndAWeekPassesIn360Frames() {
		string o = Play("screen", "wait 340", "screen", "wait 30", "screen");
		Assert.Equal(new[] { "1年1月1週", "1年1月1週", "1年1月2週" }, Dates(o));
		Assert.Contains("10,000币", GameRun.Screens(o)[0]);
		Assert.Contains("ﾒﾆｭｰ", o);
	}

	[Fact]
	public void TheUpkeepIsPaidWhenTheMonthEnds() {
		// the clerks break the first rock in the first month: its talks (three fires) stop the time until read
		string[] s = GameRun.Screens(Play("wait 1420", "screen", "key fire", "key fire", "key fire", "wait 1100", "screen"));
		Assert.StartsWith("1年2月", Dates(s[1])[0]);
		Assert.Equal(10000, Money(s[0]));
		int money = Money(s[1]);
		Assert.InRange(money, 1, 9999);		// the two clerks' salaries
	}

	[Fact]
	public void TheMainMenuOpensBySoftKeyFireOrTouchAndListsItsItems() {
		string[] s = GameRun.Screens(Play("key soft1", "wait 3", "screen", "key soft3", "wait 2", "screen",
			"key fire", "wait 3", "screen", "key soft3", "touch 10 10", "wait 3", "screen"));
		foreach (int i in new[] { 0, 2, 3 }) {
			Assert.All(MenuItems, item => Assert.Contains(item, s[i]));
		}
		Assert.DoesNotContain("ｼｽﾃﾑ", s[1]);
	}

	[Fact]
	public void TouchOrAKeyPutsTheCursorOnAClerkAndFireOpensItsInfo() {
		string[] s = GameRun.Screens(Play(ToEntrance.Concat(new[] { "screen", "key fire", "wait 2", "screen", "key soft3",
			"wait 60", "key fire", "wait 3", "screen" }).ToArray()));
		Assert.Contains(Clerk, s[0]);
		Assert.Matches(Info, s[1]);
		Assert.Contains("ｼｽﾃﾑ", s[2]);		// the cursor was hidden: fire opened the menu
	}

	[Fact]
	public void ClerksComeInTheMorningAndGoHomeAtNight() {
		string[] s = GameRun.Screens(Play(ToEntrance.Concat(new[] { "screen", "wait 320", "touch 120 120", "wait 2", "screen" }).ToArray()));
		Assert.Contains(Clerk, s[0]);			// came in through the entrance this morning
		Assert.DoesNotContain("ネフェル", s[1]);	// gone home at night
		Assert.Equal(new[] { "1年1月1週", "1年1月1週" }, Dates(string.Concat(s)));
	}
}
