// Stands in for the framework's form manager (kairo.unity.form.FormManagerBase): the real form stack.
using System.Collections.Generic;
using kairo.unity.ui;

namespace kairo.unity.form {
	public class FormManagerBase {
		public static FormManagerBase instance_;
		// held by the host for a whole frame, so that worker threads change the stack between frames
		internal static readonly object lock_ = new object();
		private readonly List<FormBase> forms_ = new List<FormBase>();
		internal int changes_;
		private FormBase current_;	// the form whose Update runs now
		internal FormBase drawing_;	// the form whose Draw runs now

		public FormManagerBase() { instance_ = this; }

		public virtual bool Push(FormBase f) { return Push(null, f); }

		// pushes b directly above its parent a (on top when a is not on the stack), so that forms pushed over one parent
		// in one step show in the order they were pushed
		public bool Push(FormBase a, FormBase b) {
			lock(lock_) {
				int i = a == null ? -1 : forms_.IndexOf(a);
				forms_.Insert(i < 0 ? forms_.Count : i + 1, b);
				return b.Init();
			}
		}

		public bool Pop() { return Pop(GetTopForm()); }

		// removes f; the form below gets Resume when f was the top
		public bool Pop(FormBase f) {
			lock(lock_) {
				if(f == null || !forms_.Contains(f)) return false;
				bool top = f == GetTopForm();
				f.Finish();
				forms_.Remove(f);
				if(top && forms_.Count > 0) GetTopForm().Resume();
				return true;
			}
		}

		public bool ChangeCurrentForm(FormBase f, bool keep) {
			lock(lock_) {
				RemoveAllForms();
				changes_++;
				return Push(f);
			}
		}

		public bool RemoveAllForms() {
			lock(lock_) {
				while(forms_.Count > 0) {
					FormBase top = GetTopForm();
					top.Finish();
					forms_.Remove(top);
				}
				return true;
			}
		}

		public FormBase GetTopForm() { lock(lock_) return forms_.Count > 0 ? forms_[forms_.Count - 1] : null; }
		// the form being updated (the top one between frames)
		public FormBase GetCurrentForm() { lock(lock_) return current_ != null && forms_.Contains(current_) ? current_ : GetTopForm(); }
		public FormBase GetForm(int index) { lock(lock_) return forms_[index]; }
		public int GetFormsNum() { lock(lock_) return forms_.Count; }
		internal bool Has(FormBase f) { lock(lock_) return forms_.Contains(f); }

		public bool IsPause() { return false; }
		public long GetFps() { return 1000 / IApplication.frameMs_; }
		public bool IsCapturing() { return false; }

		// every form is drawn every frame anyway
		public void DrawAllForms() {}

		public void UpdateFrame() {
			current_ = GetTopForm();
			try { if(current_ != null) current_.Update(); } finally { current_ = null; }
		}

		public void DrawFrame(Graphics g) {
			FormBase[] forms;
			lock(lock_) forms = forms_.ToArray();
			try {
				foreach(FormBase f in forms) {
					drawing_ = f;
					f.Draw(g);
				}
			} finally { drawing_ = null; }
		}
	}
}
