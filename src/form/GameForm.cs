namespace form {
	using java.lang;
	using kairo.unity.graphics;
	using kairo.unity.m3d4.util3d;
	using kairo.unity.surface;
	using kairo.unity.ui;
	using kairo.unity.util;
	using data;
	using game;
	using main;
	using surface;

	// ゲーム画面(フォーム9)
	public class GameForm : MyFormBase {

		// マップ表示と上下のバーの大きさ
		public const int VIEW_W = 240;
		public const int VIEW_H = 218;
		public const int BOTTOM_INFO_BAR = 22;
		public const int TOP_BAR = 22;

		// ソフトラベル {左, 右}: [0] 通常, [1] 配置中
		public static readonly int[][] softLabels_ = { new int[]{ 1, 0 }, new int[]{ 0, 3 } };

		// タッチ: マップチップ(値 = アドレス)、メニューボタン
		const int TOUCH_MAPCHIP = 100;
		const int TOUCH_MENU = 101;
		const int ADDRESS_UNIT = 1000;
		const int EVENT_OPENING = 1;

		// 1フレームで進む時刻(速度設定で倍)
		const int TIME_ADD = 30;
		// 客が来る間隔(フレーム)と最大人数
		const int CUSTOMER_APPEAR_CNT = 60;
		const int CUSTOMER_MAX = 12;
		// 満月の週、UFOの来る率・落ちる率(%)、営業期間(年)
		const int FULLMOON_WEEK = UserData.WEEK_NUM - 1;
		const int UFO_RATE = 20;
		const int UFO_FALL_RATE = 30;
		const int BUSINESS_YEARS = 20;
		// ストーリーの満月イベントと営業終了イベント
		const int EVENT_FULLMOON = 90;
		const int EVENT_BUSINESS_END = 6;

		// 0:通常 1:建設 6:セール 7:リニューアル(一覧から戻る前に設定される)
		public int state_;

		// 拡大率(%)
		public float scale_ = 100;

		public Vector3D touchCameraSpeed_ = new Vector3D();
		public bool trackingFocus_;
		public bool touchBuildDrag_;
		public bool drawsNewSpaceRect_;

		// 上のバーに描いた値(-1:描き直す)
		public int offYear_ = -1, offMonth_ = -1, offHour_ = -1, offMoney_ = -1, offSeason_ = -1;

		// 次の描画でマップ全体を描き直す
		public bool allDraw_ = true;
		internal Offscreen offscreen_;

		// 配置中にカーソルに付いてくる建物
		internal data.TenantData buildTenant_;

		UserData udat_;
		Camera camera_;
		int customerCnt_;

		public GameForm() : base(9) {}

		public override bool Init() {
			base.Init();
			udat_ = UserData.GetInstance();
			camera_ = Camera.GetInstance();
			Map.GetInstance().Setup();
			Human.SetTenantUsePosData();	// 施設の中の人の位置
			Camera.SetDrawCenter(0, TOP_BAR, VIEW_W, VIEW_H);
			customerCnt_ = 0;
			buildTenant_ = null;
			SetStateSoftLabel();
			ResetOffscreen();
			PlayMainBGM();
			return true;
		}

		public override bool Resume() {
			SetStateSoftLabel();
			SetAllDraw();
			return true;
		}

		public override bool Update() {
			base.Update();
			// 新規ゲームはオープニングから
			if(!apdat_.CheckAlreadyEvent(EVENT_OPENING)) {
				apdat_.ExecEvent(EVENT_OPENING);
				return true;
			}
			if(state_ == 0 && apdat_.IsPushSoftLabel(softLabels_[0][0])) {
				OpenMainMenu();
				return true;
			}
			// 配置中は「戻る」で通常に戻る
			if(state_ != 0) {
				TenantData.UpdateHelpMsg();
				if(apdat_.IsPushSoftLabel(softLabels_[1][1])) {
					EndPlacing();
					return true;
				}
			}
			UpdateTime();
			camera_.Update_pos();
			UpdateHumans();
			VehicleManager.GetInstance().Update();
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)udat_.tenantList_.ElementAt(i);
				tenant.Update();
			}
			udat_.UpdateRBWindow();
			apdat_.UpdateEffect();
			apdat_.UpdatePopupMessage();
			if(canvas_.CheckKeyPulse(Canvas.fire)) {
				if(state_ == 0) OpenSelected();
				else Decide(new int[] { Camera.camera_address[0], Camera.camera_address[1] });
			}
			return true;
		}

		//---------------------------------------------------------- 時間
		// 時刻を進める(1週 = UserData.WEEK_CNT)
		void UpdateTime() {
			// 朝: 従業員が来る。営業中なら絨毯と船が客を運ぶ
			if(udat_.monthCnt_ == 0) {
				AppearClerks();
				if(udat_.ChEventFlg(UserData.EVENTFLAG_OPEN)) {
					VehicleManager.GetInstance().Start_vehicle();
				}
			}
			int add = apdat_.save_.ints[13] == 1 ? TIME_ADD * 2 : TIME_ADD;
			udat_.monthCnt_ += add;
			if(udat_.monthCnt_ >= UserData.CLERK_TIME_STOP_WORK && udat_.monthCnt_ - add < UserData.CLERK_TIME_STOP_WORK) {
				FullMoonNight();
			}
			// 貿易は国の moveTime_ 週で帰ってくる
			if(udat_.tradeData_[0] == 1 && (udat_.tradeData_[1] += add) / UserData.WEEK_CNT >= apdat_.countryData_[udat_.tradeData_[2]].moveTime_) {
				udat_.tradeData_[0] = 0;
				Push(new SubForm(SubForm.TYPE_BUSINESS_TRADE_RETURN));
			}
			bool newWeek = udat_.monthCnt_ >= UserData.WEEK_CNT;
			if(newWeek) {
				udat_.monthCnt_ = 0;
				NextWeek();
			}
			apdat_.save_.ints[4] = udat_.monthCnt_ * AppData.WEEK_TIME / UserData.WEEK_CNT;
			UpdateDelayEvents(newWeek);
			// 営業中の昼間は客が来る
			if(udat_.ChEventFlg(UserData.EVENTFLAG_OPEN) && udat_.monthCnt_ < UserData.CUSTOMER_TIME_STOPUSETENANT) {
				if(++customerCnt_ >= CUSTOMER_APPEAR_CNT) {
					customerCnt_ = 0;
					AppearTour();
					AppearCustomer();
				}
			}
			RunTermEvents();
		}

		// 満月の週の夕方: 登場待ちの従業員が来るか、魅力・Pﾊﾟﾜｰが上がるか、UFOが来る
		void FullMoonNight() {
			if(apdat_.save_.ints[3] != FULLMOON_WEEK || !apdat_.CheckAlreadyEvent(EVENT_FULLMOON)) {
				return;
			}
			for(int i = 0; i < apdat_.clerkData_.Length; i++) {
				if(apdat_.clerkData_[i].state_ == ClerkData.STATE_UNFINDED_BLIST) {
					SubForm appear = new SubForm(SubForm.TYPE_EVENT_CLERK_APPEAR);
					appear.value1_ = 2;
					appear.clerkData_ = apdat_.clerkData_[i];
					Push(appear);
					SubForm join = new SubForm(SubForm.TYPE_GET_OBJ);
					join.getObjType_ = 4;
					join.getObjValue_ = i;
					Push(join);
					return;
				}
			}
			SubForm moon = new SubForm(SubForm.TYPE_FULLMOON);
			moon.value1_ = GameUtil.Random(100) < UFO_RATE ? 1 : 0;
			Push(moon);
			if(moon.value1_ == 1) {
				java.util.Vector items = new java.util.Vector();
				foreach(ItemData item in apdat_.itemData_) {
					if(item.ufoItemIndex_ > 0) items.AddElement(item);
				}
				SubForm ufo = new SubForm(GameUtil.Random(100) < UFO_FALL_RATE ? SubForm.TYPE_UFO_FALL : SubForm.TYPE_UFO);
				ufo.value1_ = ((ItemData)items.ElementAt(GameUtil.Random(items.Size()))).id_;
				Push(ufo);
			}
		}

		// 条件を満たしたイベント(TYPE_SYSTEM 以外)を一度だけ実行する
		void RunTermEvents() {
			foreach(EventData e in apdat_.eventData_) {
				if(e.type_ != EventData.TYPE_SYSTEM && !apdat_.CheckAlreadyEvent(e.id_) && apdat_.CheckTermScript(e.termsScript_)) {
					apdat_.ExecEvent(e.id_);
					return;
				}
			}
		}

		void NextWeek() {
			apdat_.save_.ints[3]++;
			if(apdat_.save_.ints[3] >= UserData.WEEK_NUM) {
				apdat_.save_.ints[3] = 0;
				NextMonth();
			}
			for(int i = 0; i < apdat_.clerkData_.Length; i++) {
				if(apdat_.clerkData_[i].state_ == ClerkData.STATE_FINDED) {
					apdat_.clerkData_[i].Update_business();
				}
			}
			for(int i = 0; i < udat_.businessClerkPupTimeWeek_.Length; i++) {
				udat_.businessClerkPupTimeWeek_[i] = AppData.ClampMin(udat_.businessClerkPupTimeWeek_[i] - 1, 0);
			}
			bool stairBuilt = false;
			for(int i = 0; i < udat_.stairList_.Size(); i++) {
				Stair stair = (Stair)udat_.stairList_.ElementAt(i);
				int state = stair.state_;
				stair.Update();
				stairBuilt |= state != stair.state_;
			}
			if(stairBuilt) {
				udat_.Update_nodeEdge();
			}
			// セールを終え、工事を進める
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)udat_.tenantList_.ElementAt(i);
				tenant.saleState_ = 0;
				if(tenant.UpdateBuild()) {
					Built(tenant);
				}
			}
			udat_.ChCustomerAppear();
			SetAllDraw();
		}

		// 月末: 維持費と給料を払い、新しい月の記録を空にする
		void NextMonth() {
			udat_.ChStampParam(StampRequestData.TYPE_MONTH_INCOME, null);
			int upkeep = 0;
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)udat_.tenantList_.ElementAt(i);
				if(tenant.state_ != Tenant.STATE_BUILD) {
					// EFTYPE_COST のパワースポットは維持費を efValue_ % 下げる
					int rate = 100;
					for(int j = 0; j < tenant.powerSpotList_.Size(); j++) {
						PowerSpotData spot = (PowerSpotData)tenant.powerSpotList_.ElementAt(j);
						rate -= spot.efType_ == PowerSpotData.EFTYPE_COST ? spot.efValue_ : 0;
					}
					upkeep += tenant.GetTenantData().upkeep_ * rate / 100;
				}
			}
			int salary = 0;
			for(int i = 0; i < apdat_.clerkData_.Length; i++) {
				if(apdat_.clerkData_[i].state_ == ClerkData.STATE_FINDED) {
					salary += apdat_.clerkData_[i].GetSalary();
				}
			}
			apdat_.SubMoney(upkeep, UserData.RECORD_UPKEEP);
			apdat_.SubMoney(salary, UserData.RECORD_SALARY);
			udat_.priMonthUpKeep_ = upkeep + salary;
			apdat_.save_.ints[2]++;
			if(apdat_.save_.ints[2] >= 12) {
				apdat_.save_.ints[2] = 0;
				apdat_.save_.ints[1]++;
			}
			int month = apdat_.save_.ints[2];
			foreach(int[] r in udat_.records_[month]) {
				r[0] = r[1] = 0;
			}
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				int[] r = ((Tenant)udat_.tenantList_.ElementAt(i)).records_[month];
				r[0] = r[1] = 0;
			}
			int now = apdat_.save_.ints[1] * 12 + month;
			// 期限(Request.pubData_)の過ぎた依頼を外す
			for(int i = udat_.stampRequestList_.Size() - 1; i >= 0; i--) {
				Request r = (Request)udat_.stampRequestList_.ElementAt(i);
				if(r.pubData_ >= 0 && r.pubData_ < now) {
					udat_.stampRequestList_.RemoveElementAt(i);
				}
			}
			AppearRequests(now);
			// 営業期間の終わり: ｸﾘｱﾎﾟｲﾝﾄ画面(一度だけ)
			if(apdat_.save_.ints[1] >= BUSINESS_YEARS && !apdat_.CheckAlreadyEvent(EVENT_BUSINESS_END)) {
				Push(new SubForm(16));
			}
			if(udat_.chClerkRoomMonth_ > 0 && --udat_.chClerkRoomMonth_ == 0) {
				AssignClerkRooms();
			}
		}

		// 雇ってしばらくしたら、部屋のない従業員を空いた従業員部屋に入れる
		void AssignClerkRooms() {
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant room = (Tenant)udat_.tenantList_.ElementAt(i);
				ClerkData clerk = System.Array.Find(apdat_.clerkData_, c => c.state_ == ClerkData.STATE_FINDED && c.GetClerkRoom() == null);
				if(clerk != null && room.GetTenantData().storeType_ == TenantData.STORETYPE_CLERKROOM && room.state_ != Tenant.STATE_BUILD && room.GetUserClerk() == null) {
					ClerkData.RegistClerkRoom(clerk, room);
					apdat_.ExecEvent(16, clerk.name_, null);
				}
			}
		}

		// 依頼は appearMonth_ の月に条件を満たせば来る。商人は APPEAR_MONTH_TERM か月ごと
		void AppearRequests(int now) {
			foreach(StampRequestData d in apdat_.stampRequestData_) {
				Request r = d.appearMonth_ < 0 || now < d.appearMonth_ || !apdat_.CheckTermScript(d.termsScript_) ? null : Request.CreateStampRequest(d);
				if(r == null) {
					continue;	// まだか、商人に頼む物がない(翌月また)
				}
				udat_.stampRequestList_.AddElement(r);
				if(d.state_ == StampRequestData.STATE_UNFINDED) {
					d.ChangeState(StampRequestData.STATE_FINDED);
				}
				d.appearMonth_ = BitUtil.Check(d.flag_, StampRequestData.FLAG_MERCHANT) ? now + StampRequestData.APPEAR_MONTH_TERM : -1;
			}
			udat_.Update_requestAchive();
		}

		// スクリプトの遅延(命令6): 週数を待ち、その時刻に続きを実行する
		void UpdateDelayEvents(bool newWeek) {
			for(int i = 0; i < apdat_.delayEvents_.Size(); i++) {
				DelayEvent e = (DelayEvent)apdat_.delayEvents_.ElementAt(i);
				if(newWeek && e.wait_ > 0) {
					e.wait_--;
				}
				if(e.wait_ > 0 || apdat_.save_.ints[4] < e.hour_) {
					continue;
				}
				apdat_.delayEvents_.RemoveElementAt(i--);
				apdat_.ExecuteScript(apdat_.GetDelayScript(e.delayId_), true, e.args_, e.argi_, e.line_);
			}
		}

		//---------------------------------------------------------- 人
		// 朝、従業員が入口から出勤する
		void AppearClerks() {
			int wait = 0;
			for(int i = 0; i < apdat_.clerkData_.Length; i++) {
				ClerkData clerk = apdat_.clerkData_[i];
				// 貿易に出ている従業員は帰るまで来ない
				if(clerk.state_ != ClerkData.STATE_FINDED || udat_.GetHuman(Human.OBJTYPE_CLERK, clerk.id_) != null
				   || (udat_.tradeData_[0] == 1 && udat_.tradeData_[5] == clerk.id_)) {
					continue;
				}
				Human human = udat_.AppearHuman(Human.GetHumanUniqueId(), Human.OBJTYPE_CLERK, clerk.id_);
				if(udat_.EnterHuman(human, wait)) {
					wait += 20;
				}
			}
		}

		void AppearCustomer() {
			if(udat_.GetHumanNum(Human.OBJTYPE_CUSTOMER) >= CUSTOMER_MAX) {
				return;
			}
			int[] chara = udat_.SetAppearCharaTypeAndDataId(0, false);
			if(chara == null) {
				return;
			}
			Human human = udat_.AppearHuman(Human.GetHumanUniqueId(), chara[0], chara[1]);
			if(udat_.EnterHuman(human, 0)) {
				human.GetCustomerData().AddSatisfactPoint(CustomerData.SATISFACT_VISIT, 0);
				udat_.ChStampParam(StampRequestData.TYPE_CUSTOMERNUM, human);
			}
		}

		// ツアー(経営計画)の客をまとめて来させる。最後の客が帰ると終わる
		const int TOUR_NUM = 5;	// 仮の値: ツアーの客の数
		const int BUSINESSTYPE_TOUR = 9;
		void AppearTour() {
			for(int i = 0; i < udat_.businessList_.Size(); i++) {
				BusinessData tour = (BusinessData)udat_.businessList_.ElementAt(i);
				for(; tour.type_ == BUSINESSTYPE_TOUR && tour.appearNum_ < TOUR_NUM; tour.appearNum_++) {
					Human human = udat_.AppearHuman(Human.GetHumanUniqueId(), Human.OBJTYPE_CUSTOMER, tour.dataId_);
					human.businessState_ = Human.BUSINESSSTATE_GO;
					human.businessDataId_ = tour.id_;
					udat_.EnterHuman(human, tour.appearNum_ * 20);
					human.GetCustomerData().AddSatisfactPoint(CustomerData.SATISFACT_VISIT, 0);
				}
			}
		}

		// マップ上の人(絨毯・船の客もいっしょに動く)
		void UpdateHumans() {
			for(int i = 0; i < udat_.humans_.Size(); i++) {
				Human human = (Human)udat_.humans_.ElementAt(i);
				if(!BitUtil.Check(human.flag_, Human.FLAG_NOTDISP)) {
					human.Control();
				}
				if(human.Update()) {
					udat_.humans_.RemoveElement(human);
					i--;
				}
			}
		}

		//---------------------------------------------------------- キー・タッチ
		void OpenMainMenu() {
			Push(new SubForm(2, 4, TOP_BAR + 4));
		}

		// 決定: カーソルの人か施設の情報、なければメインメニュー
		void OpenSelected() {
			SubForm f = null;
			bool shown = camera_.cursorCnt_ < Camera.CURSOR_MAX;
			Human human = shown && udat_.humans_.IndexOf(camera_.subHuman_) >= 0 ? camera_.subHuman_ : null;
			Tenant tenant = shown ? camera_.subTenant_ : null;
			if(human != null) {
				if(human.objType_ == Human.OBJTYPE_CLERK) {
					f = new SubForm(25);
					f.clerkData_ = human.GetClerkData();
				} else {
					f = new SubForm(24);
					f.customerData_ = human.GetCustomerData();
				}
			} else if(tenant != null && TenantData.IsDispInfoTenant(tenant.GetTenantData())) {
				f = new SubForm(tenant.GetTenantData().storeType_ == TenantData.STORETYPE_CLERKROOM ? SubForm.TYPE_TENANT_INFO_CLERKROOM : SubForm.TYPE_TENANT_INFO);
				f.tenant_ = tenant;
				f.tenantData_ = tenant.GetTenantData();
			}
			if(f == null) {
				OpenMainMenu();
				return;
			}
			f.isFromMainWindow_ = true;
			Push(f);
		}

		// マップチップをタッチするとそこへカーソル、もう一度で決定
		public override bool OnTouchEvent(TouchEvent e) {
			TouchComponent c = e.component;
			if(e.type != 5) {
				return false;
			}
			if(c.id == TOUCH_MENU) {
				if(state_ == 0) OpenMainMenu();
				return false;
			}
			if(c.id != TOUCH_MAPCHIP) {
				return true;
			}
			int[] address = { (int)c.value % ADDRESS_UNIT, (int)c.value / ADDRESS_UNIT };
			if(address[0] == Camera.camera_address[0] && address[1] == Camera.camera_address[1] && camera_.cursorCnt_ < Camera.CURSOR_MAX) {
				canvas_.KeyClick(Canvas.fire);
				return false;
			}
			// チップを中心にしてカーソルを置く
			camera_.subHuman_ = null;
			camera_.subTenant_ = null;
			int[] spos = Map.MAPCHIP_SPOS[address[1]][address[0]];
			Camera.cursor_pos.Set(spos[0] + Camera.T_W / 2, spos[1] + Camera.TR_H / 2, 0);
			Camera.pos.Set(Camera.cursor_pos);
			camera_.cursorCnt_ = 0;
			return false;
		}

		//---------------------------------------------------------- 描画
		public override void Draw(Graphics g) {
			base.Draw(g);
			DrawMap(g);
			DrawTopBar(g);
			if(udat_.dispBtmBar_ && state_ == 0) {
				DrawBtmBar(g);
			}
			if(state_ != 0) {
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(LT(TenantData.tbmode_helpMsg), 120, view_.GetGameHeight() - BOTTOM_INFO_BAR + 4, 2);
			}
			udat_.DrawRBWindow(g, view_.GetGameHeight() - BOTTOM_INFO_BAR);
			apdat_.DrawPopupMessage(g, view_.GetGameHeight() - BOTTOM_INFO_BAR);
		}

		// マップ: 地面と外周はオフスクリーンから、建物・人・乗り物はZソートで
		void DrawMap(Graphics g) {
			if(offscreen_ == null || allDraw_) {
				if(offscreen_ != null) offscreen_.Dispose();
				offscreen_ = Offscreen.CreateOffscreen(null, RenderMap, MapLayout, 0);
				allDraw_ = false;
			}
			g.ClipRect(0, TOP_BAR, VIEW_W, view_.GetGameHeight() - TOP_BAR, true);
			g.DrawImage(apdat_.resCom_.img[RESCOM_IMG_SKY + SkyIndex()], 0, TOP_BAR);
			int[] cpos = new int[2];
			Camera.ConvertScreenToCamera(0, apdat_.mapchip_.Length * Camera.TR_H, cpos);
			g.DrawImage(offscreen_.Image, cpos[0], cpos[1]);
			apdat_.gameObjectSize_[3] = 0;
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				((Tenant)udat_.tenantList_.ElementAt(i)).Draw(g, i);
			}
			for(int i = 0; i < udat_.stairList_.Size(); i++) {
				((Stair)udat_.stairList_.ElementAt(i)).Draw(g, i);
			}
			// キャップストーン {x, y, 種類}: 種類がフレーム
			for(int i = 0; i < udat_.capStoneList_.Size(); i++) {
				int[] c = (int[])udat_.capStoneList_.ElementAt(i);
				Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[c[1]][c[0]], cpos);
				apdat_.InsertGameObject(3, 1, i, cpos[1] - Camera.TR_H + AppData.DEPTH_OFF[0], TenantData.tenantData_capStone.img_, TenantData.tenantData_capStone.seb_, c[2], cpos[0], cpos[1] - Camera.TR_H);
			}
			for(int i = 0; i < udat_.humans_.Size(); i++) {
				((Human)udat_.humans_.ElementAt(i)).Draw(g, i);
			}
			VehicleManager.GetInstance().Draw_magicCarpet(g);
			VehicleManager.GetInstance().Draw_ship(g);
			if(buildTenant_ != null && state_ == 1) {
				Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[Camera.camera_address[1]][Camera.camera_address[0]], cpos);
				for(int y = 0; y < buildTenant_.sizeH_; y++) {
					for(int x = 0; x < buildTenant_.sizeW_; x++) {
						apdat_.InsertGameObject(3, 13, 0, cpos[1] + 1, 0, 0, 0, cpos[0] + x * Camera.T_W, cpos[1] - (y + 1) * Camera.TR_H);
					}
				}
			}
			apdat_.Zsort(3);
			apdat_.DrawZSortObjects(g, 3);
			apdat_.DrawEffect(g);
			camera_.Draw_cameraPos(g);
			g.PopClip();
			if(apdat_.IsTopForm(this)) {
				AddMapTouch(g);
			}
		}

		// オフスクリーンにマップ全体(地面とピラミッドの外周)を描く
		bool RenderMap(Graphics g, Offscreen o) {
			Mapchip[][] map = apdat_.mapchip_;
			for(int y = 0; y < map.Length; y++) {
				for(int x = 0; x < map[y].Length; x++) {
					Mapchip m = map[y][x];
					int dx = x * Camera.T_W;
					int dy = (map.Length - 1 - y) * Camera.TR_H;
					if(y == 0) {
						g.DrawImage(apdat_.resComT_.img[RESCOMT_IMG_GROUND], dx, dy + Camera.T_H);
					}
					for(int d = 0; d < m.outTriangle_.Length; d++) {
						if(m.outTriangle_[d] != Mapchip.OUTTRI_NOTHING) {
							apdat_.DrawSeb(g, dx, dy, apdat_.resComT_.seb[Mapchip.GetOutTriSeb(d, m.outTriangle_[d])], apdat_.resComT_.img[RESCOMT_IMG_OUTTRI], Mapchip.GetOutTriFrame(d, m.outTriangle_[d]));
						}
					}
				}
			}
			return true;
		}

		void MapLayout(out int width, out int height, out Image.Format format, out Image.Filter filter) {
			width = apdat_.mapchip_[0].Length * Camera.T_W;
			height = apdat_.mapchip_.Length * Camera.TR_H;
			format = Image.Format.RGB_OPAQUE;
			filter = Image.Filter.NEAREST;
		}

		// 時刻による空の画像(Map.SKYIMG_CNT)
		int SkyIndex() {
			int n = 0;
			for(int i = 0; i < Map.SKYIMG_CNT.Length; i++) {
				if(udat_.monthCnt_ >= Map.SKYIMG_CNT[i]) n = i;
			}
			return n;
		}

		// 画面内のマップチップをタッチできるようにする
		void AddMapTouch(Graphics g) {
			int[] cpos = new int[2];
			int bottom = view_.GetGameHeight() - BOTTOM_INFO_BAR;
			for(int y = 0; y < apdat_.mapchip_.Length; y++) {
				for(int x = 0; x < apdat_.mapchip_[y].Length; x++) {
					Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[y][x], cpos);
					int top = cpos[1] - Camera.TR_H;
					if(cpos[0] + Camera.T_W <= 0 || cpos[0] >= VIEW_W || cpos[1] <= TOP_BAR || top >= bottom) {
						continue;
					}
					GameView.AddTouch(g, TOUCH_MAPCHIP, cpos[0], top, Camera.T_W, Camera.TR_H, y * ADDRESS_UNIT + x);
				}
			}
		}

		// 上のバー: 日付と所持金、メニューボタン
		void DrawTopBar(Graphics g) {
			g.DrawScaledImage(apdat_.resCom_.img[RESCOM_IMG_TOPBAR], 0, 0, VIEW_W, TOP_BAR, 0, 0, 1, TOP_BAR);
			if(state_ == 0) {
				g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
				g.DrawString(AppData.softLabels_[softLabels_[0][0]], 4, 5);
				if(apdat_.IsTopForm(this)) {
					GameView.AddTouch(g, TOUCH_MENU, 0, 0, 40, TOP_BAR, 0);
				}
			}
			udat_.Draw_rightTopCommonInfo(g, 0, 0, false);
		}

		// 下のバー: カーソルの人か施設の名前
		void DrawBtmBar(Graphics g) {
			int y = view_.GetGameHeight() - BOTTOM_INFO_BAR;
			g.DrawScaledImage(apdat_.resCom_.img[RESCOM_IMG_TOPBAR], 0, y, VIEW_W, BOTTOM_INFO_BAR, 0, 0, 1, TOP_BAR);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			string name = null;
			if(udat_.humans_.IndexOf(camera_.subHuman_) >= 0) {
				Human h = camera_.subHuman_;
				name = h.objType_ == Human.OBJTYPE_CLERK ? h.GetClerkData().name_ + " " + ClerkData.WORKING_NAME[h.GetClerkData().work_] : h.GetCustomerData().name_;
			} else if(camera_.subTenant_ != null) {
				name = camera_.subTenant_.GetTenantData().name_;
			}
			if(name != null) {
				g.DrawString(LT(name), 8, y + 5);
			}
		}

		// 画像番号(仮の絵: 番号だけが意味を持つ)
		const int RESCOM_IMG_SKY = 1;
		const int RESCOM_IMG_TOPBAR = 76;
		const int RESCOMT_IMG_GROUND = 0;
		const int RESCOMT_IMG_OUTTRI = 1;

		//---------------------------------------------------------- 状態
		public void ChangeState(int state) {
			state_ = state;
			SetStateSoftLabel();
		}

		void SetStateSoftLabel() {
			int[] labels = softLabels_[state_ == 0 ? 0 : 1];
			SetSoftLabel(AppData.softLabels_[labels[0]], AppData.softLabels_[labels[1]], null, null);
		}

		public int GetScale() {
			return (int)scale_;
		}

		public int GetGameWidth() {
			return GameView.GetInstance().GetGameWidth();
		}

		public int GetGameHeight() {
			return GameView.GetInstance().GetGameHeight();
		}

		// BGM 0 がゲーム中(1 タイトル, 2..5 イベント)
		public void PlayMainBGM() {
			main.AppData.GetInstance().PlayBgm(0);
		}

		public void SetAllDraw() {
			allDraw_ = true;
		}

		// 次の描画でオフスクリーンを作り直す
		public void ResetOffscreen() {
			if(offscreen_ != null) offscreen_.Dispose();
			offscreen_ = null;
			SetAllDraw();
		}

		public void SetBuildTenantRect(data.TenantData tenantData) {
			buildTenant_ = tenantData;
		}

		public void ClearTenantRect() {
			buildTenant_ = null;
		}

		// 経路探索の時間を計る
		public void Start_chProcTime() {
			RouteSearch.proc_time1 = JSystem.CurrentTimeMillis();
		}

		public void End_chProcTime() {
			RouteSearch.proc_time2 = JSystem.CurrentTimeMillis();
			RouteSearch.cal_procTime = RouteSearch.proc_time2 - RouteSearch.proc_time1;
		}

		//---------------------------------------------------------- 建設
		// 建設費の収支記録(その他)
		const int RECORD_BUILD = 4;
		// 施設の吹き出し(AppData 17)
		const int FUKIDASHI_RENEWAL = 3;
		const int FUKIDASHI_BUILT = 4;

		// 配置中の決定: カーソルのマップチップでモードごとの処理
		void Decide(int[] address) {
			if(state_ == 6 || state_ == 7) {
				if(!ChActBusiness(state_ - 6, address, true)) {
					TenantData.SetHelpMsg(state_ == 6 ? TenantData.TBMODE_SALE_NOT : TenantData.TBMODE_RENEWAL_NOT);
				}
				return;
			}
			TenantData tenantData = apdat_.tenantData_[TenantData.tenantBuildId];
			switch(TenantData.tenantBuildMode) {
			case TenantData.TBMODE_B_TENANT:
				if(ChBuildTenant(address, true, tenantData, false)) OpenBuildInfo(address, tenantData);
				break;
			case TenantData.TBMODE_B_ROAD1:
			case TenantData.TBMODE_B_ELEVATOR1:
				// 最初のチップ。次の決定でもう一方の端
				if(ChBuildTenant(address, true, tenantData, false)) {
					TenantData.BuildRoadFirstSelect(address);
					TenantData.ChangeTBMode(TenantData.tenantBuildMode + 1);
				}
				break;
			case TenantData.TBMODE_B_ROAD2:
				BuildRoad(address, tenantData);
				break;
			case TenantData.TBMODE_B_ELEVATOR2:
				if(ChBuildElevator2(address, true, tenantData)) OpenBuildInfo(address, tenantData);
				break;
			case TenantData.TBMODE_D_TENANT:
				// キャップストーンがあれば先に確認(SubForm 23)
				int capstone = CapstoneAt(address[0], address[1]);
				if(capstone >= 0) {
					SubForm f = new SubForm(23);
					f.value1_ = capstone;
					Push(f);
				} else {
					ChDestruct(address, true, true);
				}
				break;
			case TenantData.TBMODE_M_TENANT1:
				PickMove(address);
				break;
			case TenantData.TBMODE_M_TENANT2:
				Move(address);
				break;
			case TenantData.TBMODE_CAPSTONE:
				if(ChBuildCapstone(address, true, TenantData.tenantData_capStone, udat_.GetPyramidTopY())) SetCapstone(address);
				break;
			}
		}

		// 建設情報を開く(支払って ProcBuild を呼ぶ)
		void OpenBuildInfo(int[] address, TenantData tenantData) {
			TenantData.tenantBuildAddress[0] = address[0];
			TenantData.tenantBuildAddress[1] = address[1];
			SubForm f = new SubForm(SubForm.TYPE_TENANT_BUILDINFO);
			f.tenantData_ = tenantData;
			Push(f);
		}

		// 建設情報で決めた建物を建てる(石待ちの建設中)。階段は null を返す
		public Tenant ProcBuild(int[] address, int inversion, int stoneNum) {
			TenantData tenantData = apdat_.tenantData_[TenantData.tenantBuildId];
			Tenant tenant = null;
			if(TenantData.tenantBuildMode == TenantData.TBMODE_B_ELEVATOR2) {
				TenantData.BuildElevator(address, tenantData.id_, true, true, stoneNum);
				tenant = apdat_.mapchip_[address[1]][TenantData.firstSelectAddress[0]].GetTenant();
			} else if(tenantData.buildType_ == TenantData.BUILDTYPE_STAIR) {
				TenantData.BuildStair(address, tenantData.id_, inversion, false, true).ChangeState(Stair.STATE_BUILD);
				Tenant.Update_outTriangle();
				udat_.Update_nodeEdge();
			} else {
				tenant = TenantData.Build(address, tenantData.id_, inversion, true, true);
				tenant.buildStoneNum_ = stoneNum;
			}
			SetAllDraw();
			return tenant;
		}

		// 施設の完成: 吹き出し、依頼、ボーナス、完成画面(扉の列は1つ)
		void Built(Tenant tenant) {
			TenantData tenantData = tenant.GetTenantData();
			bool renewal = BitUtil.Check(tenant.flag_, Tenant.FLAG_RENEWAL);
			tenant.flag_ = BitUtil.Off(tenant.flag_, Tenant.FLAG_RENEWAL);
			tenant.RegistTenantFukidashi(renewal ? FUKIDASHI_RENEWAL : FUKIDASHI_BUILT, 0);
			if(renewal) {
				tenant.renewalNum_++;
				Request.SetRequestBusinessAct(Request.BACTNUM_RENEWAL, tenantData.id_);
				udat_.ChStampParam(StampRequestData.TYPE_RENEWAL, tenant);
			} else {
				tenantData.buildNum_++;
				udat_.ChStampParam(StampRequestData.TYPE_NUM_TENANT, tenant);
			}
			Refresh(true);
			Mapchip below = Mapchip.GetMapchip(tenant.baseAddress_[0], tenant.baseAddress_[1] - 1);
			if(tenant.elevator_ != null && below != null && below.GetTenant() != null && below.GetTenant().elevator_ != null) {
				return;
			}
			SubForm f = new SubForm(SubForm.TYPE_TENANT_BUILD_END);
			f.tenant_ = tenant;
			f.isRenewal_ = renewal;
			f.text_ = LT("<0>が完成しました", tenantData.name_);
			Push(f);
		}

		// マップが変わった: 経路、ボーナス、パワースポット、施設のパラメータ
		void Refresh(bool effect) {
			RouteSearch.GetInstance().SetTenantRoute();	// 完成した建物を通れるように
			udat_.Update_calNeedData();
			PowerSpotData.SetPowerSpotData(effect);
			Tenant.UpdateAllTenantParam();
			SetAllDraw();
		}

		// 最初のチップから address まで道を作る(チップごとに道の値段)
		void BuildRoad(int[] address, TenantData tenantData) {
			int[] first = TenantData.firstSelectAddress;
			int cost = TenantData.GetBuildCost(tenantData);
			if(!apdat_.ChPayMoney((System.Math.Max(JMath.Abs(address[0] - first[0]), JMath.Abs(address[1] - first[1])) + 1) * cost)) {
				TenantData.SetHelpMsg(TenantData.TBMODE_HELPMSG_NOMONEY);
				return;
			}
			apdat_.SubMoney(TenantData.BuildRoad(address, tenantData.id_, true) * cost, RECORD_BUILD);
			SetAllDraw();
			TenantData.ChangeTBMode(TenantData.TBMODE_B_ROAD1);
		}

		// 施設にセール(0)・リニューアル(1)ができるか。exec なら実行する
		public bool ChActBusiness(int act, int[] address, bool exec) {
			Mapchip m = Mapchip.GetMapchip(address[0], address[1]);
			Tenant tenant = m == null ? null : m.GetTenant();
			bool ok = tenant != null && tenant.state_ != Tenant.STATE_BUILD
				&& (act == 0 ? tenant.saleState_ == 0 && BitUtil.Check(tenant.GetTenantData().flag_, TenantData.FLAG_POSSIBLESALE)
					: !BitUtil.Check(tenant.flag_, Tenant.FLAG_RENEWAL) && BitUtil.Check(tenant.GetTenantData().flag_, TenantData.FLAG_POSSIBLERENEWAL));
			if(ok && exec && act == 0) {
				tenant.saleState_ = 1;
				tenant.saleNum_++;
				Request.SetRequestBusinessAct(Request.BACTNUM_SALE, tenant.tenantDataId_);
				udat_.ChStampParam(StampRequestData.TYPE_SALE, tenant);
				ChangeState(0);
			} else if(ok && exec) {
				SubForm f = new SubForm(SubForm.TYPE_TENANT_BUILDINFO_RENEWAL);
				f.tenant_ = tenant;
				f.tenantData_ = tenant.GetTenantData();
				Push(f);
			}
			return ok;
		}

		// address を左下に建てられるか(move: 移動中の建物の上は不可)。exec ならできない理由を出す
		public bool ChBuildTenant(int[] address, bool exec, data.TenantData tenantData, bool move) {
			return Ok(BuildError(address, tenantData, move), exec);
		}

		bool Ok(string msg, bool exec) {
			if(msg != null && exec) {
				TenantData.SetHelpMsg(msg);
			}
			return msg == null;
		}

		string BuildError(int[] address, TenantData tenantData, bool move) {
			Mapchip[][] map = apdat_.mapchip_;
			if(address[0] < 0 || address[1] < 0 || address[0] + tenantData.sizeW_ > map[0].Length) {
				return TenantData.TBMODE_HELPMSG_OUTMAP;
			}
			// 階段は上のチップ(足場)まで使う
			bool stair = tenantData.buildType_ == TenantData.BUILDTYPE_STAIR;
			if(address[1] + tenantData.sizeH_ + (stair ? 1 : 0) > map.Length) {
				return TenantData.TBMODE_HELPMSG_NOTSELECT07;
			}
			for(int x = address[0]; x < address[0] + tenantData.sizeW_; x++) {
				for(int y = address[1]; y < address[1] + tenantData.sizeH_ + (stair ? 1 : 0); y++) {
					if(!Map.IsInMap(x, y)) {
						return TenantData.TBMODE_HELPMSG_NOTSELECT03;
					}
					Tenant t = map[y][x].GetTenant();
					if(t != null) {
						return TenantData.TBMODE_HELPMSG_EXISTTENANT;
					}
					if(map[y][x].GetStair() != null) {
						return TenantData.TBMODE_HELPMSG_EXISTSTAIR;
					}
				}
				if(address[1] > 0) {
					Mapchip below = map[address[1] - 1][x];
					Tenant t = below.GetTenant();
					if(t != null && BitUtil.Check(t.GetTenantData().flag_, TenantData.FLAG_ENTRANCE)) {
						return TenantData.TBMODE_HELPMSG_NOTSELECT05;
					}
					if(!below.isExistObj_ || (move && t == TenantData.moveBaseTenant_)) {
						return TenantData.TBMODE_HELPMSG_AIRTENANT;
					}
				}
			}
			if(stair && !Stair.IsBuildable(tenantData, address)) {
				return TenantData.TBMODE_HELPMSG_NOTSELECT00;
			}
			if(!move && !apdat_.ChPayMoney(TenantData.GetBuildCost(tenantData, address[1]))) {
				return TenantData.TBMODE_HELPMSG_NOMONEY;
			}
			return null;
		}

		// 不思議な扉の列: 一番下は建物と同じ判定、ほかは空きチップ、チップごとに値段
		public bool ChBuildElevator2(int[] address, bool exec, data.TenantData tenantData) {
			int[] first = TenantData.firstSelectAddress;
			int bottom = System.Math.Min(first[1], address[1]);
			int top = System.Math.Max(first[1], address[1]);
			string msg = BuildError(new int[] { first[0], bottom }, tenantData, false);
			for(int y = bottom + 1; y <= top && msg == null; y++) {
				Mapchip m = Mapchip.GetMapchip(first[0], y);
				msg = m == null ? TenantData.TBMODE_HELPMSG_NOTSELECT07 : m.GetTenant() != null ? TenantData.TBMODE_HELPMSG_EXISTTENANT
					: m.GetStair() != null ? TenantData.TBMODE_HELPMSG_EXISTSTAIR : null;
			}
			if(msg == null && !apdat_.ChPayMoney((top - bottom + 1) * TenantData.GetBuildCost(tenantData, bottom))) {
				msg = TenantData.TBMODE_HELPMSG_NOMONEY;
			}
			return Ok(msg, exec);
		}

		// キャップストーン: ピラミッドの一番上の階の上、完成した施設の上の空きチップ
		public bool ChBuildCapstone(int[] address, bool exec, data.TenantData tenantData, int topY) {
			string msg = null;
			for(int x = address[0]; x <= address[0] + udat_.capStoneSelectId_ && msg == null; x++) {
				Mapchip m = Mapchip.GetMapchip(x, address[1]);
				Tenant below = Mapchip.GetMapchip(x, address[1] - 1)?.GetTenant();
				if(m == null || !Map.IsInMap(x, address[1])) {
					msg = TenantData.TBMODE_HELPMSG_OUTMAP;
				} else if(address[1] != topY + 1 || m.isExistObj_ || m.GetStair() != null || CapstoneAt(x, address[1]) >= 0) {
					msg = TenantData.TBMODE_CAPSTONE_NOT;
				} else if(below == null || below.state_ == Tenant.STATE_BUILD) {
					msg = TenantData.TBMODE_CAPSTONE_NOT2;
				}
			}
			return Ok(msg, exec);
		}

		void SetCapstone(int[] address) {
			int kind = udat_.capStoneSelectId_;
			udat_.capStoneList_.AddElement(new int[] { address[0], address[1], kind });
			int[] spos = Map.MAPCHIP_SPOS[address[1]][address[0]];
			apdat_.AddEffectAnime(19, spos[0] + (kind + 1) * Camera.T_W / 2, spos[1] + Camera.TR_H / 2, 0, 0);
			udat_.UpdateCapstoneSetableNum();
			udat_.ChStampParam(StampRequestData.TYPE_CAPSTONE, null);
			Tenant.Update_outTriangle();
			SetAllDraw();
			EndPlacing();
		}

		// (x, y) にあるキャップストーンの番号(-1:なし)
		int CapstoneAt(int x, int y) {
			for(int i = 0; i < udat_.capStoneList_.Size(); i++) {
				int[] c = (int[])udat_.capStoneList_.ElementAt(i);
				if(y == c[1] && x >= c[0] && x <= c[0] + c[2]) {
					return i;
				}
			}
			return -1;
		}

		// address の物を壊せるか。exec なら壊す(effect: 煙)
		public bool ChDestruct(int[] address, bool exec, bool effect) {
			Mapchip m = Mapchip.GetMapchip(address[0], address[1]);
			Tenant t = m == null ? null : m.GetTenant();
			if(m == null || !Map.IsInMap(address[0], address[1]) || !m.isExistObj_ || t != null && BitUtil.Check(t.GetTenantData().flag_, TenantData.FLAG_NOT_BUILD)) {
				return false;
			}
			string msg = RemoveError(m, t, TenantData.TBMODE_HELPMSG_NOT_DESTRUCT);
			if(!Ok(msg, exec) || !exec) {
				return msg == null;
			}
			if(t != null) {
				TenantData.DestructTenant(address, effect, true);
			} else if(m.GetStair() != null) {
				TenantData.DesutructStair(address, effect);
			} else {
				TenantData.DesutructRoad(address, effect);
			}
			Refresh(false);
			TenantData.SetHelpMsg(TenantData.TBMODE_HELPMSG_DESTRUCT);
			return true;
		}

		// 壊せない・動かせない理由: 建設中か、上に物がある
		string RemoveError(Mapchip m, Tenant t, string building) {
			if(t != null ? t.state_ == Tenant.STATE_BUILD : m.GetStair() != null && m.GetStair().state_ == Stair.STATE_BUILD) {
				return building;
			}
			int x = t == null ? m.address_[0] : t.baseAddress_[0];
			int y = t == null ? m.address_[1] + 1 : t.baseAddress_[1] + t.GetTenantData().sizeH_;
			for(int i = 0; i < (t == null ? 1 : t.GetTenantData().sizeW_); i++) {
				Mapchip above = Mapchip.GetMapchip(x + i, y);
				if(above != null && above.isExistObj_ || CapstoneAt(x + i, y) >= 0) {
					return TenantData.TBMODE_HELPMSG_AIRTENANT;
				}
			}
			return null;
		}

		// 移動の1回目: 動かす施設を選ぶ
		void PickMove(int[] address) {
			Mapchip m = Mapchip.GetMapchip(address[0], address[1]);
			Tenant t = m == null ? null : m.GetTenant();
			if(t == null) {
				return;
			}
			TenantData tenantData = t.GetTenantData();
			bool fixedKind = BitUtil.Check(tenantData.flag_, TenantData.FLAG_NOT_BUILD | TenantData.FLAG_ELEVATOR) || tenantData.buildType_ != TenantData.BUILDTYPE_BUILDING;
			if(Ok(fixedKind ? TenantData.TBMODE_HELPMSG_NOT_MOVE2 : RemoveError(m, t, TenantData.TBMODE_HELPMSG_NOT_MOVE1), true)) {
				TenantData.moveBaseTenant_ = t;
				TenantData.MoveTenantFirstSelect(t.baseAddress_);
				TenantData.ChangeTBMode(TenantData.TBMODE_M_TENANT2);
				SetBuildTenantRect(tenantData);
			}
		}

		// 移動の2回目: address に建て直す(費用 TenantData.COST_MOVE)
		void Move(int[] address) {
			Tenant src = TenantData.moveBaseTenant_;
			TenantData tenantData = src.GetTenantData();
			if(!ChBuildTenant(address, true, tenantData, true) || !Ok(apdat_.ChPayMoney(TenantData.COST_MOVE) ? null : TenantData.TBMODE_HELPMSG_NOMONEY, true)) {
				return;
			}
			apdat_.SubMoney(TenantData.COST_MOVE, RECORD_BUILD);
			TenantData.DestructTenant(src.baseAddress_, false, false);
			TenantData.ProcMoveTenant2(TenantData.Build(address, tenantData.id_, TenantData.tenantBuildInversion, true, false));
			Refresh(false);
			EndPlacing();
		}

		// 通常に戻る。移動の途中なら1回目に戻す
		void EndPlacing() {
			if(TenantData.tenantBuildMode == TenantData.TBMODE_M_TENANT2) {
				TenantData.ChangeTBMode(TenantData.TBMODE_M_TENANT1);
			}
			TenantData.moveBaseTenant_ = null;
			ClearTenantRect();
			ChangeState(0);
		}
	}
}
