using java.util;
using data;
using kairo.unity.ui;
using kairo.unity.util;
using main;

namespace game
{
	// マップ上に建てた施設(店・部屋・岩壁・エレベーターなど)
	public class Tenant
	{
		public static AppData apdat_;
		private static UserData udat_;

		public const int STATE_BUILD = 0;						//建設中
		public const int STATE_NORMAL = 1;						//通常
		public const int FLAG_ACCESS = 1;						//入口から行ける
		public const int FLAG_RENEWAL = 2;						//リニューアル中
		public const int STOCKSTONE_MAX = 12;					//石保管所の保管数

		public int uid_;										//UID
		public int tenantUId_;									//テナントデータ毎の連番
		public int tenantDataId_;								//テナントデータID
		public int state_;										//状態
		public int flag_;										//フラグ(2:リニューアル中)
		public int[] baseAddress_;								//マップチップ（基準）
		public Mapchip[] mapchips_;								//占有するマップチップ
		public Elevator elevator_;

		//パラメータ {0:価格, 2:Pﾊﾟﾜｰ, 4:魅力}
		public int[] tenantParam_;
		public int[] tenantParamAdd_;
		public int[] buildPoint_;								//建設時に振ったポイント {価格,魅力,Pﾊﾟﾜｰ}
		public Vector bonusList_;								//JInteger 施設ボーナス
		public Vector nearByBonusList_;						//int[]{dataId, uid} 周囲の施設からのボーナス
		public Vector powerSpotList_;							//PowerSpotData
		public ItemData equipItem_;
		public int saleNum_;
		public int saleState_;									//1:セール中
		public int renewalNum_;
		public int constructType_;
		public int buildNotUpdateCnt_;
		public int buildLeisureDirect_;
		public int buildLeisureTime_;							//工事の残りの週(石がそろってから減る)
		public int topValue_flag;
		public int[][] records_;								//[月]{売上, }

		//並ぶ人
		public Vector lineTenant_;
		public Vector lineGoods_;
		public Vector lineRegi_;

		//石
		public int stoneNum_;									//建設現場に届いた石
		public int buildStoneNum_;								//建設に必要な石
		public int stone_stockNum_;								//石保管所の在庫

		//岩壁の採掘
		public Vector digList_;
		public int[] digHuman_;									//掘っている人のuid(-1:空き)
		public int digPower_;
		public int digPowerMax_;

		private ClerkData userClerk_;
		public int[] fukidashi_;								//{id, wait}
		public int[] effect_;									//{id, -wait, x, y, value}

		public Tenant() {
			apdat_ = AppData.GetInstance();
			udat_ = UserData.GetInstance();
			baseAddress_ = new int[2];
			mapchips_ = new Mapchip[0];
			tenantParam_ = new int[5];
			tenantParamAdd_ = new int[5];
			buildPoint_ = new int[3];
			records_ = new int[12][];
			for (int i = 0; i < records_.Length; i++) {
				records_[i] = new int[2];
			}
			digHuman_ = new int[] { -1, -1 };
			bonusList_ = new Vector();
			nearByBonusList_ = new Vector();
			powerSpotList_ = new Vector();
			lineTenant_ = new Vector();
			lineGoods_ = new Vector();
			lineRegi_ = new Vector();
			digList_ = new Vector();
		}

		//初期化
		public void Init(int tenantDataId, int[] baseAddress) {
			tenantDataId_ = tenantDataId;
			baseAddress_[0] = baseAddress[0];
			baseAddress_[1] = baseAddress[1];
			uid_ = GetUniqueId();
			tenantUId_ = GetTenantDataUniqueId(tenantDataId);
			state_ = STATE_NORMAL;
		}

		private static int GetUniqueId() {
			Vector tenants = UserData.GetInstance().tenantList_;
			int uid = 0;
			for (int i = 0; i < tenants.Size(); i++) {
				if (((Tenant)tenants.ElementAt(i)).uid_ == uid) {
					uid++;
					i = -1;
				}
			}
			return uid;
		}

