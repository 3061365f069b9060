namespace system.form {
	using kairo.unity.form;

	// friend registration (BririlinService pushes it for a user with an id and no friend entry)
	public class FriendForm : FormBase {

		int mode_;

		public FriendForm(int mode) : base(11) {
			mode_ = mode;
		}

		public override bool Init() {
			throw new System.NotImplementedException("FriendForm.Init");
		}
	}
}
