using java.util;
using data;
using main;

namespace game
{
	public partial class Human
	{
		// ツアー客(businessState_): 帰還判定(SCR_DELETE)と売上加算(TenantBuyCommon の ==1)は同じ客を指す
		public const int BUSINESSSTATE_GO = BUSINESSSTATE_ACTING;
		public const int PLAYING = FLAG_ANIME;					// アニメ再生中(TouchEffect)
		public const int FLAG_STOP = 0x0800;					// 停止待ち中(読む所なし)
		public const int FLAG_ENABLE_SCRIPT = 0x1000;			// AddCommandWaitStop が切り替える(読む所なし)
		public const int FUKIDASHI_ERROR = CF_ID_NOTRETURN;		// 「帰れない…」
		public const int TENANT_ID_HOMEENTRANCE = GOMODE_GO_HOME;	// SetGoTenant の行き先: 建物入口
		public const int TENANT_STATE_WAIT = 0;					// Tenant.STATE_BUILD: 石待ちの建設中
		public const int TENANT_FLAG_POSSIBLE_STOCKSTONE = TenantData.FLAG_STOCKSTONE;
		public const int CLERK_SKILL_STONE = data.ClerkData.SKILL_CARRYSTONE;
		public const int CUSTOMER_MOTIVE_DIDNOTSTAY = MOTIVEID_STORE_OUT;

		//---------------------------------------------
		// 持ち物 item_: 0 なし, ITEM_STONE1..4 石1..4個, ITEM_ORE+id 鉱石
		//---------------------------------------------
		public int GetItem()
		{
			return item_;
		}

		public void SetItem(int item)
		{
			item_ = item;
		}

		public int GetHaveStoneNum()
		{
			return GetStoneNumFromItemId(item_);
		}

		public int GetStoneNumFromItemId(int itemId)
		{
			if (itemId >= ITEM_STONE1 && itemId < ITEM_ORE) {
				return itemId - ITEM_STONE1 + 1;
			}
			return 0;
		}

		// ClerkData.AddBuyMotive と同じく何もしない(motive_ を読む所はない)
		public void AddBuyMotive(int motiveId, int value)
		{
		}

		// 仕事を決める(従業員): できる仕事を WORK_BASEDATA の重みで、方針の仕事はさらに POLICY_TO_WORKDATA の重みを足して選ぶ。
		// できる仕事がなければ入口のあたりで待って、また決める。夜は帰る
		public bool DecideWork()
		{
			// お客さん(事務室で休んだ後など)は TenantUseCommon と同じく次の店へ
			if (objType_ != OBJTYPE_CLERK) {
				AddCommandGoTenant(0);
				return true;
			}
			ClerkData clerk = GetClerkData();
			if (udat_.monthCnt_ >= UserData.CLERK_TIME_STOP_WORK) {
				SetGoHome();
				return false;
			}
			decideVec.RemoveAllElements();
			int total = 0;
			for (int w = 1; w < ClerkData.WORK_BASEDATA.Length; w++) {
				int rate = ClerkData.WORK_BASEDATA[w][1];
				if (ClerkData.POLICY_TO_WORKDATA[clerk.policy_][0] == w) {
					rate += ClerkData.POLICY_TO_WORKDATA[clerk.policy_][1];
				}
				if (rate > 0 && CanWork(w, clerk)) {
					decideVec.AddElement(new int[] { w, rate });
					total += rate;
				}
			}
			int work = ClerkData.WORK_FREE;
			int r = GameUtil.Random(AppData.ClampMin(total, 1));
			for (int i = 0; i < decideVec.Size(); i++) {
				int[] w = (int[])decideVec.ElementAt(i);
				if (r < w[1]) {
					work = w[0];
					break;
				}
				r -= w[1];
			}
			clerk.ChangeWork(work);
			if (work == ClerkData.WORK_CARRYSTONE) {
				AddCommandGoTenant(6);
			} else if (work == ClerkData.WORK_DIG) {
				AddCommandGoTenant(2);
			} else if (work == ClerkData.WORK_BUY) {
				AddCommandGoTenant(0);
			} else if (work == ClerkData.WORK_GREETING) {
				Human customer = null;
				for (int i = 0; customer == null; i++) {
					customer = (Human)udat_.humans_.ElementAt(i);
					customer = customer.objType_ == OBJTYPE_CUSTOMER ? customer : null;
				}
				AddCommandGoMapchip(4, customer.address_[0], customer.address_[1]);
			} else if (work == ClerkData.WORK_CRAFT) {
				AddCommandGoTenant(7);
			} else {
				AddCommandMoveMathRand();
				AddCommandWait(IDLE_WAIT);
				AddCommandDecideWork();
			}
			return true;
		}

