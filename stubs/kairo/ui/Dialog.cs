// Stands in for the framework's native dialog (kairo.unity.ui.Dialog): printed as `dialog TITLE: TEXT`, closed by the next `key fire`.
namespace kairo.unity.ui {
	public class Dialog {
		private readonly string title_;
		private string text_;

		public Dialog(int type, string title) { title_ = title; }

		public void SetText(string text) { text_ = text; }

		// modal: returns when the device dismisses it
		public void Show() {
			IApplication.Print("dialog " + title_ + ": " + text_);
			IApplication.GetCurrentApp().WaitDismiss();
		}
	}
}
