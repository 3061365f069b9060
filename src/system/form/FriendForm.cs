namespace system.form {
	using kairo.unity.ui;
	using kairo.unity.util;
	using kfw.panel;
	using main;
	using system.friend;

	// フレンド登録(BririlinService が id のある未登録の人に出す): 名前を入れてもらいサーバーに登録する。空か取り消しなら登録しないで閉じる
	public class FriendForm : global::form.MyFormBase {

		MyFriend friend_;

		public FriendForm(int mode) : base(11) {}

		public override bool Init() {
			base.Init();
			friend_ = MyFriend.GetInstance();
			SetSoftLabel(null, AppData.softLabels_[3], null, null);
			new MainPanel(LT("ﾌﾚﾝﾄﾞに見せる名前(全角７文字)"), "", 14).Show(canvas_, (string name) => {
				if(name == null || name.Trim().Length == 0) {
					Pop();
				} else {
					friend_.CgiRegistFriend(name.Trim(), friend_.friSave_.ints[1].Get());
				}
			});
			return true;
		}

		public override bool Update() {
			base.Update();
			if(friend_.CheckRegistFriend() && (canvas_.CheckKeyPulse(Canvas.fire) || apdat_.IsPushSoftLabel(3))) {
				Pop();
			}
			return true;
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			apdat_.DrawWindow(g, 200, 64, 0, "ﾌﾚﾝﾄﾞ登録");
			g.SetColor(Graphics.GetColorOfRGB(60, 40, 20));
			if(friend_.CheckRegistFriend()) {
				g.DrawString(LT("<0>さんを登録しました", SecureString.ToString(friend_.friSave_.strs[0])), 120, 112, 2);
				g.DrawString("ID " + friend_.friSave_.ints[1].Get(), 120, 128, 2);
			} else {
				g.DrawString(LT("名前を入力してください"), 120, 120, 2);
			}
		}
	}
}
