using kairo.unity.ui;
using java.util;
using data;
using game;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		// フォームの種類(SubForm.12.cs にないもの。値はコードの使い方から決めた)
		public const int TYPE_STAMP_REQUEST = 42;
		public const int TYPE_STAMP_ACHIVE = 44;
		public const int TYPE_STAMP_PRIZELIST = 45;
		public const int TYPE_BUSINESS_PROJECT = 46;
		public const int TYPE_BUSINESS_COUNTRYSELECT3 = 47;
		public const int TYPE_BUSINESS_TRADE_CUSTOMERSELECT = 49;
		public const int TYPE_BUSINESS_TRADE_CLERK = 50;
		public const int TYPE_BUSINESS_TRADE_ITEM = 51;
		public const int TYPE_BUSINESS_TRADE_ITEMADD = 52;
		public const int TYPE_BUSINESS_TRADE_START = 53;
		public const int TYPE_BUSINESS_TRADE_RETURN = 54;
		public const int TYPE_BUSINESS_TRADE_RESULT = 55;
		public const int TYPE_BUSINESS_TRADE_COUNTRY_UP = 56;
		public const int TYPE_BUSINESS_TRADE_SP_PRESENT = 57;
		public const int TYPE_BUSINESS_TRADE_PUP = 58;
		public const int TYPE_AS_EVENT_INFO = 59;
		public const int TYPE_AS_EVENT_AFTER = 61;
		public const int TYPE_SHOPPING_ITEMSELECT = 62;
		public const int TYPE_TENANT_INFO_CLERKROOM = 64;
		public const int TYPE_TENANT_CHANGE_CLERK = 65;
		public const int TYPE_TENANT_SELECT_EQUIPITEM = 66;
		public const int TYPE_TENANT_BUILDINFO_RENEWAL = 68;
		public const int TYPE_TENANT_BUILD_START = 69;
		public const int TYPE_TENANT_BUILD_END = 70;
		public const int TYPE_INFO_COUNTRY = 74;
		public const int TYPE_INFO_CUSTOMER_GROUP = 75;
		public const int TYPE_INFO_CLERK = 77;
		public const int TYPE_INFO_ITEM = 78;
		public const int TYPE_INFO_TENANTBONUS = 81;
		public const int TYPE_EVENT_CLERK_APPEAR = 82;
		public const int TYPE_GET_OBJ = 83;
		public const int TYPE_GET_OBJ_FROM_CHARA = 84;
		public const int TYPE_GET_OBJ_FROM_AWARD = 85;
		public const int TYPE_GET_VEHICLE = 87;
		public const int TYPE_CAMERA_MOVE = 88;
		public const int TYPE_CAMERACURSOR_MOVE = 89;
		public const int TYPE_INFORM_SPACE = 92;
		public const int TYPE_PYRAMID_ASSOCIATION = 93;
		public const int TYPE_CUSTOMER_AP_PY = 94;
		public const int TYPE_CUSTOMER_AP_APPLY = 95;
		public const int TYPE_CUSTOMER_AP_COUNTRY = 96;
		public const int TYPE_CUSTOMER_AP_HEART = 97;
		public const int TYPE_CAPSTONE_LIST = 98;
		public const int TYPE_UFO = 101;
		public const int TYPE_UFO_FALL = 102;
		private const int TYPE_NUM = 103;

		// ウィンドウの大きさ(H2・W3 は仮の値)
		public const int DEF_WSIZE_H2 = 184;
		public const int DEF_WSIZE_H6 = 176;
		public const int DEF_WSIZE_H7 = 186;
		public const int DEF_WSIZE_W3 = 110;

		public static readonly int SC_WINDOW_SELECT = Graphics.GetColorOfRGB(255, 236, 150);
		public static readonly int SC_WINDOW_GRAY = Graphics.GetColorOfRGB(128, 128, 128);
		public static readonly int SC_MAINMENU_SELECT = Graphics.GetColorOfRGB(255, 255, 255);
		public static readonly int SC_MAINMENU_NOTSELECT = Graphics.GetColorOfRGB(200, 190, 160);

		public const float MENU_SCALE = 1f;
		public const string BUTTONSTR_HAI_IIE = "はい\tいいえ";
		// メニューの名前(AddMenu の id 順)
		public static readonly string[] MENU_STR = {
			"建設", "ﾋﾟﾗﾐｯﾄﾞ協会", "協会", "OPEN", "依頼", "依頼", "運営", "従業員", "経営計画", "情報", "ｼｽﾃﾑ",
			"仕事", "依頼", "貿易", "指導", "", "", "依頼", "ｽﾀﾝﾌﾟｶｰﾄﾞ", "", "景品",
			"仕事", "従業員一覧", "経営計画", "ｾｰﾙ", "ﾋﾟﾗﾐｯﾄﾞ", "収支", "国", "お客", "従業員", "専門ﾌﾛｱ",
			"全体ﾏｯﾌﾟ", "施設", "ｾｰﾌﾞ", "設定", "説明書", "ﾊｲｽｺｱ", "終了", "つづき", "新規", "削除", "ﾀｲﾄﾙへ" };

		// 設定の項目: 名前と値の名前
		public static readonly object[] CONFIG_NAMES = {
			new string[] { "画質", "標準", "高画質" }, new string[] { "速度", "普通", "速い" }, new string[] { "BGM" },
			new string[] { "効果音" }, new string[] { "金額表示", "通常", "小数なし" }, new string[] { "画面の向き", "縦固定", "自動" } };
		public static readonly int[] CONFIG_VALUES = { 0x60000, 0x70000, 0x80000, 0x90000, 0xA0000, 0xB0000 };
		public static readonly int[] CONFIG_VALUE_MAX = { 2, 2, 6, 6, 2, 2 };	// 音量 0..5
		public static readonly bool[] CONFIG_VALUE_REVERSE = { false, false, false, false, false, false };
		public const int CONFIG_SPEED = 1;
		public const int CONFIG_ORIENTATION = 5;

		public static readonly string[] TROPHY_NAME = { null, "銅のﾄﾛﾌｨｰ", "銀のﾄﾛﾌｨｰ", "金のﾄﾛﾌｨｰ", "ﾌﾟﾗﾁﾅﾄﾛﾌｨｰ" };
		public static readonly string[] CONTEST_MEDAL_NAME = { "金賞", "銀賞", "銅賞", "佳作" };
		public static readonly string[] PYRAMID_RATESUB_MSG = { "理想の形!", "いい形", "まあまあ", "いびつ…", "形が悪い…" };
		public static readonly string[] PYRAMID_TENANT_MSG = { "お店が充実!", "いい品ぞろえ", "まあまあ", "お店が少ない", "さびしい…" };
		public static readonly string[] PYRAMID_BEAUTIFUL_MSG = { "", "きれい!", "まあまあ", "でこぼこ", "バラバラ…" };
		public static readonly string[][] COACH_FUKIDASHI = { new string[] { "がんばれ!", "その調子!", "いいぞ!" }, new string[] { "はい!", "やります!" } };
		public static readonly string[] SHOPMODE_HELPMSGS = { "購入するアイテムを選んでください", "売却するアイテムを選んでください" };
		public const string TBMODE_HELPMSG_ALLWAYS = "<0>币で売却しました";
		public static string shopMode_helpMsg;
		public static int shopMode_helpMsgCnt;
		public static int shopMode_helpMsgMoney;
		private static int[] touchArea_ = new int[4];

		// コンテスト: 黄金比、比の差の段階、評価の重み
		public const float PYRAMID_GOLD_RATE = 1.618f;
		public static readonly float[] PYRAMID_RATESUB_EVA = { 0.05f, 0.15f, 0.3f, 0.5f, 0.8f };
		public const float w_charm = 0.3f;
		public const float w_pyramid = 0.2f;

		// アニメの時間(フレーム。元の値は不明なので順に増える仮の値)
		private static readonly int[] ASEVENT_ANIME_TIME = { 10, 30, 60 };
		private static readonly int[] CLEARPOINT_ANIMETIME = { 40, 40, 20, 30, 30, 1, 1, 1 };	// clearPoint_mode ごと
		private static readonly int[] CLERK_BPUP_ANIME = { 10, 20, 30, 60 };
		private static readonly int[] COACH_ANIME_ALL = { 40, 60, 60 };	// ページ 0 始め, 1 スキル, 2 基本パラメータ
		private static readonly int[] COACH_ANIME_BPUP = { 10, 20, 30, 60 };
		private static readonly int[] COUNTRY_PUP_ANIME = { 10, 20, 30, 60 };
		private static readonly int[] CUSTOMER_APHEART_ANIME1 = { 10, 40, 0, 30 };
		private static readonly int[] CUSTOMER_APHEART_ALL = { 60, 40 };
		private static readonly int[] GETOBJ_STAMP_ANIME = { 10, 40 };
		private static readonly int[] INFORM_SPACE_ANIME = { 20, 40, 60 };
		private static readonly int[] MANYHUMAN_ANIME = { 30, 40 };
		private static readonly int[] MANYHUMAN_TOUR_RETURN_ANIME = { 30, 40 };
		private static readonly int[] MUMMYCLERK_ANIME = { 10, 30, 40, 60, 70, 90 };
		private static readonly int[] MUMMYCLERK_ANIME_ALL = { 100, 40 };
		private static readonly int[] PYRAMID_CHARMUP_ANIME = { 10, 20, 30, 60 };
		private static readonly int[] STAMP_ACHIVE_ANIME = { 40, 40 };
		private static readonly int[] STAMP_GETPRIZE_ANIME1 = { 10, 20, 30, 40 };
		private static readonly int[] STAMP_TIME = { 0, 5, 8, 10, 15 };	// [3] スタンプが押される, 最後はスタンプ1つ分
		private static readonly int[] TENANT_BUILDEND_ANIME = { 40, 70 };
		private static readonly int[] TRADE_RETURN_ANIME = { 40, 60 };
		private static readonly int[] TRADE_SPGET_ANIME = { 20, 40 };
		private static readonly int[] TRADESTART_ANIME = { 10, 20, 30, 40, 60, 80 };
		private static readonly int[] FULLMOON_ANIME_UFO_BODY = { 10, 30, 50, 70, 90 };
		private static readonly int[] FULLMOON_ANIME_UFO_BODY_FALL = { 10, 30, 50, 70, 90 };
		private static readonly int[] FULLMOON_ANIME_UFO_FALL = { 20, 40, 60, 120 };
		private static readonly int[] EF_UFOFALL00_TIME = { 4, 8, 12, 16 };
		private static readonly int[] EF_UFOFALL00_OX = { 0, -4, 4, 0 };
		private static readonly int[] EF_UFOFALL00_OY = { 0, -4, -8, -12 };
		private static readonly int[] PC_TITLE = { 15, 25 };
		private static readonly int[] PC_CYCLE3 = { 10, 20, 30, 40, 60, 80 };
		private static readonly int[] PC_ALL = { 30, 30, 100, 100, 100, 40, 40, 40 };	// コンテストのページ 0..7
		private static readonly int[] PC_LAST = { 20 };
		private static readonly int[] TWINKLE_TIME = { 3, 6, 9, 12 };
		private static readonly int[][][] TWINKLE_CONTEST_OFF = {
			new int[][] { new int[] { 0, 0 } }, new int[][] { new int[] { -4, -4 }, new int[] { 4, 4 } },
			new int[][] { new int[] { -6, 0 }, new int[] { 6, 0 } }, new int[][] { new int[] { 0, -6 } } };
		// 絵の位置とフレーム: 月、ラクダの荷、スタンプ
		public static readonly int[][] MOON_POS_DATA = { new int[] { 0, 0, 0, 1, 2, 1 } };
		private static readonly int[][][] CAMEL_OBJ_POS = { new int[][] { new int[] { -6, -12 }, new int[] { 6, -12 } } };
		private static readonly int[][] STAMP_DATA = MakeStampData(8);

		// 画面
		public int x_, y_;
		public int value2_, value3_;
		public int dialogId_;
		public int[][] menus_;
		public SubForm subForm_;
		public Vector effect_ = new Vector();
		public Vector ary2, ary3;
		public Vector[] arys;
		public Vector[] buildList_;
		public int[] STAMP_TIME_ALL;
		public int[] pointNum_;
		public int[] coachFukidashi_;
		public int[] cameraMovePos = new int[2];
		public bool isConfirm_, isTenantConfirm_, isRenewal_, isFromMainWindow_, untilActiveHide_;
		public string err_method;
		public int jingle_ = -1;
		public int loopCounter_, saveState_, wait_;
		// テキスト
		public string text_;
		public object[] selectButtons_;
		public TextLayout textLay_;
		public string[] textAry_;
		public int textIdx_;
		public string talkArg_;
		public int nextIndex_ = -1;
		public int pagesNum_;
		public int[] eventIds_;
		// 対象
		public Tenant tenant_;
		public TenantData tenantData_;
		public CustomerData customerData_;
		public CountryData countryData_;
		public BusinessData businessData_;
		public ItemData itemData_;
		public StampRequestData stampRequestData_;
		public int getObjType_, getObjValue_, getObjFromDataId_;
		public int humanCharaType_, humanCharaIndex_ = -1;
		public string humanCharaName_;
		// ｸﾘｱﾎﾟｲﾝﾄ(type 16)
		public int clearPoint_cnt, clearPoint_index, clearPoint_mode;
		public long clearPoint_score, clearPoint_highScore;

		// 種類ごとのソフトラベル {左, 右}(右 3 = 戻る)
		private static readonly int[][] softLabels_ = MakeSoftLabels();

		private static int[][] MakeSoftLabels()
		{
			int[][] s = new int[TYPE_NUM][];
			for (int i = 0; i < s.Length; i++) s[i] = new int[] { 0, 3 };
			s[0] = s[15] = s[16] = s[34] = new int[] { 0, 0 };
			s[2] = new int[] { 7, 3 };
			s[21] = s[TYPE_TENANT_BUILD_START] = new int[] { 21, 3 };
			s[25] = new int[] { 22, 3 };
			s[27] = s[32] = new int[] { 18, 3 };
			s[35] = s[36] = new int[] { TYPE_STAMP_PRIZELIST, 3 };
			s[37] = new int[] { TYPE_BUSINESS_COUNTRYSELECT3, 3 };
			s[TYPE_STAMP_REQUEST] = new int[] { TYPE_BUSINESS_PROJECT, 3 };
			s[TYPE_TENANT_INFO] = s[TYPE_TENANT_INFO_CLERKROOM] = new int[] { TYPE_BUSINESS_TRADE_CLERK, 3 };
			s[TYPE_TENANT_BUILDINFO] = s[TYPE_TENANT_BUILDINFO_RENEWAL] = new int[] { TYPE_BUSINESS_TRADE_ITEMADD, 3 };
			s[TYPE_BUSINESS_TRADE_ITEM] = s[TYPE_TENANT_SELECT_EQUIPITEM] = new int[] { 19, 3 };
			s[80] = new int[] { TYPE_BUSINESS_TOUR, 3 };
			return s;
		}

		private static int[][] MakeStampData(int n)
		{
			int[][] a = new int[n][];
			for (int i = 0; i < n; i++) a[i] = new int[] { 10, 10, i, -1, -1 };
			return a;
		}

		// SubForm.12.cs で値のない表
		static SubForm()
		{
			SC_WINDOW_BLACK = Graphics.GetColorOfRGB(30, 30, 30);
			SC_WINDOW_BLUE = Graphics.GetColorOfRGB(0, 93, 238);	// DrawBlueElement の色
			fillArea_ = new int[4];
			pcbdPos = new int[2];
			pbm_mapchip = new Mapchip[2];
			tempPcb = new int[][] { new int[2], new int[2] };
			tempCal = new int[][] { new int[2], new int[2] };
			sysmmetricScore = new int[] { 8, 4, 2 };	// 左右の高さの差 0, 1, 2
			FULLMOON_ANIME = new int[] { 20, 40, 60 };
			FULLMOON_PYRAMIDCHARM = new int[] { 10, 20, 30, 60, 70 };
			FULLMOON_ANIME_UFO = new int[] { 10, 20, 40, 60, 80, 100, 120 };
			FULLMOON_CLERKAPPEAR_ANIME = new int[] { 20, 30, 50, 60, 80, 100 };
			STAMPASSOCIATION_ANIME = new int[] { 10, 40, 50, 70, 80, 100, 120 };
			COACH_ANIME_SKILLUP = new int[] { 10, 15, 20, 50 };
		}
	}
}