		private static int GetTenantDataUniqueId(int tenantDataId) {
			Vector tenants = UserData.GetInstance().tenantList_;
			int uid = 0;
			for (int i = 0; i < tenants.Size(); i++) {
				Tenant tenant = (Tenant)tenants.ElementAt(i);
				if (tenant.tenantDataId_ == tenantDataId && tenant.tenantUId_ == uid) {
					uid++;
					i = -1;
				}
			}
			return uid;
		}

		public TenantData GetTenantData() {
			return apdat_.tenantData_[tenantDataId_];
		}

		public void ChangeState(int nextState) {
			state_ = nextState;
			if (nextState == STATE_BUILD) {
				buildLeisureTime_ = GetTenantData().buildTime_;
			}
		}

		//工事(週ごと): 石がそろうと残りの週が減り、0で完成(リニューアルも)。完成したら true
		public bool UpdateBuild() {
			if (state_ != STATE_BUILD || stoneNum_ < buildStoneNum_ || --buildLeisureTime_ > 0) {
				return false;
			}
			ChangeState(STATE_NORMAL);
			return true;
		}

		//事務室などを使う従業員
		public ClerkData GetUserClerk() {
			return userClerk_;
		}

		public void SetUserClerk(ClerkData clerkData) {
			userClerk_ = clerkData;
		}

		//アイテムを取り付ける(所持数から1つ使う)
		public void EquipItem(ItemData itemData) {
			itemData.SubItem();
			equipItem_ = itemData;
		}

		//取り付けたアイテムを外して所持数に戻す
		public void ReleaseItem() {
			if (equipItem_ != null) {
				equipItem_.AddItem();
				equipItem_ = null;
			}
		}

		//売上を今月の記録に足す
		public void RecordAddMoney(int money) {
			records_[apdat_.save_.ints[2]][0] += money;
		}

		public void AddStockStone(int num) {
			stone_stockNum_ += num;
		}

		//石を置けるか(石待ちの建設現場か空きのある石保管所)
		public bool IsPutStone() {
			if (state_ == STATE_BUILD && stoneNum_ < buildStoneNum_) {
				return true;
			}
			return BitUtil.Check(GetTenantData().flag_, TenantData.FLAG_STOCKSTONE) && stone_stockNum_ < STOCKSTONE_MAX;
		}

		//施設の上に出す吹き出し(AppData 17:"オープン","パワースポット",…): wait フレーム後に FUKIDASHI_TIME 出る
		public void RegistTenantFukidashi(int id, int wait) {
			fukidashi_ = new int[] { id, -wait };
		}

		//施設のエフェクト(14:ちかちか)
		public void AddEffectAnime(int id, int x, int y, int wait, int value) {
			effect_ = new int[] { id, -wait, x, y, value };
		}

		const int FUKIDASHI_TIME = 100;
		const int FUKIDASHI_NOROUTE = 2;
		const int TWINKLE_TIME = 16;

		//毎フレーム: 吹き出しとエフェクトの時間、エレベーターの扉。入口から行けない施設には「道がない」が出続ける
		public void Update() {
			bool noRoute = !BitUtil.Check(flag_, FLAG_ACCESS) && state_ != STATE_BUILD && TenantData.IsDispInfoTenant(GetTenantData());
			if (fukidashi_ != null && fukidashi_[0] == FUKIDASHI_NOROUTE && !noRoute) {
				fukidashi_ = null;
			}
			if (fukidashi_ != null && ++fukidashi_[1] >= FUKIDASHI_TIME) {
				fukidashi_ = null;
			}
			if (fukidashi_ == null && noRoute) {
				RegistTenantFukidashi(FUKIDASHI_NOROUTE, 0);
			}
			if (elevator_ != null) {
				elevator_.Update();
			}
			if (effect_ != null && ++effect_[1] >= TWINKLE_TIME) {
				effect_ = null;
			}
		}

		private static int[] temp_cpos = new int[2];

