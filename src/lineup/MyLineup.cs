namespace lineup {

	// the maker's other apps; nothing fetches a lineup here, so only the saved bytes are kept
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
