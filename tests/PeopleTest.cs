using System;
using System.Linq;
using data;
using form;
using game;
using kairo.unity.util;
using main;
using Xunit;

// Issue 10 (people): doors (elevators), magic carpets, tours, routes and 道がない, the camera following a clerk, clerk rooms,
// the clerk screens. In the in-process game (InProcessGame), a new kingdom without its rock walls, its facilities built
// finished and the pyramid open where play would take too long.
[Collection("InProcess")]
public class PeopleTest {
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }
	static Tenant At(int x, int y) { return Apdat.mapchip_[y][x].GetTenant(); }

	// no rock walls; the pyramid open to the customers of ナイル村 (setup: what else the test builds)
	static string Play(Action setup, params object[] steps) {
		return InProcessGame.Play(() => {
			for (int i = Udat.tenantList_.Size() - 1; i >= 0; i--) {
				Tenant t = (Tenant)Udat.tenantList_.ElementAt(i);
				if (t.GetTenantData().storeType_ == TenantData.STORETYPE_ROCK) TenantData.DestructRock(t.baseAddress_, false, true);
			}
			Udat.OnEventFlg(UserData.EVENTFLAG_OPEN);
			Apdat.eventNum_[83] = 1;
			for (int i = 0; i < 4; i++) Apdat.customerData_[i].ChangeState(CustomerData.STATE_FINDED);
			setup();
			Tenant.UpdateAllTenantParam();
		}, steps.Append(Do(() => Apdat.RemoveAllMenuForms())).ToArray());
	}

	// what check finds in the game every 10 frames for frames frames
	static object[] Watch(int frames, Action check) {
		return Enumerable.Range(0, frames / 10).SelectMany(i => new object[] { "wait 10", check }).ToArray();
	}

	// a shop upstairs (14,1) reached by doors (16,0)-(16,1): the doors open, a customer rides up and walks on upstairs
	[Fact]
	public void ACustomerRidesTheDoorsUpstairs() {
		bool opened = false, upstairs = false;
		Play(() => {
			TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			TenantData.Build(new[] { 14, 1 }, 14, 0, true, false);
			TenantData.firstSelectAddress[0] = 16;
			TenantData.firstSelectAddress[1] = 0;
			TenantData.BuildElevator(new[] { 16, 1 }, 5, true, false, 0);
		}, Watch(3000, () => {
			opened |= At(16, 0).elevator_.mode_ == Elevator.MODE_OPEN;
			for (int i = 0; i < Udat.humans_.Size(); i++) {
				Human h = (Human)Udat.humans_.ElementAt(i);
				upstairs |= h.objType_ == Human.OBJTYPE_CUSTOMER && h.address_[1] == 1 && h.address_[0] < 16;
			}
		}));
		Assert.True(opened);
		Assert.True(upstairs);
	}

	// a magic carpet built (18 at (14,0)): the next morning it flies in with customers, who jump off
	[Fact]
	public void AfterAMagicCarpetIsBuiltCustomersArriveByIt() {
		int riders = 0;
		bool landed = false;
		Play(() => TenantData.Build(new[] { 14, 0 }, 18, 0, true, false), Watch(900, () => {
			VehicleManager v = VehicleManager.GetInstance();
			riders = Math.Max(riders, v.mc_humanList_[0].Size());
			landed |= v.mc_flgRegist_[0] && v.mc_state_[0] == 0 && riders > 0;	// standby again: its riders are off
		}));
		Assert.True(riders > 0);
		Assert.True(landed);
	}

	// a ship (5,0) and a magic carpet (10,0) come each morning (the carpet from either side): the ship sails all the way
	// back, also when the carpet lands while it does (the carpet's talk read at the first landing)
	[Fact]
	public void TheShipSailsBackWhileTheCarpetLands() {
		int last = -1;
		float x = 0;
		bool back = false, stuck = false;
		Play(() => {
			TenantData.Build(new[] { 10, 0 }, 18, 0, true, false);
			VehicleManager.GetInstance().RegistVehicle(VehicleManager.VEHICLEID_SHIP, new[] { 5, 0 });
		}, new object[] { "wait 300", "key fire" }.Concat(Watch(1500, () => {
			VehicleManager v = VehicleManager.GetInstance();
			back |= last == 3 && v.sh_state_[0] != 3;	// 3: sailing back (VEHICLE_MODE_RETURN), then standby or the next morning
			stuck |= last == 3 && v.sh_state_[0] != 3 && x > -150;
			last = v.sh_state_[0];
			x = v.sh_pos_[0].x_;
		})).ToArray());
		Assert.True(back);
		Assert.False(stuck);
	}

	// ナイル村ツアー under way: its customers (ナイルの漁師) come together and buy at the shop; when the last leaves,
	// the tour ends with its income, and 経営計画 offers it again
	[Fact]
	public void ATourBringsItsCustomersAndEndsWhenTheLastLeaves() {
		BusinessData tour = null;
		int came = 0;
		string o = Play(() => {
			TenantData.Build(new[] { 14, 0 }, 13, 0, true, false);
			tour = Apdat.businessData_[5];
			tour.ChangeState(BusinessData.STATE_FINDED);
			tour.haveNum_ = 1;
			Udat.businessList_.AddElement(tour);
		}, Watch(1000, () => {
			for (int i = 0; i < Udat.humans_.Size(); i++) {
				Human h = (Human)Udat.humans_.ElementAt(i);
				came = Math.Max(came, h.businessState_ == Human.BUSINESSSTATE_GO && h.dataId_ == 1 ? tour.appearNum_ : 0);
			}
		}).Concat(new object[] { "screen" }).ToArray());
		Assert.Equal(5, came);
		Assert.True(tour.sumIncome_ > 0);
		Assert.Contains("ナイル村ツアー 終了 売上 " + MyFormBase.YEN(tour.sumIncome_), o);
		Assert.Equal(0, Udat.businessList_.Size());
	}

	// a shop upstairs (15,1) with no stair to it: 道がない over it; a stair (14,0) and a road (14,1) reach it, and it is gone
	[Fact]
	public void AShopNoRoadReachesShowsItUntilARoadDoes() {
		Tenant shop = null;
		int[] balloon = new int[2];
		Play(() => {
			TenantData.Build(new[] { 15, 0 }, 13, 0, true, false);
			shop = TenantData.Build(new[] { 15, 1 }, 13, 0, true, false);
		}, "wait 2", Do(() => {
			balloon[0] = shop.fukidashi_ == null ? -1 : shop.fukidashi_[0];
			TenantData.BuildStair(new[] { 14, 0 }, 4, 0, true, false);
			TenantData.firstSelectAddress[0] = 14;
			TenantData.firstSelectAddress[1] = 1;
			TenantData.BuildRoad(new[] { 14, 1 }, 0, true);
		}), "wait 2", Do(() => balloon[1] = shop.fukidashi_ == null ? -1 : shop.fukidashi_[0]));
		Assert.Equal(new[] { 2, -1 }, balloon);
		Assert.True(BitUtil.Check(shop.flag_, Tenant.FLAG_ACCESS));
	}

	// a clerk's info (fire on the clerk at the entrance), 移動: the game screen is back and the camera follows that clerk
	[Fact]
	public void MoveInAClerksInfoMakesTheCameraFollowThem() {
		int state = -1;
		Human chased = null;
		string o = Play(() => { }, "touch 230 200", "touch 230 120", "touch 230 120", "touch 80 120", "wait 2", "key fire", "wait 2", "screen",
			"key soft22", "wait 30", Do(() => { state = Camera.GetInstance().state_; chased = Camera.GetInstance().subHuman_; }));
		Assert.Equal(Camera.STATE_CHASE, state);
		Assert.Equal(Human.OBJTYPE_CLERK, chased.objType_);
	}

	// a key held for some frames scrolls the map (the camera moves nothing on the first frame that a key is down)
	[Fact]
	public void AHeldKeyScrollsTheMap() {
		float[] x = new float[2];
		Play(() => { }, Do(() => x[0] = Camera.pos.x_), "key right 30", Do(() => x[1] = Camera.pos.x_));
		Assert.True(x[1] > x[0]);
	}

	// a month after a clerk is hired (chClerkRoomMonth_), a clerk without a room gets the free clerk room (14,0), and at night
	// goes into it and sleeps there
	[Fact]
	public void AClerkGetsTheFreeRoomAndGoesThere() {
		ClerkData clerk = null;
		bool inRoom = false;
		string o = Play(() => {
			TenantData.Build(new[] { 16, 0 }, 13, 0, true, false);
			TenantData.Build(new[] { 14, 0 }, 9, 0, true, false);
			Udat.chClerkRoomMonth_ = 1;
		}, new object[] { "wait 1500", "screen", "key fire", Do(() => clerk = Array.Find(Apdat.clerkData_, c => c.GetClerkRoom() != null)) }.Concat(Watch(400, () => {
			Human h = Udat.GetHuman(Human.OBJTYPE_CLERK, clerk.id_);
			inRoom |= h != null && h.seb_ == 4 && h.GetNowPositionTenant() == clerk.GetClerkRoom();
		})).ToArray());
		Assert.Contains(clerk.name_ + "さんを事務室に配置しました。", o);
		Assert.True(inRoom);
	}

	// 運営 > 方針 (27): each clerk's policy, their skills, the clerks of each policy; fire on a clerk: their values (25);
	// 情報 > 従業員 by SubForm2.Draw_clerkAll, its pages
	[Fact]
	public void TheClerkScreensShowPoliciesAndValues() {
		string o = GameRun.Play("key soft1", "key down", "key fire", "key fire", "key fire", "wait 2", "screen", "key soft3", "wait 2",
			"key soft18", "wait 2", "screen", "key soft18", "wait 2", "screen", "key soft3", "key soft3", "key soft1", "key up", "key up", "key fire", "key down",
			"key fire", "wait 2", "key right", "wait 2", "screen");
		foreach (string s in new[] { "120 42 ネフェル 石の採掘", "120 64 クフ 建設", "ネフェル 採掘Lv1", "石の採掘 1人", "方針 石の採掘", "運動60 器用40 知識30 魅力50",
			"従業員一覧 2/4", "現在2人の従業員がいます" }) Assert.Contains(s, o);
	}
}
