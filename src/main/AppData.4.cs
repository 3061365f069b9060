using System;
using System.IO;
using System.Text;
using kairo.common.cfg;
using kairo.unity.io;
using kairo.unity.ui;
using kairo.unity.util;
using java.io;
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
			s[1] = "ﾒﾆｭｰ";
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
				InputStream s = new ByteArrayInputStream(RecordStore.ReadRecord(0, 1));
				if(!sysSave_.Read(s))
				{
					return false;
				}
				system.BririlinService.GetInstance().Load(s);	// 残り全部
				return true;
			}
			catch(Exception e)
			{
				if(Config.PRINT) Log.Info(e);
				return false;
			}
		}

		public void SaveSystem()
		{
			MemoryStream m = new MemoryStream();
			OutputStream os = new OutputStream(m);
			sysSave_.Write(os);
			system.BririlinService.GetInstance().Write(os);
			RecordStore.WriteRecord(0, 1, m.ToArray());
		}

		//---------------------------------------------------------- ゲームセーブ
		// レコードストア0のレコード: 2+スロット = 通常セーブ, 4+スロット = 中断セーブ(sysSave_.ints[6..9] と同じ並び)
		private const int SAVE_INTS = 16;	// [1]年 [2]月 [3]週 [4]週内の時刻 [8]イベントフラグ [12]画質 [13]速度 [14][15]コンテスト
		private const int SAVE_LNGS = 1;	// [0]所持金
		private const int SAVE_STRS = 1;	// [0]ピラミッドの名前
		public const long START_MONEY = 10000;
		// マップ: 行0が地面で上へ MAP_H 行(Camera.CAMERA_ADDRESS の y 0..15)、横 MAP_W(x 3..40)
		public const int MAP_W = 41;
		public const int MAP_H = 16;
		// 最初の建設地は地面の x 3..23。入口はその中央(13,0)(RouteSearch.SetTenantRoute の起点)、石を運ぶトラックは右端の外
		private static readonly int[] ENTRANCE_ADDRESS = { 13, 0 };
		private static readonly int[] TRUCK_ADDRESS = { 24, 0 };
		// 岩壁は建設できない(FLAG_NOT_BUILD)ので、始めから敷地の両端に立っている
		private static readonly int[][] ROCK_ADDRESS = { new int[] { 4, 0 }, new int[] { 5, 0 }, new int[] { 6, 0 }, new int[] { 35, 0 }, new int[] { 36, 0 }, new int[] { 37, 0 } };
		public const int WEEK_TIME = 24;	// 1週の時刻の数(save_.ints[4] は 0..WEEK_TIME-1)

		private int nowStoreIndex_;

		public void NewGame(int slot, string name)
		{
			SetNowStoreIndex(slot);
			save_ = new SaveData(SAVE_INTS, SAVE_LNGS, SAVE_STRS);
			save_.strs[0] = name.Replace("\b", "");	// タイトルの初期名の印
			save_.lngs[0] = START_MONEY;
			eventNum_ = new int[eventData_.Length];
			delayEvents_.RemoveAllElements();
			popupMessages_.RemoveAllElements();
			int nameId = udat_.userNameIdCopy_;	// 新規ゲーム画面で選んだ呼び名は残す
			udat_.Setting();
			udat_.userNameId_ = udat_.userNameIdCopy_ = nameId;
			// Load で読んだ値を初期値に戻す
			foreach(TenantData d in tenantData_) { d.Init(); d.NewGame(); }
			foreach(CountryData d in countryData_) { d.Init(); d.NewGame(); }
			foreach(CustomerData d in customerData_) { d.Init(); d.NewGame(); }
			foreach(ClerkData d in clerkData_) { d.Init(); d.Init2(); d.NewGame(); }
			foreach(PowerSpotData d in powerSpotData_) d.NewGame();
			foreach(ItemData d in itemData_) { d.Init(); d.NewGame(); }
			foreach(StampPrizeData d in stampPrizeData_) d.NewGame();
			foreach(StampRequestData d in stampRequestData_) { d.Init(); d.NewGame(); }
			foreach(BusinessData d in businessData_)
			{
				d.state_ = BusinessData.STATE_UNFINDED;
				d.haveNum_ = d.sumIncome_ = d.appearNum_ = 0;
				if(BitUtil.Check(d.flag_, 1))	// 他の表の FLAG_INIT と同じ
				{
					d.ChangeState(BusinessData.STATE_FINDED);
				}
				d.new_ = false;
			}
			MakeMap();
			TenantData entrance = Array.Find(tenantData_, d => BitUtil.Check(d.flag_, TenantData.FLAG_ENTRANCE));
			TenantData.Build(ENTRANCE_ADDRESS, entrance.id_, 0, false, false);
			TenantData rock = Array.Find(tenantData_, d => BitUtil.Check(d.flag_, TenantData.FLAG_ROCK));
			foreach(int[] address in ROCK_ADDRESS) TenantData.Build(address, rock.id_, 0, false, false);
			Array.Copy(TRUCK_ADDRESS, udat_.truckAddress_, 2);
			camera.Init();
			VehicleManager.GetInstance().Init();
			system.BririlinService.GetInstance().NewGame(false);
		}

		private void MakeMap()
		{
			mapchip_ = new Mapchip[MAP_H][];
			for(int y = 0; y < MAP_H; y++)
			{
				mapchip_[y] = new Mapchip[MAP_W];
				for(int x = 0; x < MAP_W; x++)
				{
					mapchip_[y][x] = new Mapchip(x, y);
				}
			}
		}

		private static int RecordId(int slot, bool suspend)
		{
			return 2 + (suspend ? 2 : 0) + slot;
		}

		public void LoadGame(int slot, bool suspend)
		{
			InputStream s = new ByteArrayInputStream(RecordStore.ReadRecord(0, RecordId(slot, suspend)));
			SaveData save = new SaveData(SAVE_INTS, SAVE_LNGS, SAVE_STRS);
			if(!save.Read(s))
			{
				throw new IOException("no game in record " + RecordId(slot, suspend));
			}
			save_ = save;
			SetNowStoreIndex(slot);
			eventNum_ = new int[eventData_.Length];
			for(int i = 0; i < eventNum_.Length; i++) eventNum_[i] = StreamUtil.ReadInt(s);
			foreach(TenantData d in tenantData_) d.Deserialize(s);
			foreach(CountryData d in countryData_) d.Deserialize(s);
			foreach(CustomerData d in customerData_) d.Deserialize(s);
			foreach(ClerkData d in clerkData_) d.Deserialize(s);
			foreach(PowerSpotData d in powerSpotData_) d.Deserialize(s);
			foreach(ItemData d in itemData_) d.Deserialize(s);
			foreach(StampPrizeData d in stampPrizeData_) d.Deserialize(s);
			foreach(StampRequestData d in stampRequestData_) d.Deserialize(s);
			foreach(BusinessData d in businessData_) d.Deserialize(s);
			MakeMap();
			udat_.Setting();
			udat_.Deserialize(s);
			foreach(Mapchip[] row in mapchip_)
			{
				foreach(Mapchip m in row) m.Deserialize(s);
			}
			VehicleManager.GetInstance().Deserialize(s);
			camera.Deserialize(s);
			delayEvents_.RemoveAllElements();
			for(int i = StreamUtil.ReadShort(s); i > 0; i--)
			{
				DelayEvent e = new DelayEvent();
				e.Deserialize(s);
				delayEvents_.AddElement(e);
			}
			popupMessages_.RemoveAllElements();
			foreach(Mapchip[] row in mapchip_)
			{
				foreach(Mapchip m in row) m.DeserializeFinal();
			}
			foreach(ClerkData d in clerkData_) d.DeserializeFinal();
			udat_.DeserializeFinal();
			VehicleManager.GetInstance().DeserializeFinal();
			system.BririlinService.GetInstance().LoadGame(s);	// 残り全部
		}

		public void SaveGame()
		{
			SaveGame(false);
		}

		// saveLine_ = 書いていた部分(失敗したときの表示)
		public void SaveGame(bool suspend)
		{
			int slot = nowStoreIndex_;
			MemoryStream m = new MemoryStream();
			OutputStream os = new OutputStream(m);
			saveLine_ = "save";
			save_.Write(os);
			foreach(int n in eventNum_) StreamUtil.WriteInt(os, n);
			saveLine_ = "data";
			foreach(TenantData d in tenantData_) d.Serialize(os);
			foreach(CountryData d in countryData_) d.Serialize(os);
			foreach(CustomerData d in customerData_) d.Serialize(os);
			foreach(ClerkData d in clerkData_) d.Serialize(os);
			foreach(PowerSpotData d in powerSpotData_) d.Serialize(os);
			foreach(ItemData d in itemData_) d.Serialize(os);
			foreach(StampPrizeData d in stampPrizeData_) d.Serialize(os);
			foreach(StampRequestData d in stampRequestData_) d.Serialize(os);
			foreach(BusinessData d in businessData_) d.Serialize(os);
			saveLine_ = "user";
			udat_.Serialize(os);
			saveLine_ = "map";
			foreach(Mapchip[] row in mapchip_)
			{
				foreach(Mapchip c in row) c.Serialize(os);
			}
			saveLine_ = "vehicle";
			VehicleManager.GetInstance().Serialize(os);
			camera.Serialize(os);
			saveLine_ = "delay";
			StreamUtil.WriteShort(os, delayEvents_.Size());
			for(int i = 0; i < delayEvents_.Size(); i++)
			{
				((DelayEvent)delayEvents_.ElementAt(i)).Serialize(os);
			}
			saveLine_ = "service";
			system.BririlinService.GetInstance().WriteGame(os);
			saveLine_ = "record";
			RecordStore.WriteRecord(0, RecordId(slot, suspend), m.ToArray());
			// スロット画面の表示: 日付コード, 名前, 所持金
			int k = suspend ? 2 : 0;
			sysSave_.ints[6 + k + slot] = save_.ints[1] * 10000 + save_.ints[2] * 100 + save_.ints[3];
			sysSave_.strs[2 + k * 2 + slot] = save_.strs[0];
			sysSave_.strs[4 + k * 2 + slot] = "" + save_.lngs[0];
			saveLine_ = "system";
			SaveSystem();
			saveLine_ = string.Empty;
		}

		// 今のゲームのスロット(セーブ先)。タイトルで最初に選ばれるスロットにもなる
		public void SetNowStoreIndex(int index)
		{
			nowStoreIndex_ = index;
			sysSave_.ints[10] = index;
		}

		// 月の中の時刻(週と週内の時刻から)
		public int GetTime(int week, int hour)
		{
			return week * WEEK_TIME + hour;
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
