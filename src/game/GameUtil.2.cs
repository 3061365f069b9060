namespace game
{
	public partial class GameUtil
	{
		// 5引数版は範囲で切る(ch_limit=true): CustomerData の RateConvert(n,0,50,0,50) は切らなければ何もしない
		public static int RateConvert(int x, int c1min, int c1max, int c2min, int c2max)
		{
			return RateConvert(x, c1min, c1max, c2min, c2max, true);
		}

		public static float RateConvert(float x, float c1min, float c1max, float c2min, float c2max)
		{
			return RateConvert(x, c1min, c1max, c2min, c2max, true);
		}
	}
}
