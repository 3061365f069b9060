using System;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game
{
	// ゲーム画面: ピラミッド・人の出現・描画
	public partial class UserData
	{
		// 週の中の時刻(monthCnt_): 1週 = WEEK_CNT(trade の日数も tradeData_[1] / WEEK_CNT)。1か月 = WEEK_NUM 週
		public const int WEEK_CNT = 10800;
		public const int WEEK_NUM = 4;
		// 夕方に客は施設を使わなくなり、少しして帰る。夜に従業員は仕事をやめる(Map.SKYIMG_CNT の夕方・夜)
		public const int CUSTOMER_TIME_STOPUSETENANT = 6300;
		public const int CUSTOMER_TIME_RETURN = 7200;
		public const int CLERK_TIME_STOP_WORK = 8100;
		// イベントフラグ: 客がピラミッドに来る(ﾋﾟﾗﾐｯﾄﾞOPEN!)
		public const int EVENTFLAG_OPEN = 8192;
		// 収支記録の種類: 月末の維持費と給料
		public const int RECORD_UPKEEP = 1;
		public const int RECORD_SALARY = 3;
		// トラック(資材置き場)のx: 協会のランクごとに建設地が右へ広がる
		static readonly int[] TRUCK_X = { 24, 26, 28, 30, 33, 36, 40 };

		// 右下の知らせ {0, 種類(0:道具 1:発掘品), 道具の番号, 従業員, 値, 残りフレーム}
		public Vector rbWindows_ = new Vector();
		const int RBWINDOW_TIME = 120;

		// ピラミッドの一番上の階(岩壁は数えない)
		public int GetPyramidTopY()
		{
			int top = 0;
			for (int i = 0; i < tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)tenantList_.ElementAt(i);
				TenantData tenantData = tenant.GetTenantData();
				if (tenantData.storeType_ != TenantData.STORETYPE_ROCK) {
					top = Math.Max(top, tenant.baseAddress_[1] + tenantData.sizeH_ - 1);
				}
			}
			return top;
		}

		// 石販売の依頼に出せる石の数: トラックと石置き場の在庫(依頼を達成すると、ここから取る)
		public int GetPyramidStoneNum()
		{
			int num = truckStoneNum_;
			for (int i = 0; i < tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)tenantList_.ElementAt(i);
				num += tenant.GetTenantData().storeType_ == TenantData.STORETYPE_STOCKSTONE ? tenant.stone_stockNum_ : 0;
			}
			return num;
		}

		// 経路の辺: 同じ階の隣どうし(MC_GROUND、同じ施設の中は MAPCHIP_CONNECTED_TYPE_TENANT も)、できあがった階段(下から上・上から下)、縦に並んだ不思議な扉
		public void Update_nodeEdge()
		{
			Mapchip[][] map = apdat_.mapchip_;
			foreach (Mapchip[] row in map) {
				foreach (Mapchip m in row) {
					m.node_.edgesTo_.RemoveAllElements();
					m.node_.edgesCost_.RemoveAllElements();
					m.node_.edgesType_.RemoveAllElements();
				}
			}
			for (int y = 0; y < map.Length; y++) {
				for (int x = 0; x < map[y].Length; x++) {
					Mapchip m = map[y][x];
					if (!m.isRoute_) {
						continue;
					}
					Mapchip right = Mapchip.GetMapchip(x + 1, y);
					if (right != null && right.isRoute_) {
						int type = MoveNode.MC_GROUND | (m.GetTenant() != null && m.GetTenant() == right.GetTenant() ? Map.MAPCHIP_CONNECTED_TYPE_TENANT : 0);
						AddEdges(m, right, type, MoveNode.ROUTECOST_GROUND, type, MoveNode.ROUTECOST_GROUND);
					}
					Stair stair = m.GetStair();
					if (stair != null && stair.mapchips_[0] == m && stair.state_ != Stair.STATE_BUILD) {
						Mapchip up = Mapchip.GetMapchip(x + Tenant.STAIR_TO[0][0], y + Tenant.STAIR_TO[0][1]);
						int inversion = stair.frame_ == 1 ? MoveNode.MC_INVERSION : 0;
						if (up != null && up.isRoute_) {
							AddEdges(m, up, MoveNode.MC_STAIR00_UP | inversion, MoveNode.ROUTECOST_STAIR00_UP,
								MoveNode.MC_STAIR00_DOWN | inversion, MoveNode.ROUTECOST_STAIR00_DOWN);
						}
					}
					Mapchip above = Mapchip.GetMapchip(x, y + 1);
					if (m.GetTenant() != null && m.GetTenant().elevator_ != null && above != null && above.GetTenant() != null && above.GetTenant().elevator_ != null) {
						int type = MoveNode.MC_ELEVATOR | MoveNode.MC_ELEVATOR_IN | MoveNode.MC_ELEVATOR_OUT;
						AddEdges(m, above, type, MoveNode.ROUTECOST_ELEVATOR00, type, MoveNode.ROUTECOST_ELEVATOR00);
					}
				}
			}
			RouteSearch.GetInstance().SetTenantRoute();	// 入口から行ける施設(Tenant.FLAG_ACCESS)
		}

		static void AddEdges(Mapchip a, Mapchip b, int typeAB, int costAB, int typeBA, int costBA)
		{
			a.node_.edgesTo_.AddElement(b.node_);
			a.node_.edgesCost_.AddElement(new JInteger(costAB));
			a.node_.edgesType_.AddElement(new JInteger(typeAB));
			b.node_.edgesTo_.AddElement(a.node_);
			b.node_.edgesCost_.AddElement(new JInteger(costBA));
			b.node_.edgesType_.AddElement(new JInteger(typeBA));
		}

		// トラックをランクの位置へ(建設地が広がる)。広がった所は画面に示す
		public void UpdateTruck()
		{
			int x = TRUCK_X[AppData.Clamp(pyramidRank_, 0, TRUCK_X.Length - 1)];
			if (truckAddress_[0] >= x) {
				return;
			}
			truckAddress_[0] = x;
			Tenant.Update_outTriangle();
			Update_nodeEdge();
			apdat_.frmGame_.drawsNewSpaceRect_ = true;
			apdat_.frmGame_.SetAllDraw();
		}

		// 種類ごとの置ける数 = 持っている数 - 置いた数
		public void UpdateCapstoneSetableNum()
		{
			for (int i = 0; i < capStoneSetableNum.Length; i++) {
				capStoneSetableNum[i] = capstoneHaveNum_[i];
			}
			for (int i = 0; i < capStoneList_.Size(); i++) {
				int[] capStone = (int[])capStoneList_.ElementAt(i);
				capStoneSetableNum[capStone[2]] = AppData.ClampMin(capStoneSetableNum[capStone[2]] - 1, 0);
			}
		}

		// スクリーン座標(x, y)が置いたキャップストーン {x, y, 種類(幅-1)} の上か
		public bool ChHitCapstone(int x, int y, int[] capStone)
		{
			int[] spos = Map.MAPCHIP_SPOS[capStone[1]][capStone[0]];
			return x >= spos[0] && x < spos[0] + (capStone[2] + 1) * Camera.T_W && y >= spos[1] && y < spos[1] + Camera.TR_H;
		}

		// まだ来ない客のうち、国と出現条件(ﾋﾟﾗﾐｯﾄﾞの魅力・条件スクリプト)を満たした客が来るようになる
		public void ChCustomerAppear()
		{
			foreach (CustomerData customer in apdat_.customerData_) {
				if (customer.state_ == CustomerData.STATE_FINDED
					|| BitUtil.Check(customer.flag_, CustomerData.FLAG_NOT_APPEAR | CustomerData.FLAG_GETCUSTOMER_EVENT)) {
					continue;
				}
				if (customer.fromCountry_ != CustomerData.FROMCOUNTRY_NONE
					&& apdat_.countryData_[customer.fromCountry_].state_ != CountryData.STATE_FINDED) {
					continue;
				}
				if (dispPyramidParam_[0] < customer.needPyramidCharm_ || !apdat_.CheckTermScript(customer.termsScript_appear)) {
					continue;
				}
				customer.ChangeState(CustomerData.STATE_FINDED);
				apdat_.AddPopupMessage(11, customer.name_);
			}
		}

		// 来る客を1人決める {種類, データ}。いなければ null(flag: 今ピラミッドにいる客も選ぶ)
		public int[] SetAppearCharaTypeAndDataId(int mode, bool flag)
		{
			Vector list = new Vector();
			foreach (CustomerData customer in apdat_.customerData_) {
				if (customer.state_ == CustomerData.STATE_FINDED && !BitUtil.Check(customer.flag_, CustomerData.FLAG_NOT_APPEAR)
					&& (flag || GetHuman(Human.OBJTYPE_CUSTOMER, customer.id_) == null)) {
					list.AddElement(customer);
				}
			}
			if (list.Size() == 0) {
				return null;
			}
			CustomerData c = (CustomerData)list.ElementAt(GameUtil.Random(list.Size()));
			return new int[] { Human.OBJTYPE_CUSTOMER, c.id_ };
		}

		// 人を作る(まだマップにいない)
		public Human AppearHuman(int uid, int objType, int dataId)
		{
			Human human = new Human();
			human.Init(uid, new int[] { objType, dataId, Human.BUSINESSSTATE_NONE, 0 });
			human.bodyImg_ = objType == Human.OBJTYPE_CLERK ? apdat_.clerkData_[dataId].imgId_ : apdat_.customerData_[dataId].imgId_;
			return human;
		}

		// 来たときの状態: 買い物の記録を空に、従業員は仕事を決めに
		public void SetAppearParam(Human human)
		{
			human.ResetBuyData();
			human.useTenantCommonFloor_ = 0;
			human.SetItem(0);
			if (human.objType_ == Human.OBJTYPE_CLERK) {
				human.GetClerkData().ChangeWork(ClerkData.WORK_FREE);
				human.AddCommandDecideWork();
			}
		}

		// 入口から入ってくる(wait フレーム後)。入口がなければ来ない
		public bool EnterHuman(Human human, int wait)
		{
			Tenant entrance = null;
			for (int i = 0; i < tenantList_.Size() && entrance == null; i++) {
				Tenant t = (Tenant)tenantList_.ElementAt(i);
				if (BitUtil.Check(t.GetTenantData().flag_, TenantData.FLAG_ENTRANCE)) {
					entrance = t;
				}
			}
			if (entrance == null) {
				return false;
			}
			Camera.ConvertAddressToGlobal(entrance.baseAddress_, human.pos_);
			human.pos_.x_ += Camera.T_W / 2;
			Camera.ConvertGlobalToAddress(human.pos_, human.address_);
			Camera.ConvertGlobalToScreen(human.pos_, human.screen_pos_);
			if (wait > 0) {
				human.flag_ = BitUtil.On(human.flag_, Human.FLAG_NOTDISP);
				human.AddCommandWait(wait);
				human.AddCommandFlagOff(Human.FLAG_NOTDISP);
			}
			human.AddCommandEntranceIn();
			if (human.objType_ == Human.OBJTYPE_CUSTOMER) {
				human.AddCommandGoTenant(0);
			}
			SetAppearParam(human);
			humans_.AddElement(human);
			return true;
		}

		public Human GetHuman(int objType, int dataId)
		{
			for (int i = 0; i < humans_.Size(); i++) {
				Human human = (Human)humans_.ElementAt(i);
				if (human.objType_ == objType && human.dataId_ == dataId) {
					return human;
				}
			}
			return null;
		}

		public int GetHumanNum(int objType)
		{
			int num = 0;
			for (int i = 0; i < humans_.Size(); i++) {
				if (((Human)humans_.ElementAt(i)).objType_ == objType) {
					num++;
				}
			}
			return num;
		}

		//---------------------------------------------
		// 右下の知らせ: 従業員が道具を使えるようになった、発掘品を見つけた
		//---------------------------------------------
		public void RegistRBWindow(int[] data)
		{
			int[] w = new int[6];
			Array.Copy(data, w, data.Length);
			w[5] = RBWINDOW_TIME;
			rbWindows_.AddElement(w);
		}

		public void UpdateRBWindow()
		{
			if (rbWindows_.Size() > 0 && --((int[])rbWindows_.ElementAt(0))[5] <= 0) {
				rbWindows_.RemoveElementAt(0);
			}
		}

		public void DrawRBWindow(Graphics g, int bottom)
		{
			if (rbWindows_.Size() == 0) {
				return;
			}
			int[] w = (int[])rbWindows_.ElementAt(0);
			string clerk = apdat_.clerkData_[w[3]].name_;
			string text = w[1] == 0
				? AppData.LT("<0>さんが", clerk) + AppData.LT(ClerkData.SKILLOBJ_NAME[w[2]]) + AppData.LT("を使えるようになりました")
				: AppData.LT("<0>さんが", clerk) + AppData.LT(apdat_.itemData_[w[4]].name_) + AppData.LT("を見つけました");
			apdat_.DrawBox(g, 40, bottom - 40, 238, bottom - 4, true);
			g.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			g.DrawString(text, 44, bottom - 34);
		}

		//---------------------------------------------
		// 右上の情報: 日付(年・月・週)と所持金。flag: メニューの上(背景の帯も描く)
		//---------------------------------------------
		public void Draw_rightTopCommonInfo(Graphics g, int x, int y, bool flag)
		{
			if (apdat_.save_ == null) return;	// タイトルのスロットメニュー(ゲームがまだない)
			int ox = x - g.GetOriginX();
			int oy = y - g.GetOriginY();
			surface.GameView view = surface.GameView.GetInstance();
			int right = ox + view.GetGameWidth() - view.GetSideSoftWidth() - 4;
			if (flag) {
				g.DrawScaledImage(apdat_.resCom_.img[AppData.RESCOM_IMG_WND_M_PYRAMIDBAR], right - 150, oy, 154, 22, 0, 0, 1, 22);
			}
			apdat_.DrawSeb(g, right - 146, oy + 4, apdat_.resCom_.seb[SEB_SEASON], apdat_.resCom_.img[AppData.RESCOM_IMG_WND_T_SUN], apdat_.GetSeason());
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(AppData.LT("<0>年", apdat_.save_.ints[1] + 1) + AppData.LT("<0>月", apdat_.save_.ints[2] + 1)
				+ AppData.LT("<0>週", apdat_.save_.ints[3] + 1), right - 130, oy + 4);
			g.DrawString(form.MyFormBase.YEN(apdat_.save_.lngs[0]), right, oy + 4, 4);
		}

		const int SEB_SEASON = 40;
	}
}
