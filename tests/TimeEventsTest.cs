using System;
using System.Linq;
using data;
using form;
using game;
using main;
using Xunit;

// What the time loop opens (issue 11): full-moon nights, a clerk's appearance, the camel, events by their conditions,
// request deadlines, the end of the business period; and the stone-sale request's detail. In the in-process game.
[Collection("InProcess")]
public class TimeEventsTest {
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }
	static SubForm Top() { return FormManager.GetInstance().GetTopForm() as SubForm; }
	static SubForm Below() { FormManager m = FormManager.GetInstance(); return m.GetForm(m.GetFormsNum() - 2) as SubForm; }
	static void CloseAll() { while (Top() != null) FormManager.GetInstance().Pop(); }

	// nightfall of the full-moon week, after the story's full moon (event 90, at rank 2)
	static readonly Action Nightfall = () => {
		Apdat.eventNum_[90] = 1;
		Apdat.save_.ints[3] = UserData.WEEK_NUM - 1;
		Udat.monthCnt_ = UserData.CLERK_TIME_STOP_WORK - 1;
	};
	// the last moment of the month's last week
	static readonly Action MonthEnd = () => { Apdat.save_.ints[3] = UserData.WEEK_NUM - 1; Udat.monthCnt_ = UserData.WEEK_CNT - 1; };

	// full-moon nights: the moon raises charm and P-power, or (by its chance) the UFO comes, then brings a UFO item or falls
	[Fact]
	public void FullMoonNightsRaiseCharmAndPPowerOrBringTheUfo() {
		int moons = 0, ufos = 0, raised = 0, others = 0;
		object[] nights = Enumerable.Range(0, 60).SelectMany(i => new object[] { Do(Nightfall), "wait 2", Do(() => {
			SubForm moon = Top(), next = Below();
			if (moon.type_ != SubForm.TYPE_FULLMOON) others++;
			else if (moon.value1_ == 0) {
				moons++;
				int[] r = ((int[][])moon.ary1.ElementAt(0))[0];
				Udat.SetPyramidCharmAndPPower();
				if (r[3] > 0 && Udat.dispPyramidParam_[0] == r[2]) raised++;
			} else if (next != null && (next.type_ == SubForm.TYPE_UFO_FALL || next.type_ == SubForm.TYPE_UFO && Apdat.itemData_[next.value1_].ufoItemIndex_ > 0)) ufos++;
			CloseAll();
		}) }).ToArray();
		InProcessGame.Play(nights.Concat(new object[] { Do(() => Apdat.save_.ints[3] = 0), Do(() => Udat.monthCnt_ = UserData.CLERK_TIME_STOP_WORK - 1), "wait 2",
			Do(() => others += Top() == null ? 0 : 1) }).ToArray());
		Assert.Equal(0, others);		// and no full moon in another week
		Assert.Equal(60, moons + ufos);
		Assert.True(ufos > 0 && moons > 0);
		Assert.Equal(moons, raised);
	}

	// a clerk waiting to come (as a mummy's change leaves her) appears on the full-moon night and joins
	[Fact]
	public void AWaitingClerkAppearsOnTheFullMoonAndJoins() {
		ClerkData c = null;
		string o = InProcessGame.Play(Do(() => { c = Apdat.clerkData_[4]; c.ChangeState(ClerkData.STATE_UNFINDED_BLIST); Nightfall(); }),
			"wait 2", "screen", "key fire", "key fire", "key fire", "wait 30", "key fire", "wait 3", "screen", "wait 40", "key fire", "wait 3", "screen");
		Assert.Contains("ハトホルさんがやってきました!", o);
		Assert.Contains("新しい従業員が仲間になりました!", o);	// after her GET_OBJ screen
		Assert.Equal(ClerkData.STATE_FINDED, c.state_);
	}

	// the rank-up to rank 2: its talk, then the camel it gives (script op 24)
	[Fact]
	public void TheRankUpToRankTwoGivesTheCamel() {
		string o = InProcessGame.Play(new object[] { Do(() => { Udat.pyramidRank_ = 1; Udat.spPyramidParam_[0] = 100; }),
			"key soft1", "key down", "key down", "key down", "key fire", "wait 80", "key fire", "key fire", "wait 2", "wait 50", "screen" }.Concat(
			Enumerable.Range(0, 6).SelectMany(i => new object[] { "key fire", "wait 50", "screen" })).Append(Do(() => Apdat.RemoveAllMenuForms())).ToArray());
		Assert.Contains("ランク2に昇格しました!", o);
		// the talk is read and closed while the camel still shows
		Assert.Contains(GameRun.Screens(o), s => s.Contains("らくだを譲ってもらいました!!") && !s.Contains("ランク2に昇格しました!"));
		Assert.Equal(2, Udat.pyramidRank_);
	}

	// an event that is not the code's own runs once when its conditions hold (190: the second year)
	[Fact]
	public void AnEventWithConditionsRunsOnceWhenTheyHold() {
		int before = -1, after = 0;
		string o = InProcessGame.Play(Do(() => before = Apdat.eventNum_[190]), "wait 2", Do(() => Apdat.save_.ints[1] = 1), "wait 2", "screen",
			"key fire", "wait 60", "key fire", "wait 60", Do(() => after = Apdat.eventNum_[190]));
		Assert.Equal(0, before);
		Assert.Contains("テスト王国は2年目を迎えました!", o);
		Assert.Equal(1, after);
	}

	// at the month's end a request whose month has passed leaves the list; one without a month stays
	[Fact]
	public void ARequestPastItsMonthLeaves() {
		Request late = null, open = null;
		bool[] listed = null;
		InProcessGame.Play(Do(() => {
			late = Request.CreateStampRequest(Apdat.stampRequestData_[0]);
			open = Request.CreateStampRequest(Apdat.stampRequestData_[10]);
			late.pubData_ = Apdat.save_.ints[1] * 12 + Apdat.save_.ints[2];	// this month is its last
			Udat.stampRequestList_.AddElement(late);
			Udat.stampRequestList_.AddElement(open);
			MonthEnd();
		}), "wait 2", Do(() => listed = new[] { Udat.stampRequestList_.IndexOf(late) >= 0, Udat.stampRequestList_.IndexOf(open) >= 0 }));
		Assert.Equal(new[] { false, true }, listed);
	}

	// 石を20個販売: counted and taken from the truck (and the stock-stone rooms); its detail shows who, what, reward and stamps
	[Fact]
	public void TheStoneSaleCountsAndTakesTheTrucksStonesAndItsDetailShowsIt() {
		bool[] achieved = new bool[2];
		int truck = -1;
		string o = InProcessGame.Play(Do(() => {
			Udat.OnEventFlg(1);	// the association's requests are open
			Request r = Request.CreateStampRequest(Apdat.stampRequestData_[10]);
			Udat.stampRequestList_.AddElement(r);
			Udat.truckStoneNum_ = 19;
			StampRequestData.UpdateStampData();
			Udat.Update_requestAchive();
			achieved[0] = r.isAchive_;
			Udat.truckStoneNum_ = 20;
			StampRequestData.UpdateStampData();
			Udat.Update_requestAchive();
			achieved[1] = r.isAchive_;
		}), "key soft1", "wait 3", "key down", "key fire", "wait 3", "key down", "key fire", "wait 3", "key fire", "wait 3", "screen", "key fire", "wait 3",
			Do(() => { truck = Udat.truckStoneNum_; Apdat.RemoveAllMenuForms(); CloseAll(); }));
		Assert.Equal(new[] { false, true }, achieved);
		foreach (string s in new[] { "依頼主 ﾋﾟﾗﾐｯﾄﾞ協会", "石を20個販売 達成", "石を20個ゆずってください", "報酬 1,000币", "ｽﾀﾝﾌﾟ×3" }) Assert.Contains(s, o);
		Assert.Equal(0, truck);
	}

	// the business period's last month ends: the clear-point screen, once
	[Fact]
	public void TheBusinessPeriodEndsWithTheClearPointsOnce() {
		int top = 0, again = 0;
		object[] count = Enumerable.Range(0, 7).SelectMany(i => new object[] { "wait 100", "key fire" }).ToArray();
		InProcessGame.Play(new object[] { Do(() => {
			Apdat.save_.ints[1] = 19; Apdat.save_.ints[2] = 11;
			MonthEnd();
		}), "wait 2", Do(() => top = Top().type_), "wait 45", "key fire" }.Concat(count).Concat(new object[] { "wait 60", Do(() => {
			CloseAll();
			MonthEnd();
		}), "wait 2", Do(() => { again = Top() == null ? 0 : Top().type_; CloseAll(); }) }).ToArray());
		Assert.Equal(16, top);
		Assert.NotEqual(16, again);
	}
}
