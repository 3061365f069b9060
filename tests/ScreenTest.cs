using System;
using System.Linq;
using form;
using game;
using main;
using Xunit;

// What the menus' screens show, in the in-process game (InProcessGame): each screen opened as its menu opens it.
[Collection("InProcess")]
public class ScreenTest {
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }
	static Action Open(Func<SubForm> f) { return () => FormManager.GetInstance().Push(f()); }


	// the contest result screen draws its 確認 line with the default text format
	[Fact]
	public void TheContestResultDrawsItsConfirmLine() {
		string o = InProcessGame.Play(new object[] { Open(() => new SubForm(SubForm.TYPE_PYRAMID_CONTEST)) }.Concat(
			Enumerable.Range(0, 12).SelectMany(i => new object[] { "wait 60", "screen", "key fire" })).ToArray());
		Assert.Contains("確認", o);
	}

	// the ruler chosen on the new-game form (ファラオ) is the one the events name
	[Fact]
	public void ANewKingdomKeepsTheRulerChosenForIt() {
		string name = null;
		InProcessGame.Run("key fire", "wait 2", "key fire", "wait 2", "key down", "wait 2", "key left", "wait 2", "key down", "key fire", "wait 60", "key fire", "wait 60",
			"key fire", "wait 2", Do(() => {
			name = Udat.GetUserName();
			FormManager.GetInstance().ChangeCurrentForm(Apdat.frmTitle_, false);
			Apdat.save_ = null;
		}));
		Assert.Equal("ファラオ", name);
	}

	// the card's stamps and the prizes on its cells; right turns to the next card
	[Fact]
	public void TheStampCardShowsItsPrizesAndTurns() {
		string o = InProcessGame.Play(Open(() => new SubForm(35)), "wait 2", "screen", "key right", "wait 2", "screen");
		Assert.Contains("ｽﾀﾝﾌﾟｶｰﾄﾞ 1枚目 0/30\n120 58 3 高級事務室", o.Replace("\r", ""));
		Assert.Contains("120 202 30 建設許可証", o);
		Assert.Contains("ｽﾀﾝﾌﾟｶｰﾄﾞ 2枚目 0/30\n120 58 15 オベリスク", o.Replace("\r", ""));
	}

	// what each request asks, its requester and its stamps over three pages; the chosen one's explanation
	[Fact]
	public void TheRequestListShowsWhatEachAsks() {
		string o = InProcessGame.Play(Do(() => { Apdat.save_.ints[3] = UserData.WEEK_NUM - 1; Udat.monthCnt_ = UserData.WEEK_CNT - 1; }), "wait 4",
			Open(() => new SubForm(SubForm.TYPE_STAMP_REQUEST)), "wait 2", "screen", "key right", "key down", "wait 2", "screen", "key right", "wait 2", "screen");
		Assert.Contains("120 42 来客数10人", o);
		Assert.Contains("お客さんを10人呼んでください", o);
		Assert.Contains("120 42 ﾋﾟﾗﾐｯﾄﾞ協会", o);
		Assert.Contains("ｷｬｯﾌﾟｽﾄｰﾝを1個置いてください", o);
		Assert.Contains("120 64 ｽﾀﾝﾌﾟ×5", o);
	}

	// the trade's clerk, cargo and departure with its cost, and the cargo chosen
	[Fact]
	public void TheTradeStartMenuShowsClerkCargoAndCost() {
		string o = InProcessGame.Play(Do(() => Udat.tradeItemData_.AddElement(new java.lang.JInteger(0))),
			Open(() => new SubForm(SubForm.TYPE_BUSINESS_TRADE_START) { countryData_ = Apdat.countryData_[0] }), "wait 2", "screen");
		Assert.Contains("ナイル村\n120 62 担当 見習い\n120 84 積荷 1/6\n120 106 出発 100币\n120 136  パピルス紙", o.Replace("\r", ""));
	}

	// no bonus facility yet: the list says so
	[Fact]
	public void TheFacilityBonusListSaysWhenThereIsNone() {
		string o = InProcessGame.Play(Open(() => new SubForm(SubForm.TYPE_INFO_TENANTBONUS)), "wait 2", "screen");
		Assert.Contains("施設ボーナス\n120 58 ボーナスはありません", o.Replace("\r", ""));
	}

	// a trade's return, as it opens them: the rewards, the country's rise, the clerk's rise
	[Fact]
	public void TheTradeResultsShowRewardsAndRises() {
		string o = InProcessGame.Play(Do(() => {
			Udat.tradeResultData_.AddElement(new int[] { 0, 1, 120 });
			Udat.tradeResultData_.AddElement(new int[] { 1, 0, 0 });
			Udat.tradeData_[2] = 0; Udat.tradeData_[3] = 5; Udat.tradeData_[4] = 7;
		}), Open(() => new SubForm(SubForm.TYPE_BUSINESS_TRADE_RESULT)), Open(() => new SubForm(SubForm.TYPE_BUSINESS_TRADE_COUNTRY_UP)),
			Open(() => new SubForm(SubForm.TYPE_BUSINESS_TRADE_PUP) { clerkData_ = Apdat.clerkData_[Udat.tradeData_[5]] }), "wait 2", "screen");
		Assert.Contains("120 40 120币\n120 62 パピルス紙\n120 40 国交 0→5 (+5)\n120 62 ハート 0→7 (+7)\n120 40 見習い\n120 60 運動 30→", o.Replace("\r", ""));
	}
	// stamping a request's stamps onto the card: the count grows and the prize on a stamped cell is hit; a facility prize shows its values
	[Fact]
	public void StampingShowsTheCardAndThePrizesHit() {
		string o = InProcessGame.Play(Open(() => new SubForm(40) { request_ = Request.CreateStampRequest(Apdat.stampRequestData_[1]) }), "wait 120", "screen",
			"key fire", "wait 60", "key fire", "wait 60", "screen");
		Assert.Contains("ｽﾀﾝﾌﾟｶｰﾄﾞ 1枚目 5/30 ｽﾀﾝﾌﾟ×5\n120 78 高級事務室 GET!", o.Replace("\r", ""));
		Assert.Contains("120 40 高級事務室\n120 60 価格 0币\n120 78 魅力 5\n120 96 Pﾊﾟﾜｰ 5", o.Replace("\r", ""));	// the prize's facility
	}

	// a tour's start (PeopleTest's tour reaches its return through play)
	[Fact]
	public void TheTourShowsItsStartAndItsTakings() {
		string o = InProcessGame.Play(Open(() => new SubForm(SubForm.TYPE_BUSINESS_TOUR) { customerData_ = Apdat.customerData_[1] }), "wait 2", "screen");
		Assert.Contains("ツアー客がやってきます!!", o);
	}

	// the country's friendship crossing a gift line: its gift is shown
	[Fact]
	public void ACountrysRiseGivesItsGift() {
		string o = InProcessGame.Play(Do(() => { Udat.tradeData_[2] = 0; Udat.tradeData_[3] = 20; }), Open(() => new SubForm(SubForm.TYPE_BUSINESS_TRADE_COUNTRY_UP)),
			"wait 2", "key fire", "wait 2", "key fire", "wait 2", "key fire", "wait 4", "screen");
		Assert.Contains("ナイルの漁師\n120 60 贈り物 ガラス玉", o.Replace("\r", ""));
	}
}
