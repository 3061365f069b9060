// Stands in for the framework's service base (kairo.unity.system.BririlinBase): a local service (no network) whose hooks the host drives.
using System;
using System.Threading;
using java.io;
using kairo.unity.ui;

namespace kairo.unity.system {
	public class BririlinBase {
		public static BririlinBase instance_;
		// this build is the latest version
		protected int appliVersion_ = 100;
		protected bool start_;
		private bool init_;

		public bool IsInit() { return init_; }
		// the local service has registered no user id with the friend service
		protected bool CheckUserId() { return false; }
		protected int GetLatestVersion() { return appliVersion_; }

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

		// the service's part of the system save and of the game save
		public void Load(InputStream stream) { OnLoad(stream); }
		public void Write(OutputStream os) { OnWrite(os); }
		public void NewGame(bool take) { OnNewGame(take); }
		public void LoadGame(InputStream stream) { OnLoadGame(stream); }
		public void WriteGame(OutputStream os) { OnWriteGame(os); }

		// host: at the start, and (OnStart on a worker thread, as it waits on forms) once the boot is over
		internal void Init() {
			OnInit();
			init_ = true;
		}

		internal void Start() {
			new Thread(() => {
				try { OnStart(); } catch(Exception e) { IApplication.GetCurrentApp().Error(e); }
				start_ = true;
			}) { IsBackground = true }.Start();
		}
	}
}
