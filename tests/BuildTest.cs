using System;
using System.Linq;
using data;
using form;
using game;
using main;
using Xunit;

// Building (J11-J13): the build list, placing by touch, the build info and its cost, construction and completion; stairs,
// doors, capstones, roads, removing, moving, renewal and sale. Placing a shop and a stair from the start command; the rest in
// the in-process game (InProcessGame) without its rock walls (a clerk breaking one stops the time with talks), where a test
// brings the stones, finds a facility or a plan, and scrolls the view.
[Collection("InProcess")]
public class BuildTest {
	static readonly string[] List = { "key soft1", "wait 3", "key fire", "wait 5" };		// 建設: the list, tab 設備
	internal static readonly string[] Shop = { "key right", "key right", "key fire", "wait 3" };	// tab 施設: 雑貨屋
	static readonly string[] Remove = { "key right", "key fire", "wait 3" };				// 撤去
	internal static readonly string[] Talk = { "wait 80", "key fire" };							// a talk read and closed
	internal static readonly object[] First = F(List, Talk, "wait 3");							// the first 建設 explains first (talk 27)
	// the new game's view: (230,200) centres it on (8,0), (230,120) moves it 3 chips right; then fire on (14,0)
	internal static readonly string[] To14 = { "touch 230 200", "touch 230 120", "touch 230 120", "touch 120 120" };

	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }
	internal static object[] F(params object[] parts) { return parts.SelectMany(p => p is object[] a ? F(a) : new[] { p }).ToArray(); }
	static Tenant At(int x, int y) { return Apdat.mapchip_[y][x].GetTenant(); }

	// the view scrolled to mapchip (x, y) with the cursor on it, then a touch on it: fire there
	static object[] On(int x, int y) {
		return new object[] { Do(() => {
			Camera.cursor_pos.Set(x * Camera.T_W + Camera.T_W / 2, y * Camera.TR_H + Camera.TR_H / 2, 0);
			Camera.pos.Set(Camera.cursor_pos);
			Camera.GetInstance().cursorCnt_ = 0;
		}), "wait 1", "touch 120 120" };
	}

	static string Run(params object[] cmds) { return GameRun.Play(F(cmds).Cast<string>().ToArray()); }

	// the new kingdom without its rock walls; the test ends in the normal state, as the next game needs
	static string Play(params object[] steps) {
		return InProcessGame.Play(() => {
			for (int i = Udat.tenantList_.Size() - 1; i >= 0; i--) {
				Tenant t = (Tenant)Udat.tenantList_.ElementAt(i);
				if (t.GetTenantData().storeType_ == TenantData.STORETYPE_ROCK) TenantData.DestructRock(t.baseAddress_, false, true);
			}
		}, F(steps, Do(() => Apdat.frmGame_.ChangeState(0))));
	}

	internal static void InOrder(string o, params string[] texts) {
		int at = 0;
		foreach (string t in texts) {
			at = o.IndexOf(t, at);
			Assert.True(at >= 0, t);
		}
	}

	// the build info shows the cost and the stones, a point costs a tenth more; confirmed, the money is paid
	// and the shop waits for its stones: it cannot be removed while it is built
	[Fact]
	public void AShopIsPlacedByTouchAndPaidForInItsBuildInfo() {
		string o = Run(First, Shop, To14, "wait 3", "screen", Talk, "key right", "wait 2", "screen", "key fire", "wait 3",
			Talk, "key fire", "wait 2", "screen", List, Remove, "touch 120 120", "touch 120 120", "wait 2", "screen");
		InOrder(o, "雑貨屋を建設", "300币", "石 2個", "330币", "9,670币", "工事中の施設は撤去できません");
	}

	// the first 建設 shows its explanation (talk 27) over the list; the fire that closes it picks nothing, the list stays
	[Fact]
	public void TheFirstBuildListExplainsItselfFirst() {
		string o = Run(List, "screen", Talk, "wait 3", "screen");
		string first = o.Substring(o.IndexOf("通路")), then = first.Substring(first.IndexOf("ここでは施設を建設できます"));
		Assert.Contains("通路", then.Substring(then.IndexOf('\n')));
		Assert.DoesNotContain("ここでは", then.Substring(then.IndexOf('\n')));
		Assert.DoesNotContain("どこに建てますか", o);
	}

	// the build list: touching its right arrow turns to the tab 施設; soft 21 on an item shows that kind's values
	[Fact]
	public void TheBuildListsArrowTurnsTheTabAndAKindShowsItsValues() {
		string o = Play(First, "touch 224 48", "wait 2", "screen", "key soft21", "wait 3", "screen");
		Assert.Contains("70 66 雑貨屋", o);
		Assert.Contains("120 40 雑貨屋\n120 60 価格 30币\n120 78 魅力 5\n120 96 Pﾊﾟﾜｰ 3", o.Replace("\r", ""));
	}

	// the first fire on a facility's info explains items first (talk 140); the fire that closes it equips nothing
	[Fact]
	public void TheFirstEquipExplainsItselfFirst() {
		bool equipped = true;
		string o = Play(Do(() => TenantData.Build(new[] { 14, 0 }, 13, 0, true, false).UpdateTenantParam()), On(14, 0), "wait 3", "key fire",
			"wait 3", "screen", Talk, "wait 3", "screen", Do(() => equipped = At(14, 0).equipItem_ != null), "key soft3", "wait 2", "key soft3");
		InOrder(o, "パピルス紙", "アイテムを飾ると", "パピルス紙");
		Assert.DoesNotContain("飾りました", o);
		Assert.False(equipped);
	}

	// 設備 > 階段: no stones
	[Fact]
	public void AStairIsPlacedByTouchAndPaidFor() {
		string o = Run(First, "key down", "key right", "key fire", "wait 3", To14, "wait 3", Talk, "wait 2", "screen", "key fire", "wait 3",
			"key fire", "wait 3", "screen");
		InOrder(o, "階段を建設", "50币", "石 0個", "9,950币");
	}

	// a stair stands after its build time (2 weeks); before, it cannot be removed, after, 撤去 takes it away
	[Fact]
	public void AStairStandsAfterItsBuildTimeAndCanThenBeRemoved() {
		int[] stairs = new int[2];
		string o = Play(First, "key down", "key right", "key fire", "wait 3", On(14, 0), "wait 3", Talk, "key fire", "wait 3", "key fire",
			List, Remove, On(14, 0), "wait 2", "screen", Do(() => stairs[0] = Udat.stairList_.Size()), "key soft3", "wait 720",
			List, Remove, On(14, 0), "wait 2", "screen", Do(() => stairs[1] = Udat.stairList_.Size()));
		InOrder(o, "工事中の施設は撤去できません", "1年1月3週", "撤去しました");
		Assert.Equal(new[] { 1, 0 }, stairs);
	}

	// the clerks carry the truck's stones (what the rock walls would give) to a shop between the entrance and the truck, and to
	// a パン屋 behind it; 3 weeks after its stones a shop is finished: its balloon, the built screen, no raw
	// rows on its first page, which taps turn, the pyramid's params on its second
	[Fact]
	public void ClerksCarryTheStonesAndAShopIsFinishedAfterItsBuildTime() {
		int[] stones = null;
		string o = Play(Do(() => Udat.AddStone(12)), First, Shop, On(14, 0), "wait 3", Talk, "key fire", "wait 3", Talk, "key fire", List, "key right",
			Shop, On(16, 0), "wait 3", "key fire", "wait 3", "key fire", "wait 3000", Do(() => stones = new[] { At(14, 0).stoneNum_, At(16, 0).stoneNum_ }),
			"screen", "touch 120 120", "wait 2", "touch 120 120", "wait 2", "screen");
		Assert.Equal(new[] { 2, 2 }, stones);
		InOrder(o, "完成", "屋が完成しました");
		Assert.Matches(@"ﾋﾟﾗﾐｯﾄﾞの魅力 \d+→\d+ \(\+\d+\)\r?\n\d+ \d+ Pﾊﾟﾜｰ \d+→\d+ \(\+\d+\)", o);
		Assert.DoesNotMatch(@"\n\d+ \d+ \d+ \d+ \d+ \d+\r?\n", o);
	}

	// where a building cannot stand (the reason shown) and the money it needs: at placing, and with the points put on
	[Fact]
	public void PlacementIsRefusedOnABuildingInTheAirAndWithoutTheMoney() {
		long money = 0;
		bool built = true;
		string o = Play(First, Shop, On(13, 0), "screen", On(20, 2), "screen", Do(() => Apdat.save_.lngs[0] = 299), On(14, 0), "screen",
			Do(() => Apdat.save_.lngs[0] = 310), On(14, 0), "wait 3", Talk, "key right", "key fire", "wait 30", "screen", Do(() => {
			money = Apdat.save_.lngs[0];
			built = At(14, 0) != null;
		}));
		InOrder(o, "建設物があります", "宙に浮く建物ができてしまいます", "お金が足りません", "330币", "お金が足りません。");
		Assert.Equal(310, money);
		Assert.False(built);
	}

	// doors (不思議な扉): the first chip, then the last; each chip is paid for and waits to be built
	[Fact]
	public void ADoorColumnIsPlacedFromItsFirstChipToItsLast() {
		Tenant[] doors = null;
		long money = 0;
		string o = Play(Do(() => TenantData.DiscoverTenant(Apdat.tenantData_[5])), First, "key down", "key down", "key fire", Talk, Talk,
			On(14, 0), On(14, 2), "wait 3", Talk, "screen", "key fire", "wait 3", Do(() => {
			doors = new[] { At(14, 0), At(14, 1), At(14, 2) };
			money = Apdat.save_.lngs[0];
		}));
		InOrder(o, "不思議な扉を建設", "300币", "石 3個");
		Assert.All(doors, d => Assert.True(d.elevator_ != null && d.state_ == Tenant.STATE_BUILD && d.buildStoneNum_ == 1));
		Assert.Equal(9700, money);
	}

	// a capstone goes on the pyramid's top over a finished facility; 撤去 on it asks, then takes it away
	[Fact]
	public void ACapstoneIsSetOnTopOfAFacilityAndTakenAway() {
		int placed = 0, left = 0;
		string o = Play(Do(() => {
			TenantData.DiscoverTenant(Apdat.tenantData_[8]);
			Udat.AddCapstone(0);
		}), First, "key down", "key down", "key right", "key fire", "wait 3", "screen", "key fire", "wait 3", Talk, On(20, 1), "screen", On(13, 1),
			Do(() => placed = Udat.capStoneList_.Size()), List, Remove, On(13, 1), "wait 2", "screen", "key left", "key fire", "wait 2",
			Do(() => left = Udat.capStoneList_.Size()));
		InOrder(o, "1個", "下に施設が必要です", "はい");
		Assert.Equal(new[] { 1, 0 }, new[] { placed, left });
	}

	// a road from its first chip to its last, each chip at its price
	[Fact]
	public void ARoadIsBuiltFromItsFirstChipToItsLast() {
		bool[] road = null;
		long money = 0;
		Play(First, "key fire", "wait 3", On(16, 0), On(16, 2), Do(() => {
			road = new[] { 0, 1, 2, 3 }.Select(y => Apdat.mapchip_[y][16].isExistObj_).ToArray();
			money = Apdat.save_.lngs[0];
		}));
		Assert.Equal(new[] { true, true, true, false }, road);
		Assert.Equal(9970, money);
	}

	// a finished facility: not onto its own place (free); moved for TenantData.COST_MOVE, it stands at the new place as it was
	[Fact]
	public void AFacilityIsMovedAsItWas() {
		Tenant[] stores = new Tenant[3];
		long[] money = new long[2];
		string o = Play(Do(() => stores[0] = TenantData.Build(new[] { 14, 0 }, 7, 0, true, false)), First, "key down", "key fire", "wait 3",
			On(14, 0), On(14, 0), "screen", Do(() => money[0] = Apdat.save_.lngs[0]), On(17, 0), Do(() => {
			stores[1] = At(14, 0);
			stores[2] = At(17, 0);
			money[1] = Apdat.save_.lngs[0];
		}));
		Assert.Contains("建設物があります", o);
		Assert.Null(stores[1]);
		Assert.Equal(stores[0].uid_, stores[2].uid_);
		Assert.Equal(new long[] { 10000, 9900 }, money);
	}

	// the renewal plan: 20 hearts, a shop picked; its build info adds 10 points to each param; with the stones, 3 weeks later it is done
	[Fact]
	public void ARenewedShopGainsItsPointsWhenTheRenewalIsDone() {
		Tenant shop = null;
		int[] got = new int[5];
		Play(Do(() => {
			shop = TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			shop.UpdateTenantParam();
			Apdat.businessData_[1].ChangeState(BusinessData.STATE_FINDED);
			Udat.heartPoint_ = 20;
		}), "key soft1", "wait 3", "key down", "key down", "key fire", "wait 3", "key down", "key fire", "wait 3", Talk, On(15, 0), "wait 3", Talk,
			"key fire", "wait 3", "key fire", Do(() => {
			got[0] = shop.state_;
			shop.stoneNum_ = shop.buildStoneNum_;
		}), "wait 1080", Do(() => {
			got[1] = shop.state_;
			got[2] = shop.renewalNum_;
			got[3] = shop.tenantParam_[0];
			got[4] = Udat.heartPoint_;
		}));
		Assert.Equal(new[] { Tenant.STATE_BUILD, Tenant.STATE_NORMAL, 1, 33, 0 }, got);
	}

	// the SALE plan on a shop: on sale until the day ends; the entrance cannot have one
	[Fact]
	public void ASaleRunsOnAShopUntilTheWeekEnds() {
		Tenant shop = null;
		int[] sale = new int[2];
		string o = Play(Do(() => {
			shop = TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			shop.UpdateTenantParam();
			Udat.heartPoint_ = 10;
		}), "key soft1", "wait 3", "key down", "key down", "key fire", "wait 3", "key fire", "wait 3", Talk, On(13, 0), "screen", On(14, 0),
			Do(() => sale[0] = shop.saleState_), "wait 360", Do(() => sale[1] = shop.saleState_));
		Assert.Contains("そこには取り付けできません", o);
		Assert.Equal(new[] { 1, 0 }, sale);
		Assert.Equal(1, shop.saleNum_);
	}

	// the list's tabs by touch; a tab with more than six entries scrolls its rows of two to the cursor (7 with the doors)
	[Fact]
	public void TheBuildListsTabsAreTouchedAndItsTwoColumnsScroll() {
		int select = 0;
		string o = Play(Do(() => TenantData.DiscoverTenant(Apdat.tenantData_[5])), First, "touch 120 48", "wait 2", "screen", "touch 60 48",
			"key down", "key down", "key down", "wait 2", "screen", Do(() => select = ((SubForm)FormManager.GetInstance().GetTopForm()).select_));
		InOrder(o, "70 66 雑貨屋", "70 66 移動", "70 110 事務室");
		Assert.Equal(6, select);
		Assert.DoesNotContain("通路", o.Substring(o.IndexOf("70 66 移動")));
	}

	// a shop's info: its values, then a garden's bonus beside it; an office's: its clerk
	[Fact]
	public void TheFacilityInfoShowsItsValuesOnEachPage() {
		string o = Play(Do(() => {
			TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			TenantData.Build(new[] { 16, 0 }, 15, 0, true, false);
			ClerkData.RegistClerkRoom(Apdat.clerkData_[1], TenantData.Build(new[] { 17, 0 }, 9, 0, true, false));
			Tenant.UpdateAllTenantParam();
		}), On(14, 0), "wait 2", "screen", "key down", "wait 2", "screen", "key soft3", "wait 2", On(17, 0), "wait 2", "screen");
		InOrder(o, "雑貨屋", "価格 30币", "魅力 10", "Pﾊﾟﾜｰ 3", "アイテム なし", "1/2", "お花畑 周囲の施設の魅力が5上昇", "2/2", "事務室", "従業員 ネフェル");
	}

	// a shop's info by tap: the down arrow turns to its bonus page, the up arrow back, and a tap on the first page opens its items
	[Fact]
	public void TheFacilityInfosArrowsTurnItsPagesAndATapOpensItsItems() {
		string o = Play(Do(() => {
			TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			TenantData.Build(new[] { 16, 0 }, 15, 0, true, false);
			Tenant.UpdateAllTenantParam();
		}), On(14, 0), "wait 2", "screen", "touch 150 170", "wait 2", "screen", "touch 82 170", "wait 2", "touch 120 230", "wait 3", "screen",
			Talk, "wait 2", "key soft3", "wait 2", "key soft3", "wait 2", "key soft3");
		string[] s = o.Split("価格 30币");
		Assert.Contains("1/2", s[1]);
		Assert.Contains("2/2", s[1].Substring(s[1].IndexOf("1/2")));
		Assert.Contains("アイテムを飾ると", s[2]);
	}
}
