namespace Assets.Scripts.data
{
	// 初回起動の記録
	public class MonkeyForBanhao
	{
		public static bool IsCreateRecordStoreOK;
	}
}
