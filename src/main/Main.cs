using System;
using kairo.unity.ui;

namespace main
{
	public class Main
	{
		// 鳴らしているジングルとその長さ(フレーム)
		public static object jingle_;
		public static int jingleTime_;

		public static void SetJingle(object sound, int time)
		{
			jingle_ = sound;
			jingleTime_ = time;
		}
	}

	// 起動: アプリ、サーフェイス、AppData、サービスを用意し、BootFormを開いてフレームループへ
	public static class Program
	{
		public static void Main(string[] args)
		{
			new IApplication();
			surface.SurfaceManager.Setup();
			AppData apdat = AppData.GetInstance();
			system.BririlinService.GetInstance();
			form.FormManager.GetInstance().Push(apdat.frmBoot_);
			IApplication.GetCurrentApp().Run(Console.In, Console.Out);
		}
	}
}
