namespace system.billing {
	using java.lang;
	using kairo.unity.util;

	// 課金アイテム(商品ID "種類_値")
	public class BillingItem {

		// フラグ: ゲーム内で付与
		public const int TYPE_IN_GAME_ADD = 1;

		public int id_;
		string name_;
		string productId_;
		int flag_;

		public BillingItem(int id, string name, string productId, int flag) {
			id_ = id;
			name_ = name;
			productId_ = productId;
			flag_ = flag;
		}

		public bool Check(int flag) {
			return (flag_ & flag) != 0;
		}

		public string GetName() {
			return name_;
		}

		public string GetProductId() {
			return productId_;
		}

		public string GetProvisionType() {
			return StringUtil.Split(productId_, "_")[0];
		}

		public string GetProvisionValueText() {
			string[] s = StringUtil.Split(productId_, "_");
			return s.Length > 1 ? s[1] : string.Empty;
		}

		// "on" 1, "off" 0, それ以外は数値
		public int GetProvisionValue() {
			string v = GetProvisionValueText();
			if(v.Equals("on")) return 1;
			if(v.Equals("off")) return 0;
			return JInteger.ParseInt(v);
		}
	}
}
