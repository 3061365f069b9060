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

		//空の画像が切り替わる時刻(UserData.monthCnt_)
		public static int[] SKYIMG_CNT {
			get { throw new System.NotImplementedException("Map.SKYIMG_CNT"); }
		}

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

		//敷地内か
		public static bool IsInMap(int x, int y) {
			throw new System.NotImplementedException("Map.IsInMap");
		}

		//カメラが上がれる一番上のアドレスY
		public int GetTopAddressY() {
			throw new System.NotImplementedException("Map.GetTopAddressY");
		}
	}
}
