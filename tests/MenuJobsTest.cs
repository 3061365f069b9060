using System;
using System.Linq;
using System.Text.RegularExpressions;
using data;
using form;
using game;
using main;
using Xunit;

// The game menu's jobs played from a new game: 運営 (clerk work J14, crafts J14c, coaching J15, trade J22),
// 経営計画 (J21), ﾋﾟﾗﾐｯﾄﾞ協会 (J18, J19), 情報 (J24), ｼｽﾃﾑ (J26 settings, manual, high score).
// What a new kingdom cannot reach yet (event flags of later ranks) runs in the in-process game (InProcessGame).
[Collection("InProcess")]
public class MenuJobsTest {
	// ﾒﾆｭｰ > 情報 (the fifth of six items) > its submenu
	static readonly string[] Info = { "key soft1", "key up", "key up", "key fire" };
	static readonly string[] SystemMenu = { "key soft1", "key up", "key fire" };

	static string Play(params string[] cmds) { return GameRun.Play(cmds); }

	static string[] Cat(params string[][] parts) { return parts.SelectMany(p => p).ToArray(); }

	// the text after the last occurrence of mark
	static string After(string o, string mark) { return o.Substring(o.LastIndexOf(mark)); }

	[Fact]
	public void AllClerksGetOneWorkPolicy() {
		string o = Play("key soft1", "key down", "key fire", "key fire", "wait 2", "screen",
			"key down", "key down", "key fire", "wait 2", "key down", "key down", "key down", "key fire", "wait 2", "screen", "wait 80", "key fire", "wait 2", "screen");
		Assert.Contains("120 42 ネフェル", o);
		Assert.Contains("120 86 全員", o);
		string done = After(o, "全員の方針を");
		Assert.Contains("全員の方針を「建設を優先」にしました。", done);
		// the clerks by policy: whichever of the two is set to it, the other takes her good skill's (ネフェル 採掘, クフ 石運び: 建設)
		Assert.Contains("120 64 クフ 建設", done);
		Assert.DoesNotContain("ネフェル おまかせ", done);
	}

	// 経営計画: SALE needs hearts; アイテム販売 sells the two papyrus sheets for half their price (50币) each;
	// 情報 > 収支 counts the sale this month, page two is last month
	[Fact]
	public void APlanWithoutHeartsIsRefusedAndSoldItemsShowInTheIncome() {
		string o = Play(Cat(new[] { "key soft1", "key down", "key down", "key fire", "key fire", "wait 2", "screen",
			"key fire", "key fire", "key down", "key fire", "wait 80", "key fire", "wait 3", "screen", "key fire", "key fire", "key fire", "key fire", "key fire", "wait 2", "screen",
			"wait 80", "key fire", "wait 3", "key soft3", "wait 3" },
			Info, new[] { "key up", "key up", "key fire", "wait 2", "screen", "key right", "wait 2", "screen" }));
		Assert.Contains("ハートが足りません。", o);
		string sold = After(o, "どれを売りますか?");
		Assert.Contains("10,050币", sold);
		Assert.Contains("売れるものがなくなりました。", sold);
		string month = o.Substring(o.IndexOf("今月の収支"));
		Assert.Contains("その他 50币", month);
		Assert.Contains("合計 50币", month);
		Assert.Contains("合計 0币", After(o, "先月の収支"));
	}

	[Fact]
	public void TheAssociationTellsTheMembershipTermThatIsNotMet() {
		string o = Play("key soft1", "key down", "key down", "key down", "key fire", "wait 2", "screen", "wait 80", "key fire", "key fire", "wait 2", "screen");
		Assert.Contains("加盟申請", o);
		Assert.Contains("ﾋﾟﾗﾐｯﾄﾞの魅力 30以上", o);
		Assert.Contains("まだ加盟の条件を満たしていません。", After(o, "申請する"));
	}

	// 情報 > ﾋﾟﾗﾐｯﾄﾞ: its menu, the items owned, the whole map (with fewer than three clerks to draw)
	[Fact]
	public void ThePyramidInfoShowsItsMenuTheItemsAndTheWholeMap() {
		string o = Play(Cat(Info, new[] { "key fire", "wait 2", "screen", "key down", "key fire", "wait 2", "screen",
			"key soft3", "key down", "key fire", "wait 2", "screen" }));
		foreach (string s in new[] { "ｽﾀﾝﾌﾟｶｰﾄﾞ", "アイテム", "全体ﾏｯﾌﾟ", "パピルス紙" }) Assert.Contains(s, o);
		string map = After(o, "パピルス紙");
		Assert.Contains("植物", map);
		Assert.Contains("岩壁", map);
	}

