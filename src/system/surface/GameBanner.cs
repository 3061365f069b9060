namespace system.surface {
	using kairo.unity.surface;

	// ゲーム画面の下の広告バナー(広告は出ない)
	public class GameBanner : SurfaceBase {

		static GameBanner instance_;

		public static GameBanner GetInstance() {
			if(instance_ == null) instance_ = new GameBanner();
			return instance_;
		}
	}
}