		//描画: 施設の絵と、工事中の幕・石のメーター、岩壁の採掘メーター、エフェクト、吹き出しをZソートへ
		public void Draw(Graphics g, int index) {
			TenantData tenantData = GetTenantData();
			Camera.ConvertScreenToCamera(Map.MAPCHIP_SPOS[baseAddress_[1]][baseAddress_[0]], temp_cpos);
			int x = temp_cpos[0];
			int w = tenantData.sizeW_ * Camera.T_W;
			int top = temp_cpos[1] - tenantData.sizeH_ * Camera.TR_H;
			if (x + w <= 0 || x >= form.GameForm.VIEW_W || temp_cpos[1] <= 0 || top >= Camera.DRAW_VIEW_Y + Camera.DRAW_VIEW_H) {
				return;
			}
			int depth = top + AppData.DEPTH_OFF[0];
			apdat_.InsertGameObject(3, 1, index, depth, tenantData.img_, tenantData.seb_, 0, x, top);
			if (state_ == STATE_BUILD || BitUtil.Check(flag_, FLAG_RENEWAL)) {
				apdat_.InsertGameObject(3, 2, index, depth + AppData.DEPTH_OFF[1], 0, 0, 0, x, top);
				apdat_.InsertGameObject(3, 12, index, depth + AppData.DEPTH_OFF[2], 0, 0, 0, x + w / 2, top);
			}
			if (tenantData.storeType_ == TenantData.STORETYPE_ROCK && digPower_ < digPowerMax_) {
				apdat_.InsertGameObject(3, 11, index, depth + AppData.DEPTH_OFF[2], 0, 0, 0, x + w / 2, top);
			}
			if (effect_ != null && effect_[1] >= 0) {
				apdat_.InsertGameObject(3, 14, index, depth + AppData.DEPTH_OFF[3], 0, 0, effect_[1], x, top);
			}
			if (fukidashi_ != null && fukidashi_[1] >= 0) {
				apdat_.InsertGameObject(3, 17, index, int.MaxValue, 0, 0, fukidashi_[0], x + w / 2, top);
			}
		}

		//在庫の石がある石保管所か
		public bool IsHaveStone() {
			return BitUtil.Check(GetTenantData().flag_, TenantData.FLAG_STOCKSTONE) && stone_stockNum_ > 0;
		}

		//石を置ける所(石待ちの建設現場・空きのある石保管所)があるか
		public static bool IsExistStockStoneTenant() {
			Vector tenants = UserData.GetInstance().tenantList_;
			for (int i = 0; i < tenants.Size(); i++) {
				if (((Tenant)tenants.ElementAt(i)).IsPutStone()) {
					return true;
				}
			}
			return false;
		}

		//空きのある完成した石保管所があるか(建設現場に置ききれなかった石の行き先)
		public static bool IsExistStockStoneTenant2() {
			Vector tenants = UserData.GetInstance().tenantList_;
			for (int i = 0; i < tenants.Size(); i++) {
				Tenant t = (Tenant)tenants.ElementAt(i);
				if (t.state_ != STATE_BUILD && BitUtil.Check(t.GetTenantData().flag_, TenantData.FLAG_STOCKSTONE) && t.stone_stockNum_ < STOCKSTONE_MAX) {
					return true;
				}
			}
			return false;
		}

		//工房でほかの従業員が工芸品を作っているか
		public static bool IsExistCraftClerkInWorkshop(Tenant tenant, Human human) {
			Vector humans = UserData.GetInstance().humans_;
			for (int i = 0; i < humans.Size(); i++) {
				Human h = (Human)humans.ElementAt(i);
				if (h != human && h.objType_ == Human.OBJTYPE_CLERK && h.GetClerkData().work_ == ClerkData.WORK_CRAFT
					&& h.address_[1] == tenant.baseAddress_[1] && h.address_[0] >= tenant.baseAddress_[0]
					&& h.address_[0] < tenant.baseAddress_[0] + tenant.GetTenantData().sizeW_) {
					return true;
				}
			}
			return false;
		}

		//建設ポイントの上限(SubForm の建設情報: 1回に各10まで、90を超えた分は最低に入る)
		public const int POINT_MAX = 100;
		//{価格, 魅力, Pﾊﾟﾜｰ} の tenantParam_ の添字。buildPoint_・ItemData.tenantEquip_・TB_T_*_ARD/ALL・PowerSpotData.EFTYPE_ も同じ並び
		public static readonly int[] PARAM_ID = { 0, 4, 2 };

