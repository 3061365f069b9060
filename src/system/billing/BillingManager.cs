namespace system.billing {

	// 課金(支払いはされない。テストは items_ を設定できる)
	public class BillingManager {

		static BillingManager instance_;

		public BillingItem[] items_ = new BillingItem[0];

		public static BillingManager GetInstance() {
			if(instance_ == null) instance_ = new BillingManager();
			return instance_;
		}

		public BillingItem[] GetItems() {
			return items_;
		}
	}
}
