using System;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game
{
	// タイトル画面の客表示
	public partial class UserData
	{
		public static void SetDispPlayerData(int seb, int imgId, int anime, int direct, int frame, int objType)
		{
			throw new NotImplementedException("UserData.SetDispPlayerData");
		}

		public static void DrawDispPlayer(Graphics g, int x, int y)
		{
			throw new NotImplementedException("UserData.DrawDispPlayer");
		}

		public static void DrawDispPlayer(Graphics g, int x, int y, int anime)
		{
			throw new NotImplementedException("UserData.DrawDispPlayer");
		}
	}
}
