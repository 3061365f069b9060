namespace cfg
{
	// このアプリの設定
	public class MyConfig
	{
		// タイトルを飛ばして新規ゲーム
		public const bool TITLE_THROUGH = false;
	}
}
