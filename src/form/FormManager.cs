namespace form {
	using kairo.unity.form;

	// the game's form stack (FormManagerBase does the work)
	public class FormManager : FormManagerBase {

		static FormManager one_;

		// the first one made stays the instance (BootForm.CreateAllClass makes a throwaway one)
		public FormManager() {
			if(one_ == null) one_ = this;
			else instance_ = one_;
		}

		public static FormManager GetInstance() {
			return one_ != null ? one_ : new FormManager();
		}
	}
}
