namespace system.billing {

	// the app store: it answers unpaid, so nothing is bought; a test may set items_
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
