namespace system.surface {
	using kairo.unity.surface;

	// the ad banner's place below the game (the console host shows no ads)
	public class GameBanner : SurfaceBase {

		static GameBanner instance_;

		public static GameBanner GetInstance() {
			if(instance_ == null) instance_ = new GameBanner();
			return instance_;
		}
	}
}