		//建設ポイント point での値: 価格は price_ から上限 priceLimitValue_ へ、魅力・Pﾊﾟﾜｰは倍へ
		public static int GetBaseTenantParam(int paramId, int point, TenantData tenantData) {
			int v = paramId == 0 ? tenantData.price_ : paramId == 4 ? tenantData.charm_ : tenantData.pPower_;
			return GameUtil.RateConvert(point, 0, POINT_MAX, v, paramId == 0 ? tenantData.priceLimitValue_ : v * 2, true);
		}

		//建設(mode 0)で上げた分を入れる。リニューアル(mode 1)は足す
		public void SetAddTenantParam(int mode, int[] addParam) {
			for (int i = 0; i < tenantParamAdd_.Length; i++) {
				tenantParamAdd_[i] = (mode == 0 ? 0 : tenantParamAdd_[i]) + addParam[i];
			}
		}

		//パラメータ = 基本値 + 建設・リニューアルの分 + 取り付けたアイテム + ピラミッド全体(TB_T_*_ALL)
		// + となりの施設(TB_T_*_ARD)とパワースポット(価格は%)。[3] はお客がお店を選ぶ重み(魅力、1以上)
		public void UpdateTenantParam() {
			TenantData tenantData = GetTenantData();
			UpdateNearByBonus();
			for (int k = 0; k < PARAM_ID.Length; k++) {
				int p = PARAM_ID[k];
				int v = GetBaseTenantParam(p, 0, tenantData) + tenantParamAdd_[p] + udat_.tbNeedData_[TenantData.TB_T_PRICE_ALL + k];
				int rate = 0;
				if (equipItem_ != null) {
					v += equipItem_.tenantEquip_[k];
				}
				for (int i = 0; i < nearByBonusList_.Size(); i++) {
					TenantData b = apdat_.tenantData_[((int[])nearByBonusList_.ElementAt(i))[TenantData.NEARBY_B_DATAID]];
					rate += b.tbType_ == TenantData.TB_T_PRICE_ARD + k ? b.tbValue_ : 0;
				}
				for (int i = 0; i < powerSpotList_.Size(); i++) {
					PowerSpotData spot = (PowerSpotData)powerSpotList_.ElementAt(i);
					rate += spot.efType_ == k ? spot.efValue_ : 0;
				}
				tenantParam_[p] = k == 0 ? v * (100 + rate) / 100 : v + rate;
			}
			tenantParam_[3] = AppData.ClampMin(tenantParam_[4], 1);
		}

		//上下左右のとなりの完成した施設のうち、周りに効くもの(TB_T_*_ARD) {データ, uid}
		private void UpdateNearByBonus() {
			nearByBonusList_.RemoveAllElements();
			for (int i = 0; i < mapchips_.Length; i++) {
				for (int d = 0; d < 4; d++) {
					Mapchip m = Mapchip.GetMapchip(mapchips_[i].address_[0] + (d - 1) % 2, mapchips_[i].address_[1] + (d - 2) % 2);
					Tenant t = m == null ? null : m.GetTenant();
					int tb = t == null ? 0 : t.GetTenantData().tbType_;
					if (t == this || t == null || t.state_ == STATE_BUILD || tb < TenantData.TB_T_PRICE_ARD || tb > TenantData.TB_T_PPOWER_ARD || IsNearBy(t)) {
						continue;
					}
					nearByBonusList_.AddElement(new int[] { t.tenantDataId_, t.uid_ });
				}
			}
		}

		private bool IsNearBy(Tenant t) {
			for (int i = 0; i < nearByBonusList_.Size(); i++) {
				if (((int[])nearByBonusList_.ElementAt(i))[TenantData.NEARBY_B_UID] == t.uid_) {
					return true;
				}
			}
			return false;
		}

		//建てた・壊した・動かした後: 全部の施設のパラメータとピラミッドの魅力・Pﾊﾟﾜｰ
		public static void UpdateAllTenantParam() {
			for (int i = 0; i < udat_.tenantList_.Size(); i++) {
				((Tenant)udat_.tenantList_.ElementAt(i)).UpdateTenantParam();
			}
			udat_.SetPyramidCharmAndPPower();
		}

