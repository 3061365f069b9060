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
		public int buildLeisureTime_;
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

		//在庫の石がある石保管所か
		public bool IsHaveStone() {
			return BitUtil.Check(GetTenantData().flag_, TenantData.FLAG_STOCKSTONE) && stone_stockNum_ > 0;
		}

		//施設の上に出す吹き出し(AppData 17:"オープン","パワースポット",…)
		public void RegistTenantFukidashi(int id, int wait) {
			fukidashi_ = new int[] { id, wait };
		}

		//施設のエフェクト(14:ちかちか)
		public void AddEffectAnime(int id, int x, int y, int wait, int value) {
			effect_ = new int[] { id, -wait, x, y, value };
		}

		public static int GetBaseTenantParam(int paramId, int point, TenantData tenantData) {
			throw new System.NotImplementedException("Tenant.GetBaseTenantParam");
		}

		public void SetAddTenantParam(int mode, int[] addParam) {
			throw new System.NotImplementedException("Tenant.SetAddTenantParam");
		}

		public void UpdateTenantParam() {
			throw new System.NotImplementedException("Tenant.UpdateTenantParam");
		}

		//マップチップの外周(outTriangle_ / outRock_ / aroundState_ / railing_)を更新する
		public static void Update_outTriangle() {
			throw new System.NotImplementedException("Tenant.Update_outTriangle");
		}

		public static bool IsExistStockStoneTenant() {
			throw new System.NotImplementedException("Tenant.IsExistStockStoneTenant");
		}

		public static bool IsExistStockStoneTenant2() {
			throw new System.NotImplementedException("Tenant.IsExistStockStoneTenant2");
		}

		public static bool IsExistCraftClerkInWorkshop(Tenant tenant, Human human) {
			throw new System.NotImplementedException("Tenant.IsExistCraftClerkInWorkshop");
		}

		//岩壁を掘り終えた
		public static void SetBrokenRock(Tenant tenant, Human human) {
			throw new System.NotImplementedException("Tenant.SetBrokenRock");
		}

		//階段・入口・エレベーターなどの移動経路 [MoveNode.MC_～の種類][点]{x,y,z,速度}
		public static int[][][] SPMOVE_POS {
			get { throw new System.NotImplementedException("Tenant.SPMOVE_POS"); }
		}

		//階段の行き先のアドレス差
		public static int[][] STAIR_TO {
			get { throw new System.NotImplementedException("Tenant.STAIR_TO"); }
		}

		//階段の描画位置 [rootIndex_]{x,y}
		public static int[][] STAIR_OFF {
			get { throw new System.NotImplementedException("Tenant.STAIR_OFF"); }
		}

		public void Draw_curtain(Graphics g, int x, int y) {
			throw new System.NotImplementedException("Tenant.Draw_curtain");
		}

		public void Draw_rockMeter(Graphics g, int x, int y) {
			throw new System.NotImplementedException("Tenant.Draw_rockMeter");
		}

		public void Draw_buildMeter2(Graphics g, int x, int y) {
			throw new System.NotImplementedException("Tenant.Draw_buildMeter2");
		}

		public void Draw_twinkleEffect(Graphics g, int x, int y, int frame) {
			throw new System.NotImplementedException("Tenant.Draw_twinkleEffect");
		}

		public static void Draw_efSetCapStone(Graphics g, int x, int y, int cycle, int n) {
			throw new System.NotImplementedException("Tenant.Draw_efSetCapStone");
		}

		public static void Draw_efSetCapStone_tenant(Graphics g, int x, int y, int n, TenantData tenantData) {
			throw new System.NotImplementedException("Tenant.Draw_efSetCapStone_tenant");
		}
	}
}
