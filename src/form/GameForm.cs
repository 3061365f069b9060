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

	// the running kingdom (form 9)
	public class GameForm : MyFormBase {

		// map view below the 22-dot top bar, and the bottom info bar
		public const int VIEW_W = 240;
		public const int VIEW_H = 218;
		public const int BOTTOM_INFO_BAR = 22;
		public const int TOP_BAR = 22;

		// soft labels {left, right}: [0] the normal state (1 = "ﾒﾆｭｰ"), [1] the placing modes ("戻る" on the right)
		public static readonly int[][] softLabels_ = { new int[]{ 1, 0 }, new int[]{ 0, 3 } };

		// touch areas: a mapchip of the view (value = address), the menu button of the top bar
		const int TOUCH_MAPCHIP = 100;
		const int TOUCH_MENU = 101;
		const int ADDRESS_UNIT = 1000;
		const int EVENT_OPENING = 1;

		// time of a week that passes each frame (UserData.WEEK_CNT a week); the speed setting doubles it
		const int TIME_ADD = 30;
		// customers come every so many frames while the pyramid is open, at most so many at once
		const int CUSTOMER_APPEAR_CNT = 60;
		const int CUSTOMER_MAX = 12;

		// 0 normal, 1 placing a building, 6/7 placing a sale / a renewal
		public int state_;

		// map zoom in percent
		public float scale_ = 100;

		public Vector3D touchCameraSpeed_ = new Vector3D();
		public bool trackingFocus_;
		public bool touchBuildDrag_;
		public bool drawsNewSpaceRect_;

		// values last drawn in the top bar (-1 = draw again)
		public int offYear_ = -1, offMonth_ = -1, offHour_ = -1, offMoney_ = -1, offSeason_ = -1;

		// the whole map is drawn again at the next draw
		public bool allDraw_ = true;
		internal Offscreen offscreen_;

		// the building whose rect follows the cursor while placing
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
			Camera.SetDrawCenter(0, TOP_BAR, VIEW_W, VIEW_H);
			camera_.ChangeState(Camera.STATE_NORMAL);
			customerCnt_ = 0;
			buildTenant_ = null;
			ChangeState(0);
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
			// a new game opens with the opening talk
			if(!apdat_.CheckAlreadyEvent(EVENT_OPENING)) {
				apdat_.ExecEvent(EVENT_OPENING);
				return true;
			}
			if(state_ == 0 && apdat_.IsPushSoftLabel(softLabels_[0][0])) {
				OpenMainMenu();
				return true;
			}
			// placing modes (building, sale, renewal) go back to the normal state on 戻る
			if(state_ != 0) {
				TenantData.UpdateHelpMsg();
				if(apdat_.IsPushSoftLabel(softLabels_[1][1])) {
					ClearTenantRect();
					ChangeState(0);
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
			if(state_ == 0 && canvas_.CheckKeyPulse(Canvas.fire)) {
				OpenSelected();
			}
			return true;
		}

		//---------------------------------------------------------- time
		// a week passes in UserData.WEEK_CNT; 4 weeks a month, 12 months a year
		void UpdateTime() {
			// the morning: the clerks come; while the pyramid is open, carpets and the ship bring customers
			if(udat_.monthCnt_ == 0) {
				AppearClerks();
				if(udat_.ChEventFlg(UserData.EVENTFLAG_OPEN)) {
					VehicleManager.GetInstance().Start_vehicle();
				}
			}
			udat_.monthCnt_ += apdat_.save_.ints[13] == 1 ? TIME_ADD * 2 : TIME_ADD;
			bool newWeek = udat_.monthCnt_ >= UserData.WEEK_CNT;
			if(newWeek) {
				udat_.monthCnt_ = 0;
				NextWeek();
			}
			apdat_.save_.ints[4] = udat_.monthCnt_ * AppData.WEEK_TIME / UserData.WEEK_CNT;
			UpdateDelayEvents(newWeek);
			// customers come in the daytime while the pyramid is open (ﾋﾟﾗﾐｯﾄﾞOPEN!)
			if(udat_.ChEventFlg(UserData.EVENTFLAG_OPEN) && udat_.monthCnt_ < UserData.CUSTOMER_TIME_STOPUSETENANT) {
				if(++customerCnt_ >= CUSTOMER_APPEAR_CNT) {
					customerCnt_ = 0;
					AppearCustomer();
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
			for(int i = 0; i < udat_.stairList_.Size(); i++) {
				((Stair)udat_.stairList_.ElementAt(i)).Update();
			}
			udat_.ChCustomerAppear();
			SetAllDraw();
		}

		// the month ends: upkeep of the finished buildings and the salaries are paid (records of the ending month),
		// then the new month's records start empty
		void NextMonth() {
			int upkeep = 0;
			for(int i = 0; i < udat_.tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)udat_.tenantList_.ElementAt(i);
				if(tenant.state_ != Tenant.STATE_BUILD) {
					upkeep += tenant.GetTenantData().upkeep_;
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
		}

		// script delays (script op 6) wait so many weeks, then for their hour of the week (-1: none); then their script goes on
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

		//---------------------------------------------------------- people
		// in the morning every clerk comes to work through the entrance
		void AppearClerks() {
			int wait = 0;
			for(int i = 0; i < apdat_.clerkData_.Length; i++) {
				ClerkData clerk = apdat_.clerkData_[i];
				if(clerk.state_ != ClerkData.STATE_FINDED || udat_.GetHuman(Human.OBJTYPE_CLERK, clerk.id_) != null) {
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
			}
		}

		// people on the map; the riders of carpets and ships move with them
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

		//---------------------------------------------------------- keys and touch
		void OpenMainMenu() {
			Push(new SubForm(2, 4, TOP_BAR + 4));
		}

		// fire: what the shown cursor is on (a person still on the map, or a facility), or the main menu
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

		// a touched mapchip: the view centres on it with the cursor there; touched again, it is fire
		public override bool OnTouchEvent(TouchEvent e) {
			TouchComponent c = e.component;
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
			// the view centres on the chip, the cursor is on it (and picks what is there anew)
			camera_.subHuman_ = null;
			camera_.subTenant_ = null;
			int[] spos = Map.MAPCHIP_SPOS[address[1]][address[0]];
			Camera.cursor_pos.Set(spos[0] + Camera.T_W / 2, spos[1] + Camera.TR_H / 2, 0);
			Camera.pos.Set(Camera.cursor_pos);
			camera_.cursorCnt_ = 0;
			return false;
		}

		//---------------------------------------------------------- drawing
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

		// the map: the static part (ground, outline) from the offscreen, then buildings, people (with their balloons) and vehicles in depth order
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

		// the offscreen holds the whole map: ground and the pyramid's outline, the top row first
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

		// the sky by the time of the week (Map.SKYIMG_CNT)
		int SkyIndex() {
			int n = 0;
			for(int i = 0; i < Map.SKYIMG_CNT.Length; i++) {
				if(udat_.monthCnt_ >= Map.SKYIMG_CNT[i]) n = i;
			}
			return n;
		}

		// each mapchip in the view can be touched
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

		// top bar: date and money on the right, the menu button on the left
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

		// what the cursor is on: the person's or the facility's name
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

		// images of the packs (placeholders: only their indices matter)
		const int RESCOM_IMG_SKY = 1;
		const int RESCOM_IMG_TOPBAR = 76;
		const int RESCOMT_IMG_GROUND = 0;
		const int RESCOMT_IMG_OUTTRI = 1;

		//---------------------------------------------------------- state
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

		// BGM 0 is the game's (title 1, events 2..5)
		public void PlayMainBGM() {
			main.AppData.GetInstance().PlayBgm(0);
		}

		public void SetAllDraw() {
			allDraw_ = true;
		}

		// the offscreen is made again at the next draw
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

		// times a route search
		public void Start_chProcTime() {
			RouteSearch.proc_time1 = JSystem.CurrentTimeMillis();
		}

		public void End_chProcTime() {
			RouteSearch.proc_time2 = JSystem.CurrentTimeMillis();
			RouteSearch.cal_procTime = RouteSearch.proc_time2 - RouteSearch.proc_time1;
		}

		// can the business act (0 sale, 1 renewal) be done on the facility at address? exec: and do it
		public bool ChActBusiness(int act, int[] address, bool exec) {
			Mapchip m = Mapchip.GetMapchip(address[0], address[1]);
			Tenant tenant = m == null ? null : m.GetTenant();
			bool ok = tenant != null && tenant.state_ != Tenant.STATE_BUILD
				&& (act == 0 ? tenant.saleState_ == 0 && BitUtil.Check(tenant.GetTenantData().flag_, TenantData.FLAG_POSSIBLESALE)
					: !BitUtil.Check(tenant.flag_, Tenant.FLAG_RENEWAL) && BitUtil.Check(tenant.GetTenantData().flag_, TenantData.FLAG_POSSIBLERENEWAL));
			if(exec) {
				throw new System.NotImplementedException("GameForm.ChActBusiness");
			}
			return ok;
		}

		// can tenantData stand with its bottom left at address (move: the building being moved may be there)?
		// exec: the reason it cannot is shown as the help message
		public bool ChBuildTenant(int[] address, bool exec, data.TenantData tenantData, bool move) {
			string msg = BuildError(address, tenantData, move);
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
			if(address[1] + tenantData.sizeH_ > map.Length) {
				return TenantData.TBMODE_HELPMSG_NOTSELECT07;
			}
			for(int x = address[0]; x < address[0] + tenantData.sizeW_; x++) {
				for(int y = address[1]; y < address[1] + tenantData.sizeH_; y++) {
					if(!Map.IsInMap(x, y)) {
						return TenantData.TBMODE_HELPMSG_NOTSELECT03;
					}
					Tenant t = map[y][x].GetTenant();
					if(t != null && !(move && t == TenantData.moveBaseTenant_)) {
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
			if(!move && !apdat_.ChPayMoney(TenantData.GetBuildCost(tenantData, address[1]))) {
				return TenantData.TBMODE_HELPMSG_NOMONEY;
			}
			return null;
		}

		public bool ChBuildCapstone(int[] address, bool exec, data.TenantData tenantData, int topY) {
			throw new System.NotImplementedException("GameForm.ChBuildCapstone");
		}

		public bool ChBuildElevator2(int[] address, bool exec, data.TenantData tenantData) {
			throw new System.NotImplementedException("GameForm.ChBuildElevator2");
		}

		public bool ChDestruct(int[] address, bool exec, bool effect) {
			throw new System.NotImplementedException("GameForm.ChDestruct");
		}

		public Tenant ProcBuild(int[] address, int inversion, int stoneNum) {
			throw new System.NotImplementedException("GameForm.ProcBuild");
		}
	}
}