		const int IDLE_WAIT = 20;

		// 仕事ができるか: 石運び = 石を待つ建設現場と運べる石、採掘 = 岩壁、買い物 = お店、接客 = 解禁(32)と客、工芸品 = 解禁(64)と作る物と工房
		static bool CanWork(int work, ClerkData clerk)
		{
			if (work == ClerkData.WORK_GREETING) {
				return udat_.ChEventFlg(32) && udat_.GetHumanNum(OBJTYPE_CUSTOMER) > 0;
			}
			if (work == ClerkData.WORK_CRAFT && (!udat_.ChEventFlg(64) || clerk.craft_[ClerkData.CRAFT_DATAID] == ClerkData.CRAFT_DATAIDNONE)) {
				return false;
			}
			bool stone = udat_.truckStoneNum_ > 0;
			bool site = false;
			bool rock = false, store = false, workshop = false;
			for (int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant t = (Tenant)udat_.tenantList_.ElementAt(i);
				TenantData td = t.GetTenantData();
				stone |= t.IsHaveStone();
				if (t.state_ == Tenant.STATE_BUILD) {
					site |= t.stoneNum_ < t.buildStoneNum_;
					continue;
				}
				rock |= td.storeType_ == TenantData.STORETYPE_ROCK;
				store |= td.storeType_ == TenantData.STORETYPE_TENANT;
				workshop |= td.storeType_ == TenantData.STORETYPE_WORKSHOP;
			}
			switch (work) {
			case ClerkData.WORK_CARRYSTONE: return stone && site;
			case ClerkData.WORK_DIG: return rock;
			case ClerkData.WORK_BUY: return store;
			case ClerkData.WORK_CRAFT: return workshop;
			}
			return false;
		}

		// 買う気(0..100): 客はハートの評価、従業員は基本パラメータの評価
		public int GetBuyEva()
		{
			if (objType_ == OBJTYPE_CUSTOMER) {
				return GetCustomerData().GetHeartEva();
			}
			return GameUtil.RateConvert(GetClerkData().GetClerkBPEva(), 0, ClerkData.ACTVALUE_MAX, 0, 100, true);
		}

		// 次のお店へ行く気(0..100): 客の満足度
		public int GetGoNextEva()
		{
			return AppData.Clamp(GetCustomerData().point_[CustomerData.P_SCORE_SUM], 0, 100);
		}

		// 一打ちで鉱石が出る率(千分率): 掘り出した数が増えると下がる。GET_ORERATE {率, この数まで}、最後の段はその先も
		public int GetGetOreRate()
		{
			int i = 0;
			while (i < GET_ORERATE.Length - 1 && udat_.digItemNum_ >= GET_ORERATE[i][1]) {
				i++;
			}
			return GET_ORERATE[i][0];
		}

		// 同じ階に落ちている、まだ拾われていない一番近い鉱石(地面を歩いて行ける物)。なければ null
		public static ItemObj GetNearestOreObject(Human human)
		{
			ItemObj nearest = null;
			float min = float.MaxValue;
			Vector list = ItemObj.GetList();
			for (int i = 0; i < list.Size(); i++) {
				ItemObj item = (ItemObj)list.ElementAt(i);
				float dx = item.pos_.x_ - human.pos_.x_;
				float dz = item.pos_.z_ - human.pos_.z_;
				if (item.state_ != 2 && (int)item.pos_.y_ == human.address_[1] * Camera.TR_H && dx * dx + dz * dz < min) {
					nearest = item;
					min = dx * dx + dz * dz;
				}
			}
			return nearest;
		}

		// 客の袋の大きさ: ハートが多いほど大きい(4段階)
		public static int GetCustomerBagIndex(int heart)
		{
			return GameUtil.RateConvert(heart, 0, 200, 0, CUSTOMER_BAG_NUM - 1, true);
		}

		const int CUSTOMER_BAG_NUM = 4;
	}
}
