using System;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game
{
	// ゲーム画面: ピラミッド・客の出現・描画
	public partial class UserData
	{
		public static int CLERK_TIME_STOP_WORK { get { throw new NotImplementedException("UserData.CLERK_TIME_STOP_WORK"); } }
		public static int CUSTOMER_TIME_RETURN { get { throw new NotImplementedException("UserData.CUSTOMER_TIME_RETURN"); } }
		public static int CUSTOMER_TIME_STOPUSETENANT { get { throw new NotImplementedException("UserData.CUSTOMER_TIME_STOPUSETENANT"); } }

		public int GetPyramidTopY()
		{
			throw new NotImplementedException("UserData.GetPyramidTopY");
		}

		public int GetPyramidStoneNum()
		{
			throw new NotImplementedException("UserData.GetPyramidStoneNum");
		}

		public void Update_nodeEdge()
		{
			throw new NotImplementedException("UserData.Update_nodeEdge");
		}

		public void UpdateTruck()
		{
			throw new NotImplementedException("UserData.UpdateTruck");
		}

		public void UpdateCapstoneSetableNum()
		{
			throw new NotImplementedException("UserData.UpdateCapstoneSetableNum");
		}

		public bool ChHitCapstone(int x, int y, int[] capStone)
		{
			throw new NotImplementedException("UserData.ChHitCapstone");
		}

		public void ChCustomerAppear()
		{
			throw new NotImplementedException("UserData.ChCustomerAppear");
		}

		public int[] SetAppearCharaTypeAndDataId(int mode, bool flag)
		{
			throw new NotImplementedException("UserData.SetAppearCharaTypeAndDataId");
		}

		public Human AppearHuman(int uid, int objType, int dataId)
		{
			throw new NotImplementedException("UserData.AppearHuman");
		}

		public void SetAppearParam(Human human)
		{
			throw new NotImplementedException("UserData.SetAppearParam");
		}

		public void RegistRBWindow(int[] data)
		{
			throw new NotImplementedException("UserData.RegistRBWindow");
		}

		public void Draw_rightTopCommonInfo(Graphics g, int x, int y, bool flag)
		{
			throw new NotImplementedException("UserData.Draw_rightTopCommonInfo");
		}
	}
}
