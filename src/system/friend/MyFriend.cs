namespace system.friend {
	using System.IO;
	using java.util;
	using kairo.unity.util;

	// friend registration kept in the system save: strs[0] name, ints[1] the id sent with it
	public class FriendSave {
		public SecureString[] strs = { new SecureString(string.Empty) };
		public SecureInt[] ints = { new SecureInt(0), new SecureInt(0) };
	}

	// the friend service
	public class MyFriend {

		static MyFriend instance_;

		public int FRIEND_MAX = 10;

		public Vector friendList_;
		public FriendSave friSave_;

		MyFriend() {
			Init();
		}

		public static MyFriend GetInstance() {
			if(instance_ == null) instance_ = new MyFriend();
			return instance_;
		}

		public void Init() {
			friSave_ = new FriendSave();
			friendList_ = new Vector();
		}

		public bool CheckRegistFriend() {
			return SecureString.ToString(friSave_.strs[0]).Length > 0;
		}

		public void CgiRegistFriend(string name, int id) {
			throw new System.NotImplementedException("MyFriend.CgiRegistFriend");
		}

		public void RefreshFriendList() {
			throw new System.NotImplementedException("MyFriend.RefreshFriendList");
		}

		public void UpdateRandomFriend() {
			throw new System.NotImplementedException("MyFriend.UpdateRandomFriend");
		}

		public void Load(byte[] data) {
			Init();
			if(data == null || data.Length == 0) return;
			BinaryReader r = new BinaryReader(new MemoryStream(data));
			friSave_.strs[0] = new SecureString(r.ReadString());
			for(int i = 0; i < friSave_.ints.Length; i++) {
				friSave_.ints[i] = new SecureInt(r.ReadInt32());
			}
		}

		public byte[] Write() {
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			w.Write(SecureString.ToString(friSave_.strs[0]));
			foreach(SecureInt i in friSave_.ints) {
				w.Write(i.Get());
			}
			w.Flush();
			return m.ToArray();
		}

		// the game save holds no friend data
		public void NewGame(bool take) {}

		public void LoadGame(byte[] data) {}

		public byte[] WriteGame() {
			return new byte[0];
		}
	}
}
