using data;
using main;
using kairo.unity.util;

namespace game
{
	// マップ(マップチップの並び)の情報
	public class Map
	{
		//経路の接続タイプ(MoveNode.MC_～の上位ビット)
		public const int MAPCHIP_CONNECTED_TYPE_TENANT = 65536;
		public const int MAPCHIP_CONNECTED_TYPE_TENANT_IN = 131072;
		public const int MAPCHIP_CONNECTED_TYPE_TENANT_OUT = 262144;

		//マップチップのスクリーン座標[y][x]{x,y} (Camera.SetBaseMassData)
		public static int[][][] MAPCHIP_SPOS;

		//空の画像が切り替わる時刻(UserData.monthCnt_) {昼, 夕方, 夜}
		public static readonly int[] SKYIMG_CNT = { 0, UserData.CUSTOMER_TIME_STOPUSETENANT, UserData.CLERK_TIME_STOP_WORK };

		private static Map instance_;

		public Map() {
			instance_ = this;
		}

		public static Map GetInstance() {
			if (instance_ == null) {
				new Map();
			}
			return instance_;
		}

		//敷地内か: 地面から上の、カメラの左端(Camera.CAMERA_ADDRESS)からトラックの手前まで
		public static bool IsInMap(int x, int y) {
			AppData apdat = AppData.GetInstance();
			return x >= Camera.CAMERA_ADDRESS[0][0] && x < UserData.GetInstance().truckAddress_[0]
				&& y >= 0 && y < apdat.mapchip_.Length;
		}

		//カメラが上がれる一番上のアドレスY: ピラミッドの上3段まで
		public int GetTopAddressY() {
			return AppData.Clamp(UserData.GetInstance().GetPyramidTopY() + 3, 3, Camera.CAMERA_ADDRESS[0][1]);
		}

		//ゲーム画面を開くとき: 施設の種類、マップチップの位置、外周と経路(経路はセーブされない)
		public void Setup() {
			AppData apdat = AppData.GetInstance();
			TenantData.tenantData_route = Find(TenantData.FLAG_ROUTE);
			TenantData.tenantData_route_footing = Find(TenantData.FLAG_ROUTE_FOOTING);
			TenantData.tenantData_empty = Find(TenantData.FLAG_EMPTY_ROOM);
			TenantData.tenantData_empty_footing = Find(TenantData.FLAG_EMPTY_ROOM_FOOTING);
			TenantData.tenantData_stair = Find(TenantData.FLAG_STAIR);
			TenantData.tenantData_elevator = Find(TenantData.FLAG_ELEVATOR);
			TenantData.tenantData_rock = Find(TenantData.FLAG_ROCK);
			TenantData.tenantData_stockStone = Find(TenantData.FLAG_STOCKSTONE);
			TenantData.tenantData_capStone = Find(TenantData.FLAG_CAPSTONE);
			TenantData.tenantData_sphinx = Find(TenantData.FLAG_SPHINX);
			TenantData.tenantData_obelisk = Find(TenantData.FLAG_OBELISK);
			TenantData.tenantData_magicCarpet = System.Array.Find(apdat.tenantData_, d => d.storeType_ == TenantData.STORETYPE_MAGICCARPET);
			TenantData.tenantData_clerkRooms = System.Array.FindAll(apdat.tenantData_, d => BitUtil.Check(d.flag_, TenantData.FLAG_CLERKROOM));
			Camera.GetInstance().SetBaseMassData(Camera.T_W, Camera.T_H, Camera.R_H);
			Tenant.Update_outTriangle();
			UserData udat = UserData.GetInstance();
			udat.Update_nodeEdge();
			udat.Update_calNeedData();
			udat.SetPyramidCharmAndPPower();
		}

		private static TenantData Find(int flag) {
			return System.Array.Find(AppData.GetInstance().tenantData_, d => BitUtil.Check(d.flag_, flag));
		}
	}
}
