namespace lineup {

	// 他のアプリの紹介(保存したデータを持つだけ)
	public class MyLineup {

		static MyLineup instance_;

		byte[] data_ = new byte[0];

		public static MyLineup GetInstance() {
			if(instance_ == null) instance_ = new MyLineup();
			return instance_;
		}

		public void Init() {}

		public void Load(byte[] data) {
			data_ = data != null ? data : new byte[0];
		}

		public byte[] Write() {
			return data_;
		}
	}
}
