using System;
using System.Text;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using java.util;
using data;
using form;
using game;

namespace main
{
	public partial class AppData
	{
		// アプリのバージョン(sysSave_.ints[0]の下限、登録の応答と比べる)
		public const int VERSION = 100;
		public const string SITE_URL = GameDefines.URL_SITE;
		public const int EVA_MAX = 1000;

		// セーブの大きさ: システム(レコードストア0のレコード1)
		private const int SYS_INTS = 16;
		private const int SYS_LNGS = 4;
		private const int SYS_STRS = 11;

		private static AppData instance_;

		public static string[] talks_;

		// フォーム
		public BootForm frmBoot_;
		public TitleForm frmTitle_;
		public GameForm frmGame_;

		// セーブデータ
		public SaveData sysSave_;
		public SaveData save_;
		public string saveLine_ = string.Empty;

		// リソース
		public ResourceManager resCom_;
		public ResourceManager resComT_;
		public ResourceManager resHuman_;
		public ResourceManager resEvent_;
		public ResourceManager resEvent2_;
		public ResourceManager resEffect_;
		public ResourceManager resTest_;
		public ResourceManager resCountry_;
		public ResourceManager resStamp_;
		public ResourceManager resEventFullMoon_;
		public ResourceManager resSound_;

		// テーブルデータ
		public TenantData[] tenantData_;
		public CountryData[] countryData_;
		public CustomerData[] customerData_;
		public ClerkData[] clerkData_;
		public PowerSpotData[] powerSpotData_;
		public BusinessData[] businessData_;
		public ItemData[] itemData_;
		public StampPrizeData[] stampPrizeData_;
		public StampRequestData[] stampRequestData_;
		public EventData[] eventData_;
		public string[] manualTexts_;
		public int[] newsTypes_;
		public string[] newsTitles_;
		public string[] newsTexts_;
		public string[] eventMsgs_;

		// ゲームの状態
		public int[] eventNum_;
		public Mapchip[][] mapchip_;
		public Vector delayEvents_ = new Vector();
		public Vector popupMessages_ = new Vector();
		public Vector popupScriptBuffer_ = new Vector();
		public Vector effect_ = new Vector();
		public int[][][] gameObjects_ = { new int[0][], new int[0][], new int[0][], new int[0][] };
		public int[] gameObjectSize_ = new int[4];
		public string platform_ = Environment.OSVersion.Platform.ToString();

		// 作業領域
		public StringBuilder sb_ = new StringBuilder();
		public int[] tmpInt4_ = new int[4];
		public int[] ef_cpos = new int[2];
		public int[] effectV0_;
		public int[] effectA_;
		public int[] drawPopupMessage_heights = new int[2];
		public int[] draw_helpMessage_tmp1 = new int[0];

		public UserData udat_ { get { return UserData.GetInstance(); } }
		public Camera camera { get { return Camera.GetInstance(); } }

		private AppData()
		{
			instance_ = this;
			frmBoot_ = new BootForm();
			frmTitle_ = new TitleForm();
			frmGame_ = new GameForm();
			SetEffectData();
		}

		public static AppData GetInstance()
		{
			if(instance_ == null)
			{
				new AppData();
			}
			return instance_;
		}

		// レコードストア1のレコード(10 = サウンド)
		private static byte[][][] rsFiles_;
		public static byte[][][] RSFILENAMESS
		{
			get
			{
				if(rsFiles_ == null)
				{
					byte[][] rs1 = new byte[11][];
					rs1[10] = RecordStore.ReadRecord(1, 10);
					rsFiles_ = new byte[][][] { null, rs1 };
				}
				return rsFiles_;
			}
		}

		// サウンド番号: BGM(ループ)とSE
		public static readonly int[] BGM = { 0, 1, 2, 3, 4, 5 };
		public static readonly int[] SE = { 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };

		// ダウンロードするデータ(レコードストア1)と、その先頭レコード番号
		public static readonly string[] strDatFileName_ = { "rs1.dat" };
		public static readonly int[] dateFileHead_ = { 0 };

		//---------------------------------------------------------- ソフトラベル
		public static readonly string[] softLabels_ = MakeSoftLabels();

		private static string[] MakeSoftLabels()
		{
			string[] s = new string[256];
			for(int i = 0; i < s.Length; i++)
			{
				s[i] = string.Empty;
			}
			s[SubForm.TYPE_BUSINESS_TRADE_ITEM] = "指導";
			s[SubForm.TYPE_BUSINESS_TRADE_CLERK] = "ﾘﾆｭｰｱﾙ";
			s[SubForm.TYPE_BUSINESS_TRADE_ITEMADD] = "決定";
			s[SubForm.TYPE_BUSINESS_PROJECT] = "ｽﾀﾝﾌﾟ";
			s[SubForm.TYPE_STAMP_PRIZELIST] = "景品";
			s[SubForm.TYPE_BUSINESS_COUNTRYSELECT3] = "次へ";
			s[SubForm.TYPE_BUSINESS_TOUR] = "ﾎﾞｰﾅｽ";
			s[2] = "終了";
			s[3] = "戻る";
			s[7] = "ｾｰﾌﾞ";
			s[13] = "ｻｲﾄ";
			s[18] = "切替";
			s[19] = "外す";
			s[21] = "詳細";
			s[22] = "移動";
			return s;
		}

