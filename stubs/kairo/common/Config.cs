// Stands in for the framework's build settings (kairo.common.cfg.Config) as the release trial edition has them.
namespace kairo.common.cfg
{
	public class Config
	{
		public const bool TRIAL_VERSION = true;
		public const bool REGIST_ENABLE = true;
		public const bool DEBUG = false;
		public const bool DEBUG_CMD = false;
		public const bool SHOW_FPS = false;
		public const bool SHOW_MEM = false;
		public const bool SHOW_DEBUG = false;
		public const bool COUNT_ENABLE = false;
		public const bool PRINT = false;
		// not running inside the Unity editor
		public const bool UNITY_EDITOR = false;
		// 0: a standalone app (leaves the game to open the browser)
		public const int APPLI_TYPE = 0;
		// ad banner size kind; 4 reserves banner space in landscape too
		public const int AD_SIZE = 0;

		// draw counters of the debug overlay (counted only when COUNT_ENABLE)
		public static int drawImageCount_;
		public static int drawStringCount_;
		public static int drawShapeCount_;
		public static int drawImageArea_;
		public static int drawSourceImageArea_;
		public static int createImageArea_;
	}
}
