// Stands in for the framework's form base class (kairo.unity.form.FormBase): one screen of the form stack.
using kairo.unity.ui;

namespace kairo.unity.form {
	public class FormBase {
		private readonly int id_;
		private string[] softLabels_ = new string[4];

		public FormBase(int id) { id_ = id; }

		public int GetId() { return id_; }

		public virtual bool Init() { return true; }
		public virtual bool Update() { return true; }
		public virtual void Draw(Graphics g) {}
		public virtual bool Resume() { return true; }
		public virtual bool Finish() { return true; }
		public virtual int GetTouchValue(int type, int index) { return 0; }
		public virtual void SetTouchValue(int type, int value) {}
		public virtual bool CheckMainWindow() { return false; }

		// places f directly above this form
		public bool Push(FormBase f) { return FormManagerBase.instance_.Push(this, f); }
		// closes this form (the game pushes a follow-up form and then pops the one that pushed it)
		public bool Pop() { return FormManagerBase.instance_.Pop(this); }

		public void SetSoftLabel(string left, string right, string a, string b) { softLabels_ = new string[] { left, right, a, b }; }
		public string GetLeftSoftLabel() { return softLabels_[0]; }
		public string GetRightSoftLabel() { return softLabels_[1]; }

		// usable while it is on the form stack (callers wait on it until the form closes)
		public bool CheckUsable() { return FormManagerBase.instance_ != null && FormManagerBase.instance_.Has(this); }
	}
}
