using System;
using System.Collections.Generic;
using data;
using game;
using java.util;
using main;
using Xunit;

// Digging (J30): a clerk digs a rock wall; the broken rock gives its stones to the material yard, ores drop
// and are picked up. The test puts a rock next to the entrance through TenantData.Build. In the in-process game
// (InProcessGame), a new kingdom each test.
[Collection("InProcess")]
public class DigTest {
	static readonly int[] RockAt = { 15, 0 };
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Tenant Rock() { return Apdat.mapchip_[RockAt[1]][RockAt[0]].GetTenant(); }
	static ItemObj Drop(int x, int y, int itemId) {
		ItemObj.RegistDropItem2_parabola(new[] { x, y }, 1, itemId);
		Vector list = ItemObj.GetList();
		return (ItemObj)list.ElementAt(list.Size() - 1);
	}

	[Fact]
	public void AClerkDigsTheRockItBreaksIntoStonesAndTheDroppedOreIsPickedUp() {
		int stones = 0, rocks = 0, ores = 0, ore = 9;
		string o = InProcessGame.Play(() => {
			Tenant rock = TenantData.Build(RockAt, TenantData.tenantData_rock.id_, 0, true, false);
			Assert.Equal(300, rock.digPowerMax_);		// the rock row's useTime_
			rock.digPower_ = 20;
			Drop(RockAt[0], RockAt[1], ore);
			stones = Udat.truckStoneNum_;
			rocks = Udat.rock_brokenNum_;
			ores = Apdat.itemData_[ore].haveNum_;
		}, new object[] { "wait 900", "screen", "key fire", "wait 5", "key fire", "wait 5", "key fire", "wait 300", "screen" });
		Assert.Null(Rock());
		Assert.Equal(stones + 4, Udat.truckStoneNum_);	// the rock row's buildStoneNumMin_
		Assert.Equal(rocks + 1, Udat.rock_brokenNum_);
		Assert.Equal(ores + 1, Apdat.itemData_[ore].haveNum_);
		Assert.Contains("さんが岩壁を崩しました!", o);		// the first broken rock's talk, closed by the three fires
		Assert.Contains(Apdat.itemData_[ore].name_ + "を手に入れました", o);
	}

	// the rate per hit in thousandths; the ores GetOreData draws from are the ore rows in typeIndex order
	[Fact]
	public void TheOreRateFallsAsMoreOresAreDugAndTheOresAreTheOreRows() {
		var rates = new List<int>();
		var ores = new List<int>();
		InProcessGame.Play(() => {
			foreach (ItemData d in ItemData.ORE_DATAS) ores.Add(d.id_);
			Human human = new Human();
			int keep = Udat.digItemNum_;
			foreach (int n in new[] { 0, 35, 36, 72, 107, 108, 144, 1000 }) {
				Udat.digItemNum_ = n;
				rates.Add(human.GetGetOreRate());
			}
			Udat.digItemNum_ = keep;
		}, new object[0]);
		Assert.Equal(new[] { 15, 15, 12, 10, 10, 7, 7, 7 }, rates);
		Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12 }, ores);
	}

	[Fact]
	public void AnOreFallsOnTheFloorOfItsChipAndTheNearestUnpickedOneOnTheDiggersFloorIsFound() {
		InProcessGame.Play(() => {
			ItemObj.GetList().RemoveAllElements();
			ItemObj near = Drop(20, 0, 5), far = Drop(30, 0, 6), upstairs = Drop(21, 1, 7);
			Assert.InRange(near.pos_.x_, 20 * 40 + 5, 21 * 40 - 5);
			Assert.InRange(near.pos_.z_, 3, 9);
			Assert.Equal(40f, upstairs.pos_.y_);
			Assert.Equal(new[] { 1, 5 }, new int[] { near.treasureType_, near.treasureDataId_ });
			Human human = new Human();
			human.pos_.Set(21 * 40 + 20, 0, 6);
			Assert.Same(near, Human.GetNearestOreObject(human));
			near.ChangeState(2);
			Assert.Same(far, Human.GetNearestOreObject(human));
			human.address_[1] = 1;
			Assert.Same(upstairs, Human.GetNearestOreObject(human));
			far.ChangeState(2);
			upstairs.ChangeState(2);
			human.address_[1] = 0;
			Assert.Null(Human.GetNearestOreObject(human));
		}, new object[0]);
	}
}
