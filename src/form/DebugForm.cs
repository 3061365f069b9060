namespace form {

	// デバッグ用(Config.DEBUG はオフ)
	public class DebugForm : MyFormBase {

		public DebugForm() : base(2) {}
	}
}
