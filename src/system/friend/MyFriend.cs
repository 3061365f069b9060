namespace system.friend {
	using System.IO;
	using java.util;
	using kairo.unity.io;
	using kairo.unity.util;

	// システムセーブのフレンド登録: strs[0] 名前, ints[1] id
	public class FriendSave {
		public SecureString[] strs = { new SecureString(string.Empty) };
		public SecureInt[] ints = { new SecureInt(0), new SecureInt(0) };
	}

	// フレンド: サーバーに登録した id と名前
	public class Friend {
		public int id_;
		public string name_;

		public Friend(int id, string name) {
			id_ = id;
			name_ = name;
		}
	}

	// フレンド機能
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

		// サーバー(ServerStub)の値: friend.num = 登録した人数(id は 1 から), friend.<id> = 名前, friends.<id> = フレンドの id(","区切り)
		static string[] Cgi(string body) {
			return ServerStub.Post("friend", body).Split('\n');
		}

		// 名前を登録する。id 0 なら新しい id をもらう
		public void CgiRegistFriend(string name, int id) {
			if(id == 0) {
				id = ParseId(Cgi("friend.num")[0]) + 1;
				Cgi("friend.num=" + id);
			}
			Cgi("friend." + id + "=" + name);
			friSave_.strs[0] = new SecureString(name);
			friSave_.ints[1] = new SecureInt(id);
		}

		// サーバーにあるフレンドを名前とともに読み直す(名前のなくなった人は外す)
		public void RefreshFriendList() {
			friendList_.RemoveAllElements();
			foreach(string s in Cgi("friends." + friSave_.ints[1].Get())[0].Split(',')) {
				AddFriend(ParseId(s));
			}
		}

		// 登録した人からランダムに FRIEND_MAX 人までフレンドを足し、サーバーに送る
		public void UpdateRandomFriend() {
			if(!CheckRegistFriend()) return;
			int me = friSave_.ints[1].Get();
			Vector ids = new Vector();
			for(int id = ParseId(Cgi("friend.num")[0]); id > 0; id--) {
				if(id != me && FindFriend(id) == null) ids.AddElement(id);
			}
			while(friendList_.Size() < FRIEND_MAX && ids.Size() > 0) {
				int i = game.GameUtil.Random(ids.Size());
				AddFriend((int)ids.ElementAt(i));
				ids.RemoveElementAt(i);
			}
			string[] list = new string[friendList_.Size()];
			for(int i = 0; i < list.Length; i++) {
				list[i] = "" + ((Friend)friendList_.ElementAt(i)).id_;
			}
			Cgi("friends." + me + "=" + string.Join(",", list));
		}

		void AddFriend(int id) {
			string name = id > 0 ? Cgi("friend." + id)[0] : "";
			if(name.Length > 0) friendList_.AddElement(new Friend(id, name));
		}

		Friend FindFriend(int id) {
			for(int i = 0; i < friendList_.Size(); i++) {
				Friend f = (Friend)friendList_.ElementAt(i);
				if(f.id_ == id) return f;
			}
			return null;
		}

		static int ParseId(string s) {
			int id;
			return int.TryParse(s, out id) ? id : 0;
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

		// ゲームのセーブにフレンドのデータはない
		public void NewGame(bool take) {}

		public void LoadGame(byte[] data) {}

		public byte[] WriteGame() {
			return new byte[0];
		}
	}
}
