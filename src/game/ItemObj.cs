using java.util;
using kairo.unity.m3d4.util3d;
using data;
using main;

namespace game
{
	// マップ上に落ちている鉱石などの拾得物: 岩壁から放物線を描いて飛び出し、そのチップの床に落ちる
	public class ItemObj
	{
		public Vector3D pos_ = new Vector3D();	//落ちる位置(グローバル座標)
		public int state_;				//2:拾われた
		public int treasureType_;		//ItemData.type_
		public int treasureDataId_;		//ItemDataのID
		int cnt_;						//飛び出してからのフレーム
		float startX_;					//飛び出した x(チップの中央)

		const int DROP_TIME = 15;		//飛んでいる時間(フレーム)と高さ
		const int DROP_HEIGHT = 24;
		const int ICON_MODE = 10;		//従業員が持っている鉱石と同じアイコン

		static Vector list_ = new Vector();
		static Mapchip[][] map_;
		static Vector3D temp_pos = new Vector3D();
		static int[] temp_cpos = new int[2];

		//落ちている物(マップが作り直される=新しいゲームかロードで空になる)
		public static Vector GetList() {
			Mapchip[][] map = AppData.GetInstance().mapchip_;
			if (map != map_) {
				list_.RemoveAllElements();
				map_ = map;
			}
			return list_;
		}

		public void ChangeState(int state) {
			state_ = state;
		}

		//address から放物線を描いて落ちる拾得物を登録する
		public static void RegistDropItem2_parabola(int[] address, int treasureType, int treasureDataId) {
			ItemObj item = new ItemObj();
			Camera.ConvertScreenToGlobal(Map.MAPCHIP_SPOS[address[1]][address[0]], item.pos_);
			item.startX_ = item.pos_.x_ + Camera.R_W / 2;
			item.pos_.x_ += GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 5, Camera.R_W - 5, true);
			item.pos_.z_ = GameUtil.RateConvert(GameUtil.Random(100), 0, 99, 3, Camera.R_H - 3, true);
			item.treasureType_ = treasureType;
			item.treasureDataId_ = treasureDataId;
			GetList().AddElement(item);
		}

		//毎フレーム、マップと一緒に: 飛んでいる物を進めてZソートへ。拾われた物は除く
		public static void Draw() {
			AppData apdat = AppData.GetInstance();
			Vector list = GetList();
			for (int i = list.Size() - 1; i >= 0; i--) {
				ItemObj item = (ItemObj)list.ElementAt(i);
				if (item.state_ == 2) {
					list.RemoveElementAt(i);
					continue;
				}
				temp_pos.Set(item.pos_);
				temp_pos.x_ = GameUtil.RateConvert(item.cnt_, 0, DROP_TIME, item.startX_, item.pos_.x_);
				temp_pos.y_ += GameUtil.GetParabolaPos(DROP_HEIGHT, DROP_TIME + 1, item.cnt_);
				Camera.ConvertGlobalToCamera(temp_pos, temp_cpos);
				apdat.InsertGameObject(3, 16, i, temp_cpos[1] + 1, 0, ICON_MODE, apdat.itemData_[item.treasureDataId_].icon_, temp_cpos[0] - 8, temp_cpos[1] - 16);
				item.cnt_ = AppData.ClampMax(item.cnt_ + 1, DROP_TIME);
			}
		}

		//拾得物を手に入れる
		public static void Proc_getTreasure2(int treasureType, int treasureDataId) {
			AppData apdat = AppData.GetInstance();
			ItemData itemData = apdat.itemData_[treasureDataId];
			itemData.AddItem();
			apdat.AddPopupMessage(15, itemData.name_);
		}
	}
}
