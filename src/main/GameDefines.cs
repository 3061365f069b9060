using kairo.unity.ui;

namespace main
{
	// ビルドごとの設定
	public class GameDefines
	{
		// 製品サイト(本当のURLは不明: ローカルの仮の値)
		public const string URL_SITE = "https://example.invalid/pyramid";
		// sysSave_.ints のパッド設定の位置
		public const int SYSTEM_GAME_PAD = 15;

		public static bool ADMOB_ENABLE = false;
		public static bool B_NeedCallSDKQuit = false;
		public static bool NoLanguageFrom = false;

		// 広告バナー(320x50)を画面の幅に合わせた高さ
		public static int GetAdHeight()
		{
			return IApplication.GetCurrentApp().GetWidth() * 50 / 320;
		}
	}
}
