using System;
using System.Collections.Generic;
using System.Linq;
using data;
using form;
using game;
using java.lang;
using main;
using Xunit;

// Requests, stamps and prizes (J16, J17, J17b), clear points (J25), trade results (J22).
// The tests put the request there / open the clear-point and trade-return forms between frames (TimeLoopTest covers
// how the time loop brings them); the rest is played by keys.
// In the in-process game (InProcessGame) (behind its lock): each test starts a new kingdom as the title's ゲームスタート does
// and goes back to the title at its end, leaving no game to save.
// the games run inside the test process share its save folder: one at a time
[Collection("InProcess")]
public class StampTest {
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }
	static void Push(kairo.unity.form.FormBase f) { FormManager.GetInstance().Push(f); }


	static Request AddRequest(int dataId) {
		Request r = Request.CreateStampRequest(Apdat.stampRequestData_[dataId]);
		Udat.stampRequestList_.AddElement(r);
		return r;
	}

	[Fact]
	public void AnAchievedRequestGivesItsRewardAndStampsAndAStampOnAPrizeGivesThePrize() {
		int hearts = 0, capstones = 0, stamps = 0, requests = 0;
		bool waiting = false;
		string o = InProcessGame.Play(Do(() => {
			UserData u = Udat;
			u.OnEventFlg(1);					// the association's stamp card is open
			for (int i = 0; i < 10; i++) u.stamp_list_.AddElement(new JInteger(0));
			Request r = AddRequest(6);			// 従業員3人: 2 stamps, 10 hearts
			u.Update_requestAchive();
			waiting = !r.isAchive_;
			hearts = u.heartPoint_;
			capstones = u.capstoneHaveNum_[0];
			Apdat.clerkData_[3].ChangeState(2);	// a third clerk joins
			// menu > 運営 > 依頼 > the request > achieved: first-achievement talk, stamping, the prize, capstone talk, association talk, reward
		}), "key soft1", "wait 3", "key down", "key fire", "wait 3", "key down", "key fire", "wait 3", "screen", "key fire", "wait 3",
			"key fire", "wait 60", "key fire", "wait 60", "key fire", "wait 3", "screen", "wait 60", "key fire", "wait 3", "screen",
			"wait 60", "key fire", "wait 60", "key fire", "wait 60", "key fire", "wait 3", "screen", Do(() => {
			UserData u = Udat;
			hearts = u.heartPoint_ - hearts;
			capstones = u.capstoneHaveNum_[0] - capstones;
			stamps = u.stamp_list_.Size();
			requests = u.stampRequestList_.Size();
		}));
		Assert.True(waiting);
		Assert.Equal(new[] { 10, 1, 12, 0 }, new[] { hearts, capstones, stamps, requests });
		Assert.Contains("ｷｬｯﾌﾟｽﾄｰﾝ", o);						// the prize's screen
		Assert.Contains("小さなｷｬｯﾌﾟｽﾄｰﾝを手に入れました", o);
		Assert.Contains("報酬としてハート10個を受け取りました", o);
	}

	// the counts a request is checked against: events counted one by one, the best month's income, what stands now
	[Fact]
	public void TheStampParamsCountEventsKeepTheBestMonthAndRecountWhatStands() {
		bool[] before = null, after = null;
		InProcessGame.Play(Do(() => {
			UserData u = Udat; AppData a = Apdat;
			Request[] r = { AddRequest(0), AddRequest(5), AddRequest(1) };	// 来客数10人, 月売上1000币, ｷｬｯﾌﾟｽﾄｰﾝ1個
			for (int i = 0; i < 9; i++) u.ChStampParam(0, null);
			before = r.Select(x => x.isAchive_).ToArray();
			u.AddStampParam(0, 1, a.clerkData_[1]);
			a.AddMoney(1200, 0);
			u.ChStampParam(5, null);
			u.records_[a.save_.ints[2]][0][0] = 0;	// a poorer month
			u.ChStampParam(5, null);
			u.capStoneList_.AddElement(new[] { 13, 1, 0 });
			u.ChStampParam(1, null);
			after = r.Select(x => x.isAchive_).ToArray();
		}));
		Assert.Equal(new[] { false, false, false }, before);
		Assert.Equal(new[] { true, true, true }, after);
	}

	// a full card: the new one gets the first card's prizes that can be had again, on the cells no prize holds
	[Fact]
	public void ANewCardGetsTheRepeatablePrizesOfTheFirstCardOnFreeCells() {
		string[] card1 = null, card2 = null;
		InProcessGame.Play(Do(() => {
			UserData u = Udat;
			u.stamp_endCardNum_ = 1;
			u.SetCreateNewStampCard();
			card1 = Prizes();
			u.stamp_endCardNum_ = 2;
			u.SetCreateNewStampCard();
			card2 = Prizes().Skip(card1.Length).ToArray();
		}));
		Assert.Equal(new[] { "39 ガラス玉", "42 ｷｬｯﾌﾟｽﾄｰﾝ" }, card1);	// 45 holds the obelisk
		Assert.Equal(new[] { "69 ガラス玉", "72 ｷｬｯﾌﾟｽﾄｰﾝ", "75 ハート30個" }, card2);
	}

	static string[] Prizes() {
		UserData u = Udat;
		List<string> l = new List<string>();
		for (int i = 0; i < u.createStampPrizeList_.Size(); i++) {
			object[] p = (object[])u.createStampPrizeList_.ElementAt(i);
			l.Add(((int[])p[1])[1] + " " + ((string[])p[0])[0]);
		}
		return l.ToArray();
	}

	// J25: each category's value and points, then the total as the new high score
	[Fact]
	public void TheClearPointsCountEachCategoryAndTheTotalBecomesTheHighScore() {
		long total = 0, high = 0;
		string o = InProcessGame.Play(Do(() => {
			AppData a = Apdat; UserData u = Udat;
			a.save_.lngs[0] = 123456;
			u.pyramidRank_ = 2;
			a.sysSave_.lngs[0] = 0;
			Push(new SubForm(16));
		}), "wait 45", "key fire", "wait 36", "screen", "wait 50", "screen", "wait 20", "key fire", "wait 100", "key fire", "wait 100",
			"key fire", "wait 100", "key fire", "wait 36", "screen", "wait 50", "screen", "wait 20", "key fire", "wait 100", "key fire",
			"wait 100", "key fire", "wait 60", "screen", Do(() => {
			UserData u = Udat;
			for (int i = 0; i < 7; i++) total += u.clear_point[i][1];
			high = Apdat.sysSave_.lngs[0];
		}));
		foreach (string s in new[] { "所持金…", "120 127 123,456币", "1,234", "点追加!!", "協会のランク…", "120 127 2", "10,000" }) Assert.Contains(s, o);
		Assert.Equal(total, high);
		Assert.Contains("クリアポイント" + total.ToString("N0") + "はハイスコアです!", o);
	}

	// J22: the return of a failed trade tells it and counts it
	[Fact]
	public void TheReturnOfAFailedTradeTellsItAndCountsIt() {
		int failures = 0;
		string o = InProcessGame.Play(Do(() => {
			UserData u = Udat;
			u.tradeData_[2] = 0;		// ナイル村
			u.tradeData_[5] = 1;		// ネフェル
			u.tradeData_[6] = 0;		// a failed trade
			failures = u.tradeFalseNum_;
			Push(new SubForm(SubForm.TYPE_BUSINESS_TRADE_RETURN));
		}), "wait 50", "key fire", "wait 70", "key fire", "wait 3", "screen", Do(() => failures = Udat.tradeFalseNum_ - failures));
		Assert.Contains("ナイル村との貿易は失敗してしまいました…", o);
		Assert.Equal(1, failures);
	}
}