	// 情報 > 従業員 (and a clerk's info), 施設, 国, 専門ﾌﾛｱ of a new kingdom
	[Fact]
	public void TheInfoListsShowTheClerksTheCountryAndNoFacilities() {
		string o = Play(Cat(Info, new[] { "key down", "key fire", "wait 2", "key fire", "wait 2", "screen", "key soft3", "key soft3" },
			Info, new[] { "key down", "key down", "key fire", "wait 2", "screen", "key fire" },
			Info, new[] { "key up", "key up", "key up", "key fire", "wait 2", "screen", "key soft3" },
			Info, new[] { "key up", "key fire", "wait 2", "screen", "key fire" }));
		Assert.Contains("48 116 クフ", o);	// SubForm2.Draw_clerkAll
		Assert.Contains("120 40 ネフェル", o);
		Assert.Contains("施設が存在しません", o);
		Assert.Contains("120 40 ナイル村", o);
		Assert.Contains("専門フロアが存在しません", o);
	}

	// ｼｽﾃﾑ > 設定: the volumes and the money display change and are kept; the speed stays locked
	[Fact]
	public void TheSettingsChangeAndAreKept() {
		string o = Play(Cat(SystemMenu, new[] { "key down", "key fire", "wait 2", "key down", "key right", "key down", "key right", "key down", "key left",
			"key down", "key right", "key soft3" }, SystemMenu, new[] { "key down", "key fire", "wait 2", "screen" }));
		foreach (string s in new[] { "画質 標準", "速度 普通", "BGM 4", "効果音 2", "金額表示 小数なし" }) Assert.Contains(s, o);
	}

	// ｼｽﾃﾑ > 説明書 pages right and left (the page after the last is empty); ﾊｲｽｺｱ of the trial version is a talk
	[Fact]
	public void TheManualPagesAndTheTrialHasNoHighScore() {
		string[] s = Regex.Split(Play(Cat(SystemMenu, new[] { "key down", "key down", "key fire", "wait 2", "screen", "key right", "wait 2", "screen",
			"key left", "key left", "wait 2", "screen", "key soft3" }, SystemMenu, new[] { "key up", "key up", "key fire", "wait 2", "screen" })), "ﾒﾆｭｰ\n");
		Assert.Contains("【ピラミッド王国】", s[1]);
		Assert.Contains("【建設】", s[2]);
		Assert.DoesNotContain("【", s[3]);
		Assert.Contains("正式版でご利用頂けます!!", s[4]);
	}

