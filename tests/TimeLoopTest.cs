using System;
using System.Linq;
using data;
using form;
using game;
using main;
using Xunit;

// What the game screen's time loop hands on: requests that come with the month, the month's income and the customers
// counted for requests, the trade's return. In the in-process game (InProcessGame), one at a time.
[Collection("InProcess")]
public class TimeLoopTest {
	static AppData Apdat { get { return AppData.GetInstance(); } }
	static UserData Udat { get { return UserData.GetInstance(); } }
	static Action Do(Action a) { return a; }


	// the last moment of the month's last week
	static readonly Action MonthEnd = () => { Apdat.save_.ints[3] = UserData.WEEK_NUM - 1; Udat.monthCnt_ = UserData.WEEK_CNT - 1; };

	// the month's end: the requests whose month has come appear, once (the merchant's month has not come)
	[Fact]
	public void RequestsAppearWhenTheirMonthComes() {
		int requests = 0;
		InProcessGame.Play(Do(MonthEnd), "wait 2", Do(() => requests = Udat.stampRequestList_.Size()));
		Assert.Equal(Apdat.stampRequestData_.Length - 1, requests);
		Assert.All(Apdat.stampRequestData_, d => Assert.Equal((d.flag_ & StampRequestData.FLAG_MERCHANT) != 0 ? d.initAppearMonth_ : -1, d.appearMonth_));
	}

	// the ending month's income is kept for the monthly-income requests before its records start again
	[Fact]
	public void TheMonthsIncomeIsCountedBeforeItsRecordsReset() {
		int best = 0;
		InProcessGame.Play(Do(() => Apdat.AddMoney(1234, 0)), Do(MonthEnd), "wait 2",
			Do(() => best = Udat.stamp_data_[StampRequestData.TYPE_MONTH_INCOME]));
		Assert.Equal(1234, best);
	}

	// customers coming in are counted for the customer-number requests
	[Fact]
	public void ArrivingCustomersAreCounted() {
		int counted = 0, customers = 0;
		InProcessGame.Play(Do(() => { Udat.OnEventFlg(UserData.EVENTFLAG_OPEN); Apdat.customerData_[1].ChangeState(CustomerData.STATE_FINDED); }), "wait 130", Do(() => {
			counted = Udat.stamp_data_[StampRequestData.TYPE_CUSTOMERNUM];
			customers = Udat.GetHumanNum(Human.OBJTYPE_CUSTOMER);
		}));
		Assert.True(customers > 0 && counted >= customers);	// some may have gone home already
	}

	// a trade trip's weeks run out: it is over and its return is shown
	[Fact]
	public void TheTradeReturnsWhenItsWeeksAreOver() {
		int running = 1, top = 0;
		InProcessGame.Play(Do(() => {
			int[] t = Udat.tradeData_;
			t[0] = 1; t[2] = 0; t[5] = 1; t[6] = 2;
			t[1] = Apdat.countryData_[0].moveTime_ * UserData.WEEK_CNT - 1;
		}), "wait 2", Do(() => {
			running = Udat.tradeData_[0];
			top = ((SubForm)FormManager.GetInstance().GetTopForm()).type_;
		}));
		Assert.Equal(0, running);
		Assert.Equal(SubForm.TYPE_BUSINESS_TRADE_RETURN, top);
	}

	// a clerk away on a trade trip does not come to work in the morning; the others do
	[Fact]
	public void AClerkAwayTradingDoesNotComeToWork() {
		object away = null, other = null;
		InProcessGame.Play(Do(() => {
			int[] t = Udat.tradeData_;
			t[0] = 1; t[1] = 0; t[2] = 0; t[5] = 1;
			Udat.humans_.RemoveAllElements();			// everyone has gone home
			Udat.monthCnt_ = UserData.WEEK_CNT - 1;		// the night before the next morning
		}), "wait 3", Do(() => {
			away = Udat.GetHuman(Human.OBJTYPE_CLERK, 1);
			other = Udat.GetHuman(Human.OBJTYPE_CLERK, 2);
		}));
		Assert.Null(away);
		Assert.NotNull(other);
	}

	// a power spot lowering upkeep (EFTYPE_COST) takes its percent off its facility's upkeep at the month's end
	[Fact]
	public void APowerSpotLowersItsFacilitysUpkeep() {
		int plain = 0, lowered = 0;
		Tenant t = null;
		PowerSpotData spot = null;
		InProcessGame.Play(Do(() => {
			t = (Tenant)Udat.tenantList_.ElementAt(0);
			t.GetTenantData().upkeep_ += 100;	// taken back below (the data is shared)
			spot = Apdat.powerSpotData_.First(p => p.efType_ == PowerSpotData.EFTYPE_COST);
			MonthEnd();
		}), "wait 2", Do(() => { plain = Udat.priMonthUpKeep_; t.powerSpotList_.AddElement(spot); MonthEnd(); }), "wait 2", Do(() => {
			lowered = Udat.priMonthUpKeep_;
			t.GetTenantData().upkeep_ -= 100;
		}));
		Assert.Equal(plain - (t.GetTenantData().upkeep_ + 100) * spot.efValue_ / 100, lowered);
	}

	// the ship's riders are counted for the customer-number requests when it brings them in the morning
	[Fact]
	public void ShipRidersAreCounted() {
		int counted = -1, customers = 0;
		InProcessGame.Play(Do(() => {
			Udat.OnEventFlg(UserData.EVENTFLAG_OPEN);
			Apdat.customerData_[1].ChangeState(CustomerData.STATE_FINDED);
			VehicleManager.GetInstance().RegistVehicle(VehicleManager.VEHICLEID_SHIP, new int[] { 5, 0 });
			Udat.monthCnt_ = 0;	// the morning
		}), "wait 2", Do(() => {
			counted = Udat.stamp_data_[StampRequestData.TYPE_CUSTOMERNUM];
			customers = Udat.GetHumanNum(Human.OBJTYPE_CUSTOMER);
		}));
		Assert.True(customers > 0);
		Assert.Equal(customers, counted);
	}
}