		//マップチップの外周を更新する: 建物(岩壁と足場を除く)の左右と上の三角、1階の地面。
		//1階の空いたチップは地面で通れる。建物のとなりは建物へ上る段(左が建物なら 1F_LSTAIR)
		public static void Update_outTriangle() {
			Mapchip[][] map = AppData.GetInstance().mapchip_;
			for (int y = 0; y < map.Length; y++) {
				for (int x = 0; x < map[y].Length; x++) {
					Mapchip m = map[y][x];
					for (int d = 0; d < m.outTriangle_.Length; d++) {
						m.outTriangle_[d] = Mapchip.OUTTRI_NOTHING;
					}
					m.aroundState_ = Mapchip.AROUNDSTATE_NONE;
					bool left = IsBody(Mapchip.GetMapchip(x - 1, y));
					bool right = IsBody(Mapchip.GetMapchip(x + 1, y));
					if (IsBody(m)) {
						if (!left) m.outTriangle_[3] = (sbyte)(y == 0 ? Mapchip.L_T_GROUND : Mapchip.L_T1);
						if (!right) m.outTriangle_[1] = (sbyte)(y == 0 ? Mapchip.R_T_GROUND : Mapchip.R_T1);
						if (!IsBody(Mapchip.GetMapchip(x, y + 1))) m.outTriangle_[0] = Mapchip.T_T1;
					} else if (y == 0 && m.GetTenant() == null && m.GetStair() == null) {
						m.isRoute_ = true;
						m.routeState_ = Mapchip.ROUTESTATE_PASS;
						m.aroundState_ = left ? Mapchip.AROUNDSTATE_1F_LSTAIR : right ? Mapchip.AROUNDSTATE_1F_RSTAIR : Mapchip.AROUNDSTATE_1F_GROUND;
					}
				}
			}
		}

		private static bool IsBody(Mapchip m) {
			return m != null && m.isExistObj_ && (m.GetTenant() == null || m.GetTenant().GetTenantData().storeType_ != TenantData.STORETYPE_ROCK);
		}

		//岩壁を掘り終えた: 崩れて、取れた石(buildStoneNumMin_)は資材置き場へ。崩した人は落ちている鉱石を拾いに行くか帰る
		public static void SetBrokenRock(Tenant tenant, Human human) {
			int[] spos = Map.MAPCHIP_SPOS[tenant.baseAddress_[1]][tenant.baseAddress_[0]];
			apdat_.AddEffectAnime(6, spos[0] + Camera.R_W / 2, spos[1] + Camera.TR_H / 2, 0, 0);
			udat_.rock_brokenNum_++;
			udat_.AddStone(tenant.GetTenantData().buildStoneNumMin_);
			TenantData.DestructRock(tenant.baseAddress_, true, true);
			human.ClearScript();
			if (Human.GetNearestOreObject(human) == null) {
				human.RegistFukidashi(Human.CF_ID_WORK_DIG_FINISH);
				human.AddCommandGoTenant(Human.GOMODE_GO_HOME);
			} else {
				human.ChangeDigPhase(Human.DIGPHASE_ORE_GO, null);
				human.AddCommandDigGoOre();
			}
		}

		//決まった動き [種類]{x, y, z, 1:宙(失敗したら宙から帰る) 3,4:速さ}。x,y は行き先のチップから、
		//0 階段を上る(1階下から) 1 階段を下りる(1階上から) 2 入口から出てくる 3 入口へ入る 4 事務室へ入る 5 事務室から出る
		//6 工作の位置へ 7 工作の位置へ(2) 8 工作の位置から 9 扉に入る 10 扉から出る([10][0][2] は扉の中の奥行き)
		public static readonly int[][][] SPMOVE_POS = {
			new int[][] { new int[] { 8, -Camera.TR_H + 4, 7, 1 }, new int[] { 20, -Camera.TR_H / 2, 7, 1 }, new int[] { 32, 0, 7, 1 } },
			new int[][] { new int[] { 32, Camera.TR_H - 4, 7, 1 }, new int[] { 20, Camera.TR_H / 2, 7, 1 }, new int[] { 8, 0, 7, 1 } },
			new int[][] { new int[] { 20, 0, 0, 0 }, new int[] { 20, 0, 7, 0 } },
			new int[][] { new int[] { 20, 0, 7, 0 }, new int[] { 20, 0, 0, 0 } },
			new int[][] { new int[] { 20, 0, 7, 0 }, new int[] { 20, 0, 2, 3 } },
			new int[][] { new int[] { 20, 0, 2, 0 }, new int[] { 20, 0, 7, 3 } },
			new int[][] { new int[] { 12, 0, 7, 0 }, new int[] { 12, 0, 3, 4 } },
			new int[][] { new int[] { 28, 0, 7, 0 }, new int[] { 28, 0, 3, 4 } },
			new int[][] { new int[] { 20, 0, 3, 0 }, new int[] { 20, 0, 7, 4 } },
			new int[][] { new int[] { 20, 0, 4, 0 }, new int[] { 20, 0, 1, 0 } },
			new int[][] { new int[] { 20, 0, 1, 0 }, new int[] { 20, 0, 7, 0 } },
		};