	//---------------------------------------------------------- in the in-process game (InProcessGame)
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }


	// a new clerk knows enough (knowledge 30) for papyrus once crafts are open (event flag 64)
	[Fact]
	public void AClerkOfANewKingdomCanCraftPapyrus() {
		int craft = -1;
		string o = InProcessGame.Play(Do(() => Udat.OnEventFlg(64)), "key soft1", "key down", "key fire", "key fire", "wait 80", "key fire",
			"wait 3", "key fire", "key fire", "wait 80", "key fire", "wait 3", "key fire", "wait 2", "screen", Do(() => craft = Apdat.clerkData_[1].craft_[0]));
		Assert.Contains("パピルス紙作りにとりかかります!", o);
		Assert.Equal(0, craft);
	}

	// 運営 > 指導 (flag2 16): a clerk, a skill, 20 hearts, the three pages; the skill, base params and condition change
	[Fact]
	public void CoachingRaisesTheSkillForTwentyHearts() {
		ClerkData c = null;
		int[] bp = null;
		int skill = 0, hearts = 0, condition = 0;
		string o = InProcessGame.Play(Do(() => {
			Udat.OnEventFlg2(16);
			Udat.heartPoint_ = 40;
			c = Apdat.clerkData_[1];
			bp = (int[])c.baseParam_.Clone();
			skill = c.skill_[0];
			condition = c.condition_value_;
		}), "key soft1", "key down", "key fire", "key down", "key fire", "wait 80", "key fire", "wait 3", "key fire", "key fire",
			"wait 50", "key fire", "screen", "key fire", "key fire", "key fire", "key fire", "wait 2", "screen", Do(() => hearts = Udat.heartPoint_));
		Assert.True(c.skill_[0] > skill);
		Assert.True(c.baseParam_.Sum() > bp.Sum());
		Assert.Equal(condition - 20, c.condition_value_);
		Assert.Equal(20, hearts);
		Assert.Matches(@"採掘 0→\d+ \(\+\d+\)\n120 82 ｹﾞｰｼﾞ 0→\d+", o.Replace("\r", ""));	// the skill and its gauge (twentieths)
		Assert.Contains("採掘", After(o, "ﾒﾆｭｰ"));	// back on the skill list
	}

	// 申請する with 30 charm: membership, the pyramid opens (the association's events and its news, in the order fired), オープン over
	// the shop built before, customers come
	[Fact]
	public void MembershipOpensThePyramidAndCustomersCome() {
		int rank = 0, customers = 0;
		bool open = false, opened = false;
		Tenant shop = null;
		object[] read = Enumerable.Range(0, 10).SelectMany(i => new object[] { "key fire", "wait 60", "screen",
			Do(() => opened |= shop.fukidashi_ != null && shop.fukidashi_[0] == 0 && shop.fukidashi_[1] > 0) }).ToArray();
		string o = InProcessGame.Play(new object[] { Do(() => { Udat.spPyramidParam_[0] = 30; shop = TenantData.Build(new[] { 15, 0 }, 13, 0, true, false);
			Tenant.UpdateAllTenantParam(); }),
			"key soft1", "key down", "key down", "key down", "key fire", "wait 80", "key fire", "key fire", "wait 2", "screen" }.Concat(read).Concat(new object[] {
			Do(() => { Apdat.RemoveAllMenuForms(); rank = Udat.pyramidRank_; open = Udat.ChEventFlg(UserData.EVENTFLAG_OPEN); }),
			"wait 120", Do(() => customers = Udat.GetHumanNum(Human.OBJTYPE_CUSTOMER)) }).ToArray());
		// in the order the code fires them: the rank-up, op 4's dialog over its news, the membership talk
		int at = 0;
		foreach (string s in new[] { "ランクが上がりました!", "ﾋﾟﾗﾐｯﾄﾞ通信 協会だより", "が発行されました", "加盟が認められました!" }) {
			at = o.IndexOf(s, at);
			Assert.True(at >= 0, s);
		}
		// the membership talk is read and closed while the opening it announces still shows
		Assert.Contains(GameRun.Screens(o), s => s.Contains("お客さんが来店し始めます!!") && !s.Contains("加盟が認められました!"));
		Assert.Equal(1, rank);
		Assert.True(open);
		Assert.True(opened);
		Assert.True(customers > 0);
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
			FormManager.GetInstance().Push(new SubForm(SubForm.TYPE_BUSINESS_PROJECT));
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

	// 運営 > 貿易 (flag 16384): ナイル村, the clerk, one papyrus as cargo, departure (100币); asked again it tells the days left
	[Fact]
	public void ATradeDepartsWithItsClerkAndCargo() {
		int[] trade = null;
		int papyrus = 0;
		string o = InProcessGame.Play(Do(() => {
			Udat.OnEventFlg(16384);
			Apdat.countryData_[0].ChangeState(CountryData.STATE_FINDED);
			Apdat.eventNum_[80] = Apdat.eventNum_[SubForm.TYPE_TENANT_INFO_CLERKROOM] = Apdat.eventNum_[SubForm.TYPE_TENANT_CHANGE_CLERK] = 1;	// explained
		}), "key soft1", "key down", "key fire", "key down", "key fire", "key fire", "key fire", "key fire", "key down", "key fire", "key fire", "key fire",
			"key soft3", "key down", "key fire", "wait 90", "screen", Do(() => { trade = (int[])Udat.tradeData_.Clone(); papyrus = Apdat.itemData_[0].haveNum_; }),
			"key soft1", "key down", "key fire", "key down", "key fire", "wait 2", "screen");
		Assert.Contains("ナイル村へ貿易に出発しました", o);
		Assert.Contains("9,900币", o);
		Assert.Equal(new[] { 1, 0 }, new[] { trade[0], trade[2] });	// under way, to ナイル村
		Assert.Equal(1, trade[5]);									// ネフェル
		Assert.Equal(1, papyrus);
		Assert.Contains("ネフェルさんはナイル村へ貿易に出かけています。", o);
	}
}
