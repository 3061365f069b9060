using kairo.unity.m3d4.util3d;
using data;
using main;

namespace game
{
	// マップ上に落ちている鉱石などの拾得物
	public class ItemObj
	{
		public Vector3D pos_ = new Vector3D();
		public int state_;				//2:拾われた
		public int treasureType_;		//ItemData.type_
		public int treasureDataId_;		//ItemDataのID

		public void ChangeState(int state) {
			state_ = state;
		}

		//address から放物線を描いて落ちる拾得物を登録する
		public static void RegistDropItem2_parabola(int[] address, int treasureType, int treasureDataId) {
			throw new System.NotImplementedException("ItemObj.RegistDropItem2_parabola");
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
