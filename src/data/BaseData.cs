namespace data
{
	// 全データクラスの基底
	public class BaseData
	{
		public int id_;
		public int state_;
		public int stateCnt_;
		public bool new_;
		public int flag_;
	}
}
