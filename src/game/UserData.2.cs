using System;
using kairo.unity.ui;
using main;

namespace game
{
	// タイトル画面の客など、Human を持たずに描く人物(Human.SetDrawParam と同じ決め方、持ち物・特殊客なし)
	public partial class UserData
	{
		static int dispSeb_;		// resHuman_ のシーケンス
		static int dispImg_;		// resHuman_ の人物画像
		static int dispFrame_;		// シーケンスのフレーム

		// seb = アニメ(Human.HUMAN_ANIME_SEB の行), anime = そのコマ, direct = 1 右 / 2 左, objType = 0 店員 / 1 客
		public static void SetDispPlayerData(int seb, int imgId, int anime, int direct, int frame, int objType)
		{
			dispSeb_ = Human.HUMAN_ANIME_SEB[seb][objType];
			if(seb == 6 || seb == 7) {
				if(anime > 2 && anime < Human.HUMAN_ANIME[6].Length - 1) dispSeb_++;
			}
			else if(seb != 4 && seb != 8 && seb != 12 && direct == 1) {
				dispSeb_++;
			}
			dispImg_ = imgId;
			dispFrame_ = Human.HUMAN_ANIME_SEB_F[seb][anime];
		}

		public static void DrawDispPlayer(Graphics g, int x, int y)
		{
			DrawDispPlayer(g, x, y, 0);
		}

		// 足元 x,y に描く
		public static void DrawDispPlayer(Graphics g, int x, int y, int anime)
		{
			apdat_.DrawSeb(g, x, y, apdat_.resHuman_.seb[dispSeb_], apdat_.resHuman_.img[dispImg_], dispFrame_);
		}
	}
}