		public bool IsPushSoftLabel(int label)
		{
			return Canvas.GetInstance().CheckSoftLabel(label);
		}

		public bool IsPushSoftLabel(int label, int key)
		{
			return IsPushSoftLabel(label) || Canvas.GetInstance().CheckKeyPulse(key);
		}

		//---------------------------------------------------------- 範囲
		public static int Clamp(int v, int min, int max)
		{
			return GameUtil.Clamp(v, min, max);
		}

		public static long Clamp(long v, long min, long max)
		{
			return GameUtil.Clamp(v, min, max);
		}

		public static float Clamp(float v, float min, float max)
		{
			return v > max ? max : (v < min ? min : v);
		}

		public static int ClampMin(int v, int min)
		{
			return GameUtil.ClampMin(v, min);
		}

		public static int ClampMax(int v, int max)
		{
			return GameUtil.ClampMax(v, max);
		}

		//---------------------------------------------------------- 省略形
		public SubForm ExecEvent(int id)
		{
			return ExecEvent(id, null, null);
		}

		public SubForm ExecEvent(int id, string args)
		{
			return ExecEvent(id, args, null);
		}

		public SubForm ExecuteScript(int[][] script)
		{
			return ExecuteScript(script, true, save_.strs[0], null, 0);
		}

		//---------------------------------------------------------- システムセーブ
		public void InitSystemSaveData()
		{
			sysSave_ = new SaveData(SYS_INTS, SYS_LNGS, SYS_STRS);
			for(int i = 6; i < 10; i++)
			{
				sysSave_.ints[i] = -1;	// セーブスロット: 空
			}
			sysSave_.ints[3] = 3;	// BGM音量
			sysSave_.ints[4] = 3;	// SE音量
			sysSave_.ints[GameDefines.SYSTEM_GAME_PAD] = surface.GamePad.MODE_PLAIN;
		}

		public bool LoadSystem()
		{
			try
			{
				InitSystemSaveData();
				return sysSave_.Load(RecordStore.ReadRecord(0, 1));
			}
			catch(Exception e)
			{
				if(Config.PRINT) Log.Info(e);
				return false;
			}
		}

		public void SaveSystem()
		{
			RecordStore.WriteRecord(0, 1, sysSave_.ToBytes());
		}

		//---------------------------------------------------------- ゲームセーブ
		public void NewGame(int slot, string name)
		{
			throw new NotImplementedException("AppData.NewGame");
		}

		public void LoadGame(int slot, bool suspend)
		{
			throw new NotImplementedException("AppData.LoadGame");
		}

		public void SaveGame()
		{
			SaveGame(false);
		}

		public void SaveGame(bool suspend)
		{
			throw new NotImplementedException("AppData.SaveGame");
		}

		public void SetNowStoreIndex(int index)
		{
			throw new NotImplementedException("AppData.SetNowStoreIndex");
		}

		public int GetTime(int week, int hour)
		{
			throw new NotImplementedException("AppData.GetTime");
		}

		//---------------------------------------------------------- お金
		public bool ChPayMoney(long money)
		{
			return save_.lngs[0] >= money;
		}

		// type = 収支記録(udat_.records_[月][type])の種類
		public void AddMoney(long money, int type)
		{
			save_.lngs[0] += money;
			udat_.records_[save_.ints[2]][type][0] += (int)money;
		}

		public void SubMoney(long money, int type)
		{
			save_.lngs[0] -= money;
			udat_.records_[save_.ints[2]][type][1] += (int)money;
		}

		//---------------------------------------------------------- サーバー
		private static string[] Cgi(string cgi, string body)
		{
			return ServerStub.Post(cgi, body).Split('\n');
		}

		// 応答: "0\n最新バージョン"
		public byte[] CgiRegist(string id, string type)
		{
			string v = Cgi("regist", "id=" + id + "\ntype=" + type + "\nversion")[0];
			return Encoding.UTF8.GetBytes("0\n" + (v.Length > 0 ? v : "" + VERSION));
		}

		// 応答: "0\nスコア,スコア"
		public byte[] CgiGetScore(string ids)
		{
			string[] keys = ids.Split(',');
			for(int i = 0; i < keys.Length; i++)
			{
				keys[i] = "score" + keys[i];
			}
			string[] v = Cgi("score", string.Join("\n", keys));
			return Encoding.UTF8.GetBytes("0\n" + string.Join(",", v, 0, keys.Length));
		}

		public void SendSaveData(string text, int mode)
		{
			Cgi("senddata", "data" + mode + "=" + text.Replace("\n", "\\n"));
		}

		// ファイルのレコード(base64を","で区切ったもの)
		public byte[][] PhpDlFile(object option, string name)
		{
			string v = Cgi("dl", "file." + name)[0];
			if(v.Length == 0)
			{
				return new byte[0][];
			}
			string[] parts = v.Split(',');
			byte[][] ret = new byte[parts.Length][];
			for(int i = 0; i < parts.Length; i++)
			{
				ret[i] = Convert.FromBase64String(parts[i]);
			}
			return ret;
		}
	}
}
