// Stands in for the framework's service base (kairo.unity.system.BririlinBase): a local service (no network) whose hooks the host drives.
using System;
using System.Threading;
using java.io;
using kairo.unity.io;
using kairo.unity.ui;

namespace kairo.unity.system {
	public class BririlinBase {
		public static BririlinBase instance_;
		// this build's version
		protected int appliVersion_ = 100;
		protected bool start_;
		private bool init_;

		public bool IsInit() { return init_; }
		// the sign-in has a user id when GAME_USER_ID gives one
		protected bool CheckUserId() { return !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_USER_ID")); }
		// the server's latest version (service.version), this build's while it names none
		protected int GetLatestVersion() {
			int v;
			return int.TryParse(ServerStub.Post("service", "service.version").Split('\n')[0], out v) ? v : appliVersion_;
		}

		protected virtual void OnInit() {}
		protected virtual void OnLoad(InputStream stream) {}
		protected virtual void OnWrite(OutputStream os) {}
		protected virtual void OnNewGame(bool take) {}
		protected virtual void OnLoadGame(InputStream stream) {}
		protected virtual void OnWriteGame(OutputStream os) {}
		protected virtual void Connected(string cgi, byte[] send, bool split) {}

		public virtual void OnStart() {}
		public virtual void Update() {}
		public virtual void Finish() {}
		public virtual void Save() {}
		public virtual void SaveAll() {}

		// the service's part of the system save (set up first, when the boot reads it before the host starts) and of the game save
		public void Load(InputStream stream) {
			if(!init_) Init();
			OnLoad(stream);
		}
		public void Write(OutputStream os) { OnWrite(os); }
		public void NewGame(bool take) { OnNewGame(take); }
		public void LoadGame(InputStream stream) { OnLoadGame(stream); }
		public void WriteGame(OutputStream os) { OnWriteGame(os); }

		// host: once at the start, and (OnStart on a worker thread, as it waits on forms) once the boot is over
		internal void Init() {
			OnInit();
			init_ = true;
		}

		internal void Start() {
			new Thread(() => {
				try {
					OnStart();
					// what the start changed (the registration) is kept with the system save at once
					lock(kairo.unity.form.FormManagerBase.lock_) Save();
				} catch(Exception e) { IApplication.GetCurrentApp().Error(e); }
				start_ = true;
			}) { IsBackground = true }.Start();
		}
	}
}
