namespace form {

	// debug form (only BootForm.CreateAllClass makes one; Config.DEBUG is off)
	public class DebugForm : MyFormBase {

		public DebugForm() : base(2) {}
	}
}
