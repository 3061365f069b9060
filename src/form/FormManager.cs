namespace form {
	using kairo.unity.form;

	// フォームの管理
	public class FormManager : FormManagerBase {

		static FormManager one_;

		// 最初に作ったものをインスタンスにする
		public FormManager() {
			if(one_ == null) one_ = this;
			else instance_ = one_;
		}

		public static FormManager GetInstance() {
			return one_ != null ? one_ : new FormManager();
		}
	}
}