		//階段の行き先(上の階)のアドレス差 [階段の種類]{x, y}
		public static readonly int[][] STAIR_TO = { new int[] { 0, 1 } };

		//階段の描画位置 [rootIndex_]{x,y}
		public static readonly int[][] STAIR_OFF = { new int[] { 0, 0 } };

		//工事中・リニューアル中の幕
		public void Draw_curtain(Graphics g, int x, int y) {
			TenantData tenantData = GetTenantData();
			g.DrawScaledImage(apdat_.resComT_.img[IMG_CURTAIN], x, y, tenantData.sizeW_ * Camera.T_W, tenantData.sizeH_ * Camera.TR_H, 0, 0, 1, 1);
		}

		//岩壁の残り(x は中央)
		public void Draw_rockMeter(Graphics g, int x, int y) {
			DrawMeter(g, x, y, digPower_, digPowerMax_, Graphics.GetColorOfRGB(230, 160, 60));
		}

		//建設に届いた石(x は中央)
		public void Draw_buildMeter2(Graphics g, int x, int y) {
			DrawMeter(g, x, y, stoneNum_, buildStoneNum_, Graphics.GetColorOfRGB(0, 255, 50));
		}

		private static void DrawMeter(Graphics g, int x, int y, int value, int max, int color) {
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawRect(x - METER_W / 2, y - 6, METER_W - 1, 3);
			g.SetColor(Graphics.GetColorOfRGB(0, 0, 0));
			g.FillRect(x - METER_W / 2 + 1, y - 5, METER_W - 2, 2);
			g.SetColor(color);
			g.FillRect(x - METER_W / 2 + 1, y - 5, max <= 0 ? 0 : AppData.Clamp(value, 0, max) * (METER_W - 2) / max, 2);
		}

		//ちかちか(frame = 経過フレーム)
		public void Draw_twinkleEffect(Graphics g, int x, int y, int frame) {
			apdat_.DrawSeb(g, x + GetTenantData().sizeW_ * Camera.T_W / 2, y, apdat_.resEffect_.seb[SEB_TWINKLE], apdat_.resEffect_.img[IMG_TWINKLE], frame * 4 / TWINKLE_TIME);
		}

		//キャップストーンを置いた演出: 光の輪(cycle 周目、n コマ目)
		public static void Draw_efSetCapStone(Graphics g, int x, int y, int cycle, int n) {
			Camera.ConvertScreenToCamera(x, y, temp_cpos);
			apdat_.DrawSeb(g, temp_cpos[0], temp_cpos[1] - cycle * 4, apdat_.resEffect_.seb[SEB_TWINKLE], apdat_.resEffect_.img[IMG_TWINKLE], n);
		}

		//キャップストーンで完成した施設が光る
		public static void Draw_efSetCapStone_tenant(Graphics g, int x, int y, int n, TenantData tenantData) {
			Camera.ConvertScreenToCamera(x, y, temp_cpos);
			apdat_.DrawSeb(g, temp_cpos[0], temp_cpos[1], apdat_.resTest_.seb[tenantData.seb_], apdat_.resTest_.img[tenantData.img_], n);
		}

		//絵の番号(仮の絵: 番号だけが意味を持つ)
		const int IMG_CURTAIN = 40;
		const int IMG_TWINKLE = 29;
		const int SEB_TWINKLE = 10;
		const int METER_W = 24;
	}
}
