using System;
using java.io;
using java.lang;
using java.util;
using kairo.unity.ui;
using kairo.unity.util;
using main;
using data;

namespace game
{
	// プレイヤー(王国)の状態
	public partial class UserData
	{
		public const int DEBUG_REQUEST_OK = 0;
		// 移動機能(TenantData.ProcMoveTenant2, TBMODE_M_TENANT1/2)は揃っている
		public const bool ISACT_TENANTMOOVE = true;

		public static class TBNEEDDATA
		{
			public const int TRUCK_PARTSPOINT3 = TenantData.TB_TRADE_HAVENUM;	// 貿易の持ち運び数
		}

		// 内容が初版にない表・値
		// 呼び名(新規ゲーム画面で選ぶ。イベントの主人公名)
		public static readonly string[] USER_NAME = { "王様", "女王様", "ファラオ" };
		// ポップアップ(AppData.AddPopupMessage の id。<0> = 引数)。空きは呼ばれない id
		public static readonly string[] PUP_STR = {
			"", "<0>を手に入れました", "", "", "", "ハートを<0>個手に入れました", "", "リニューアルを始めました",
			"経営計画「<0>」が使えます", "経営計画「<0>」を手に入れました", "<0>さんが仲間になりました", "<0>さんが来てくれるようになりました",
			"<0>を建てられるようになりました", "「<0>」ができるようになりました", "", "<0>を手に入れました", "", "", "", "", "",
			"<0>が完成しました", "報酬として<0>を受け取りました", "「貿易」ができるようになりました", "貿易で<0>の売上!",
			"<0>へ貿易に出発しました", "<0>を手に入れました", "", "<0>さんが気に入ってくれたようです", "<0>さんがまた来てくれました",
			"<0>さんの様子がなんだか変です…", "<0>さんの正体が気になります…", "ピラミッドの魅力が<0>上がりました", "<0>币を手に入れました",
			"船が使えるようになりました", "", "所持金 <0>币", "建設許可証を手に入れました", "建設許可証を手に入れました",
			"「指導」ができるようになりました", "パワースポット「<0>」を発見!" };
		// 出るまでの待ち(フレーム)
		public static readonly int[] PUP_WAIT = new int[PUP_STR.Length];
		// ｸﾘｱﾎﾟｲﾝﾄの項目 {名前, 値の単位}(SetClearPoint の順)と、値 100 あたりの点
		public static readonly string[][] CPOINT_STR = {
			new string[] { "所持金", "币" }, new string[] { "ﾋﾟﾗﾐｯﾄﾞの魅力", "" }, new string[] { "Pﾊﾟﾜｰ", "" },
			new string[] { "ﾋﾟﾗﾐｯﾄﾞの高さ", "階" }, new string[] { "協会のランク", "" }, new string[] { "来てくれるお客さん", "人" },
			new string[] { "集めたスタンプ", "個" } };
		static readonly int[] CPOINT_RATE = { 1, 1000, 1000, 100000, 500000, 50000, 10000 };
		// ｷｬｯﾌﾟｽﾄｰﾝの種類(幅 1〜3)の一覧の名前と、手に入れたときの名前
		public static readonly string[] CAPSTONE_NAME = { "ｷｬｯﾌﾟｽﾄｰﾝ小", "ｷｬｯﾌﾟｽﾄｰﾝ中", "ｷｬｯﾌﾟｽﾄｰﾝ大" };
		public static readonly string[] CAPSTONE_POPUP_NAME = { "小さなｷｬｯﾌﾟｽﾄｰﾝ", "中くらいのｷｬｯﾌﾟｽﾄｰﾝ", "大きなｷｬｯﾌﾟｽﾄｰﾝ" };
		// ピラミッド協会のランク(0:未加盟 … 6:最高)ごとの昇格条件 {種類, 値}: 0 ﾋﾟﾗﾐｯﾄﾞの魅力, 1 Pﾊﾟﾜｰ, 2 コンテスト金賞
		public static readonly string[][] CHRANKUPTERM_DATA = {
			new string[] { "0", "30" }, new string[] { "0", "100" }, new string[] { "1", "60" }, new string[] { "0", "300" },
			new string[] { "1", "200" }, new string[] { "2", "1" }, new string[] { "2", "1" } };
		static readonly string[] RANKUPTERM_NAME = { "ﾋﾟﾗﾐｯﾄﾞの魅力 <0>以上", "Pﾊﾟﾜｰ <0>以上", "コンテストで金賞" };
		static readonly string[] RANKUPTERM_NAME_EN = { "Pyramid charm <0> or more", "P-power <0> or more", "Gold prize in the contest" };
		public static readonly string[] RANKUPTERM_STR_L2 = { "加盟の条件", "ランクアップの条件", "ランクアップの条件", "ランクアップの条件",
			"ランクアップの条件", "ランクアップの条件", "最高ランクです" };
		public static readonly string[] RANKUPTERM_STR_L1 = TermNames(RANKUPTERM_NAME, true);
		public static readonly string[] RANKUPTERM_STR_L1_EN = TermNames(RANKUPTERM_NAME_EN, false);
		public static readonly string[] RANKUPTERM_HEADER_STR_L1_EN = { "To join:", "To rank up:", "To rank up:", "To rank up:",
			"To rank up:", "To rank up:", "Top rank" };

		static string[] TermNames(string[] names, bool fill)
		{
			string[] s = new string[CHRANKUPTERM_DATA.Length];
			for (int i = 0; i < s.Length; i++) {
				string[] d = CHRANKUPTERM_DATA[i];
				s[i] = i == s.Length - 1 ? string.Empty : names[JInteger.ParseInt(d[0])];
				if (fill) {
					s[i] = StringUtil.Replace(s[i], d[1]);
				}
			}
			return s;
		}
		// 今月の収入に数える収支記録の種類(売上, 貿易)
		public static readonly int[] RECORD_MONTH_ID = { 0, 2 };
		// 貿易の結果: 評価(0〜100)が TRADE_RET_VALUE[i] 未満の最初の i
		public static readonly int[] TRADE_RET_VALUE = { 30, 70, 101 };
		public static readonly string[] TRADE_RET_MSG = { "失敗", "成功", "大成功" };

		public static string[] chRankUpTermDataAry;			// ChRankUpTerm が満たせない条件を入れる

		const int STAMP_CARD_NUM = 30;							// カード1枚の枡
		const int CAPSTONE_KIND = 3;							// capStoneList_ の int[]{x, y, 種類(幅-1)}
		const int RECORD_TYPE_NUM = 5;							// AddMoney/SubMoney の種類 0:売上 2:貿易 4:その他

		private static UserData instance_;

		public Vector humans_;									// Human
		public Vector tenantList_;								// Tenant
		public Vector stairList_;								// Stair
		public Vector capStoneList_;							// int[]{x, y, 種類}
		public Vector stampRequestList_;						// Request
		public Vector stamp_list_;								// JInteger 押したスタンプ
		public Vector createStampPrizeList_;					// object[]
		public Vector businessList_;							// 実行中の BusinessData
		public Vector tradeItemData_;							// JInteger 貿易の積荷
		public Vector tradeResultData_;							// int[]
		public Vector tp_trade_;
		public int[] tradeData_;								// {実行中, 経過, 国, , , 従業員, 結果, , 移動手段}
		public int[] stamp_data_;
		public int stamp_endCardNum_;
		public int pyramidRank_;
		public int[] dispPyramidParam_;							// {魅力, Pﾊﾟﾜｰ}
		public int[] spPyramidParam_;							// AddSpPyaramidParam の分
		public int[] tbNeedData_;								// TenantData.TB_* 毎の合計
		public int[][][] records_;								// [月][種類]{収入, 支出}
		public int priMonthUpKeep_;
		public long[][] clear_point;							// [7]{値, ポイント}
		public int[] capstoneHaveNum_;
		public int[] capStoneSetableNum;
		public int capStoneSelectId_;
		public int[] truckAddress_;
		public int truckStoneNum_;
		public int userNameId_;
		public int userNameIdCopy_;
		public int contestTopScore_;
		public int[] contestScorePri_;
		public int tradeFalseNum_;
		public int snakeChewNum_;
		public int digItemNum_;
		public int rock_brokenNum_;
		public int monthCnt_;
		public int[] businessClerkPupTimeWeek_;					// [方針-1] 残り週
		public int chClerkRoomMonth_;
		public int heartPoint_;
		public int eventFlg2_;
		private bool isExistBuildNew_;
		public bool dispBtmBar_;								// 下の情報バーを出すか(Camera)

		private UserData()
		{
			Setting();
		}

		public static UserData GetInstance()
		{
			if (instance_ == null) {
				instance_ = new UserData();
			}
			return instance_;
		}

		static AppData apdat_ { get { return AppData.GetInstance(); } }

		// 状態を初期化する
		public void Setting()
		{
			humans_ = new Vector();
			tenantList_ = new Vector();
			stairList_ = new Vector();
			capStoneList_ = new Vector();
			stampRequestList_ = new Vector();
			stamp_list_ = new Vector();
			createStampPrizeList_ = new Vector();
			businessList_ = new Vector();
			tradeItemData_ = new Vector();
			tradeResultData_ = new Vector();
			tp_trade_ = new Vector();
			tradeData_ = new int[9];
			stamp_data_ = new int[StampRequestData.TYPE_MAX];
			stamp_endCardNum_ = 0;
			pyramidRank_ = 0;
			dispPyramidParam_ = new int[2];
			spPyramidParam_ = new int[2];
			tbNeedData_ = new int[TenantData.TB_MAX];
			records_ = JTool.MakeArray<int[][][]>(12, RECORD_TYPE_NUM, 2);
			priMonthUpKeep_ = 0;
			clear_point = JTool.MakeArray<long[][]>(7, 2);
			capstoneHaveNum_ = new int[CAPSTONE_KIND];
			capStoneSetableNum = new int[CAPSTONE_KIND];
			capStoneSelectId_ = 0;
			truckAddress_ = new int[2];
			truckStoneNum_ = 0;
			userNameId_ = 0;
			userNameIdCopy_ = 0;
			contestTopScore_ = 0;
			contestScorePri_ = new int[3];
			tradeFalseNum_ = 0;
			snakeChewNum_ = 0;
			digItemNum_ = 0;
			rock_brokenNum_ = 0;
			monthCnt_ = 0;
			businessClerkPupTimeWeek_ = new int[4];
			chClerkRoomMonth_ = 0;
			heartPoint_ = 0;
			eventFlg2_ = 0;
			isExistBuildNew_ = false;
			dispBtmBar_ = false;
		}

		public string GetUserName()
		{
			return USER_NAME[userNameId_];
		}

		//---------------------------------------------
		// イベントフラグ: スクリプト命令8/9と同じ save_.ints[8]
		//---------------------------------------------
		public bool ChEventFlg(int bits)
		{
			return BitUtil.Check(apdat_.save_.ints[8], bits);
		}

		public void OnEventFlg(int bits)
		{
			// ﾋﾟﾗﾐｯﾄﾞOPEN!: 出来上がったお店に「オープン」(AppData 17 の 0)が出る
			if (BitUtil.Check(bits, EVENTFLAG_OPEN) && !ChEventFlg(EVENTFLAG_OPEN)) {
				for (int i = 0; i < tenantList_.Size(); i++) {
					Tenant t = (Tenant)tenantList_.ElementAt(i);
					if (t.state_ != Tenant.STATE_BUILD && t.GetTenantData().storeType_ == TenantData.STORETYPE_TENANT) t.RegistTenantFukidashi(0, 0);
				}
			}
			apdat_.save_.ints[8] = BitUtil.On(apdat_.save_.ints[8], bits);
		}

		public void OffEventFlg(int bits)
		{
			apdat_.save_.ints[8] = BitUtil.Off(apdat_.save_.ints[8], bits);
		}

		public bool ChEventFlg2(int bits)
		{
			return BitUtil.Check(eventFlg2_, bits);
		}

		public void OnEventFlg2(int bits)
		{
			eventFlg2_ = BitUtil.On(eventFlg2_, bits);
		}

		public void OffEventFlg2(int bits)
		{
			eventFlg2_ = BitUtil.Off(eventFlg2_, bits);
		}

		//---------------------------------------------
		// ハート
		//---------------------------------------------
		public bool ChPayHeartPoint(int cost)
		{
			return heartPoint_ >= cost;
		}

		public void AddHeartPoint(int add)
		{
			heartPoint_ += add;
		}

		public void SubHeartPoint(int sub)
		{
			heartPoint_ -= sub;
		}

		//---------------------------------------------
		// ピラミッド
		//---------------------------------------------
		public void AddPyramidRank()
		{
			pyramidRank_++;
		}

		public void AddSpPyaramidParam(int charm, int pPower)
		{
			spPyramidParam_[0] += charm;
			spPyramidParam_[1] += pPower;
		}

		// 完成した施設の魅力・Pﾊﾟﾜｰの合計(TYPE_TENANT_BUILD_END の増加表示と同じ数え方)
		public void SetPyramidCharmAndPPower()
		{
			int charm = spPyramidParam_[0];
			int pPower = spPyramidParam_[1];
			for (int i = 0; i < tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)tenantList_.ElementAt(i);
				if (tenant.state_ == 0) {
					continue;
				}
				charm += tenant.tenantParam_[4];
				pPower += tenant.tenantParam_[2];
			}
			dispPyramidParam_[0] = charm;
			dispPyramidParam_[1] = pPower;
		}

		// 完成した施設の影響(tbType_)を合計する。上限は TB_VALUEMAX
		public void Update_calNeedData()
		{
			for (int i = 0; i < tbNeedData_.Length; i++) {
				tbNeedData_[i] = 0;
			}
			for (int i = 0; i < tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)tenantList_.ElementAt(i);
				if (tenant.state_ == 0) {
					continue;
				}
				TenantData tenantData = tenant.GetTenantData();
				tbNeedData_[tenantData.tbType_] += tenantData.tbValue_;
			}
			for (int i = 0; i < tbNeedData_.Length; i++) {
				tbNeedData_[i] = AppData.ClampMax(tbNeedData_[i], TenantData.TB_VALUEMAX[i]);
			}
		}

		// 今のランクの昇格条件を満たしているか。満たさないときは chRankUpTermDataAry[0] に条件
		public bool ChRankUpTerm()
		{
			string[] d = CHRANKUPTERM_DATA[AppData.ClampMax(pyramidRank_, CHRANKUPTERM_DATA.Length - 1)];
			int kind = JInteger.ParseInt(d[0]);
			bool ok = pyramidRank_ < CHRANKUPTERM_DATA.Length - 1
				&& (kind == 2 ? ChEventFlg(2097152) : dispPyramidParam_[kind] >= JInteger.ParseInt(d[1]));
			chRankUpTermDataAry = new string[] { RANKUPTERM_STR_L1[AppData.ClampMax(pyramidRank_, CHRANKUPTERM_DATA.Length - 2)] };
			return ok;
		}

		// 項目ごとの {値, 点}(点 = 値 × CPOINT_RATE / 100)
		public void SetClearPoint()
		{
			SetPyramidCharmAndPPower();
			int customers = 0;
			foreach (CustomerData customer in apdat_.customerData_) {
				if (customer.state_ == CustomerData.STATE_FINDED) {
					customers++;
				}
			}
			long[] v = { apdat_.save_.lngs[0], dispPyramidParam_[0], dispPyramidParam_[1], GetPyramidTopY() + 1, pyramidRank_, customers,
				stamp_endCardNum_ * STAMP_CARD_NUM + stamp_list_.Size() };
			for (int i = 0; i < v.Length; i++) {
				clear_point[i][0] = v[i];
				clear_point[i][1] = Math.Max(0, v[i] * CPOINT_RATE[i] / 100);
			}
		}

		//---------------------------------------------
		// 石・キャップストーン
		//---------------------------------------------
		public void AddStone(int add)
		{
			truckStoneNum_ += add;
		}

		public void AddCapstone(int kind)
		{
			capstoneHaveNum_[kind]++;
		}

		//---------------------------------------------
		// 依頼・スタンプ
		//---------------------------------------------
		// type のことが起きた・変わった(obj: その施設・人など): 依頼の達成条件の値(stamp_data_)を合わせ、達成表示を更新する
		public void ChStampParam(int type, object obj)
		{
			if (type == StampRequestData.TYPE_CUSTOMERNUM || type == StampRequestData.TYPE_SALE || type == StampRequestData.TYPE_RENEWAL) {
				stamp_data_[type]++;		// 来た客・開いたSALE・ﾘﾆｭｰｱﾙの回数
			} else if (type == StampRequestData.TYPE_MONTH_INCOME) {
				int income = 0;
				foreach (int id in RECORD_MONTH_ID) {
					income += records_[apdat_.save_.ints[2]][id][0];
				}
				stamp_data_[type] = Math.Max(stamp_data_[type], income);	// 一番よかった月
			} else {
				// 数えられる値(ｷｬｯﾌﾟｽﾄｰﾝ・高さ・従業員・施設・石)。他の種類は ChStampAchive が施設・アイテム・依頼から数える
				StampRequestData.UpdateStampData();
			}
			Update_requestAchive();
		}

		// 従業員の行動(Human の SCR_ADD_STAMPPARAM)の分を足す
		public void AddStampParam(int type, int value, ClerkData clerkData)
		{
			stamp_data_[type] += value;
			Update_requestAchive();
		}

		// 依頼一覧の達成表示(SubForm.RefreshRequestList と同じ)
		public void Update_requestAchive()
		{
			for (int i = 0; i < stampRequestList_.Size(); i++) {
				Request request = (Request)stampRequestList_.ElementAt(i);
				request.isAchive_ = StampRequestData.ChStampAchive(request);
				request.flag_ = request.isAchive_ ? BitUtil.On(request.flag_, 1) : BitUtil.Off(request.flag_, 1);
			}
		}

		// カードが一杯になり次のカード(stamp_endCardNum_)へ: 最初のカードの景品のうち何度でももらえるもの(工芸品・ｷｬｯﾌﾟｽﾄｰﾝ・ハート)を
		// 新しいカードの同じ枡にも置く(景品のある枡を除く)。スタンプの番号は1枚目から通し
		public void SetCreateNewStampCard()
		{
			int offset = stamp_endCardNum_ * STAMP_CARD_NUM;
			foreach (StampPrizeData prize in apdat_.stampPrizeData_) {
				int number = prize.stampNumber_ + offset;
				if (prize.stampNumber_ > STAMP_CARD_NUM || prize.prizeType_ < StampPrizeData.TYPE_CRAFT || prize.prizeType_ > StampPrizeData.TYPE_HEART
					|| HasStampPrize(number)) {
					continue;
				}
				createStampPrizeList_.AddElement(new object[] { new string[] { prize.name_, prize.explain_ },
					new int[] { stamp_endCardNum_, number, prize.icon_, prize.prizeType_, prize.prizeDataId_, prize.prizeValue_ } });
			}
		}

		bool HasStampPrize(int number)
		{
			foreach (StampPrizeData prize in apdat_.stampPrizeData_) {
				if (prize.stampNumber_ == number) {
					return true;
				}
			}
			for (int i = 0; i < createStampPrizeList_.Size(); i++) {
				if (((int[])((object[])createStampPrizeList_.ElementAt(i))[1])[1] == number) {
					return true;
				}
			}
			return false;
		}

		//---------------------------------------------
		// NEW表示
		//---------------------------------------------
		static bool IsExistNew(BaseData[] list)
		{
			for (int i = 0; i < list.Length; i++) {
				if (list[i].new_) {
					return true;
				}
			}
			return false;
		}

		static void ReleaseNew(BaseData[] list)
		{
			for (int i = 0; i < list.Length; i++) {
				list[i].new_ = false;
			}
		}

		// 建設一覧に出る施設(FLAG_NOT_BUILD でない)の NEW
		public void SetIsExistBuildNew()
		{
			isExistBuildNew_ = false;
			for (int i = 0; i < apdat_.tenantData_.Length; i++) {
				TenantData tenantData = apdat_.tenantData_[i];
				if (tenantData.new_ && !BitUtil.Check(tenantData.flag_, TenantData.FLAG_NOT_BUILD)) {
					isExistBuildNew_ = true;
					break;
				}
			}
		}

		public bool IsExistBuildNew()
		{
			return isExistBuildNew_;
		}

		public bool IsExistClerkNew()
		{
			return IsExistNew(apdat_.clerkData_);
		}

		// 方針の解禁(接客 512 / 工芸品 1024)は従業員画面を閉じると消える
		public bool IsExistPolicyNew()
		{
			return ChEventFlg(512 | 1024);
		}

		public bool IsExistRequestNew()
		{
			return IsExistNew(apdat_.stampRequestData_);
		}

		public bool IsExistCountryNew()
		{
			return IsExistNew(apdat_.countryData_);
		}

		public bool IsExistBusinessDataNew()
		{
			return IsExistNew(apdat_.businessData_);
		}

		public bool IsExistPowerSpotDataNew()
		{
			return IsExistNew(apdat_.powerSpotData_);
		}

		public void ReleaseClerkNew()
		{
			ReleaseNew(apdat_.clerkData_);
		}

		public void ReleaseCountryNew()
		{
			ReleaseNew(apdat_.countryData_);
		}

		public void ReleaseItemDataNew()
		{
			ReleaseNew(apdat_.itemData_);
		}

		public void ReleasePowerSpotDataNew()
		{
			ReleaseNew(apdat_.powerSpotData_);
		}

		public void ReleaseRequestNew()
		{
			ReleaseNew(apdat_.stampRequestData_);
		}

		//---------------------------------------------
		// 売却・客・登場
		//---------------------------------------------
		// 半額で1個売る(説明表示も price_/2)。無くなれば一覧から外す。収支は「その他」(4)
		public void SellItem(ItemData itemData, Vector list)
		{
			itemData.SubItem();
			apdat_.AddMoney(itemData.price_ / 2, 4);
			if (itemData.haveNum_ <= 0) {
				list.RemoveElement(itemData);
			}
		}

		//---------------------------------------------
		// 描画
		//---------------------------------------------
		public void SetDispBtmBar(bool disp)
		{
			dispBtmBar_ = disp;
		}

		//---------------------------------------------
		// セーブ(AppData.SaveGame/LoadGame)。読むときは Setting() のあと、マップを作ってから
		//---------------------------------------------
		int[][] SavedArrays()
		{
			return new int[][] { tradeData_, stamp_data_, dispPyramidParam_, spPyramidParam_, tbNeedData_, capstoneHaveNum_,
				capStoneSetableNum, truckAddress_, contestScorePri_, businessClerkPupTimeWeek_ };
		}

		Vector[] SavedLists()
		{
			return new Vector[] { capStoneList_, stamp_list_, createStampPrizeList_, businessList_, tradeItemData_, tradeResultData_, tp_trade_ };
		}

		public void Serialize(OutputStream os)
		{
			WriteInts(os, new int[] { stamp_endCardNum_, pyramidRank_, priMonthUpKeep_, capStoneSelectId_, truckStoneNum_, userNameId_,
				userNameIdCopy_, contestTopScore_, tradeFalseNum_, snakeChewNum_, digItemNum_, rock_brokenNum_, monthCnt_,
				chClerkRoomMonth_, heartPoint_, eventFlg2_ });
			foreach (int[] a in SavedArrays()) {
				WriteInts(os, a);
			}
			foreach (int[][] m in records_) {
				foreach (int[] a in m) {
					WriteInts(os, a);
				}
			}
			foreach (long[] a in clear_point) {
				WriteInts(os, new int[] { (int)(a[0] >> 32), (int)a[0], (int)(a[1] >> 32), (int)a[1] });
			}
			// 人 → 施設(人を参照) → 階段 → 依頼 → その他の一覧
			StreamUtil.WriteShort(os, humans_.Size());
			for (int i = 0; i < humans_.Size(); i++) {
				((Human)humans_.ElementAt(i)).Serialize(os);
			}
			StreamUtil.WriteShort(os, tenantList_.Size());
			for (int i = 0; i < tenantList_.Size(); i++) {
				WriteTenant(os, (Tenant)tenantList_.ElementAt(i));
			}
			StreamUtil.WriteShort(os, stairList_.Size());
			for (int i = 0; i < stairList_.Size(); i++) {
				((Stair)stairList_.ElementAt(i)).Serialize(os);
			}
			StreamUtil.WriteShort(os, stampRequestList_.Size());
			for (int i = 0; i < stampRequestList_.Size(); i++) {
				((Request)stampRequestList_.ElementAt(i)).Serialize(os);
			}
			foreach (Vector v in SavedLists()) {
				WriteList(os, v);
			}
		}

		public void Deserialize(InputStream s)
		{
			int[] v = ReadInts(s);
			int n = 0;
			stamp_endCardNum_ = v[n++];
			pyramidRank_ = v[n++];
			priMonthUpKeep_ = v[n++];
			capStoneSelectId_ = v[n++];
			truckStoneNum_ = v[n++];
			userNameId_ = v[n++];
			userNameIdCopy_ = v[n++];
			contestTopScore_ = v[n++];
			tradeFalseNum_ = v[n++];
			snakeChewNum_ = v[n++];
			digItemNum_ = v[n++];
			rock_brokenNum_ = v[n++];
			monthCnt_ = v[n++];
			chClerkRoomMonth_ = v[n++];
			heartPoint_ = v[n++];
			eventFlg2_ = v[n++];
			foreach (int[] a in SavedArrays()) {
				Array.Copy(ReadInts(s), a, a.Length);
			}
			foreach (int[][] m in records_) {
				for (int i = 0; i < m.Length; i++) {
					m[i] = ReadInts(s);
				}
			}
			foreach (long[] a in clear_point) {
				int[] l = ReadInts(s);
				a[0] = ((long)l[0] << 32) | (uint)l[1];
				a[1] = ((long)l[2] << 32) | (uint)l[3];
			}
			Human.apdat_ = apdat_;		// Human.Init が設定するもの
			Human.udat_ = this;
			Human.canvas_ = Canvas.GetInstance();
			for (int i = StreamUtil.ReadShort(s); i > 0; i--) {
				Human human = new Human();
				human.Deserialize(s);
				humans_.AddElement(human);
			}
			for (int i = StreamUtil.ReadShort(s); i > 0; i--) {
				tenantList_.AddElement(ReadTenant(s));
			}
			for (int i = StreamUtil.ReadShort(s); i > 0; i--) {
				Stair stair = new Stair();
				stair.Deserialize(s);
				stairList_.AddElement(stair);
			}
			for (int i = StreamUtil.ReadShort(s); i > 0; i--) {
				Request request = new Request();
				request.Deserialize(s);
				stampRequestList_.AddElement(request);
			}
			foreach (Vector l in SavedLists()) {
				ReadList(s, l);
			}
		}

		// 全部そろってから: 参照を番号から戻す
		public void DeserializeFinal()
		{
			for (int i = 0; i < humans_.Size(); i++) {
				((Human)humans_.ElementAt(i)).Deserialize2();
			}
			for (int i = 0; i < tenantList_.Size(); i++) {
				Tenant tenant = (Tenant)tenantList_.ElementAt(i);
				if (tenant.elevator_ != null) {
					tenant.elevator_.DeserializeFinal();
				}
			}
			for (int i = 0; i < stairList_.Size(); i++) {
				((Stair)stairList_.ElementAt(i)).Deserialize2();
			}
		}

		void WriteTenant(OutputStream os, Tenant t)
		{
			ClerkData clerk = t.GetUserClerk();
			WriteInts(os, new int[] { t.uid_, t.tenantUId_, t.tenantDataId_, t.state_, t.flag_, t.saleNum_, t.saleState_, t.renewalNum_,
				t.constructType_, t.buildNotUpdateCnt_, t.buildLeisureDirect_, t.buildLeisureTime_, t.topValue_flag, t.stoneNum_,
				t.buildStoneNum_, t.stone_stockNum_, t.digPower_, t.digPowerMax_, t.equipItem_ == null ? -1 : t.equipItem_.id_,
				clerk == null ? -1 : clerk.id_ });
			foreach (int[] a in new int[][] { t.baseAddress_, t.tenantParam_, t.tenantParamAdd_, t.buildPoint_, t.digHuman_, t.fukidashi_, t.effect_ }) {
				WriteInts(os, a);
			}
			foreach (int[] a in t.records_) {
				WriteInts(os, a);
			}
			StreamUtil.WriteShort(os, t.mapchips_.Length);
			foreach (Mapchip m in t.mapchips_) {
				WriteInts(os, m.address_);
			}
			foreach (Vector v in new Vector[] { t.bonusList_, t.nearByBonusList_, t.powerSpotList_, t.lineTenant_, t.lineGoods_, t.lineRegi_, t.digList_ }) {
				WriteList(os, v);
			}
			StreamUtil.WriteBoolean(os, t.elevator_ != null);
			if (t.elevator_ != null) {
				t.elevator_.Serialize(os);
			}
		}

		Tenant ReadTenant(InputStream s)
		{
			Tenant t = new Tenant();
			int[] v = ReadInts(s);
			int n = 0;
			t.uid_ = v[n++];
			t.tenantUId_ = v[n++];
			t.tenantDataId_ = v[n++];
			t.state_ = v[n++];
			t.flag_ = v[n++];
			t.saleNum_ = v[n++];
			t.saleState_ = v[n++];
			t.renewalNum_ = v[n++];
			t.constructType_ = v[n++];
			t.buildNotUpdateCnt_ = v[n++];
			t.buildLeisureDirect_ = v[n++];
			t.buildLeisureTime_ = v[n++];
			t.topValue_flag = v[n++];
			t.stoneNum_ = v[n++];
			t.buildStoneNum_ = v[n++];
			t.stone_stockNum_ = v[n++];
			t.digPower_ = v[n++];
			t.digPowerMax_ = v[n++];
			t.equipItem_ = v[n] < 0 ? null : apdat_.itemData_[v[n]];
			n++;
			t.SetUserClerk(v[n] < 0 ? null : apdat_.clerkData_[v[n]]);
			t.baseAddress_ = ReadInts(s);
			t.tenantParam_ = ReadInts(s);
			t.tenantParamAdd_ = ReadInts(s);
			t.buildPoint_ = ReadInts(s);
			t.digHuman_ = ReadInts(s);
			t.fukidashi_ = ReadInts(s);
			t.effect_ = ReadInts(s);
			for (int i = 0; i < t.records_.Length; i++) {
				t.records_[i] = ReadInts(s);
			}
			t.mapchips_ = new Mapchip[StreamUtil.ReadShort(s)];
			for (int i = 0; i < t.mapchips_.Length; i++) {
				int[] a = ReadInts(s);
				t.mapchips_[i] = apdat_.mapchip_[a[1]][a[0]];
			}
			foreach (Vector l in new Vector[] { t.bonusList_, t.nearByBonusList_, t.powerSpotList_, t.lineTenant_, t.lineGoods_, t.lineRegi_, t.digList_ }) {
				ReadList(s, l);
			}
			if (StreamUtil.ReadBoolean(s)) {
				t.elevator_ = new Elevator(t);
				t.elevator_.Deserialize(s);
			}
			return t;
		}

		// null は長さ -1
		static void WriteInts(OutputStream os, int[] a)
		{
			StreamUtil.WriteShort(os, a == null ? -1 : a.Length);
			for (int i = 0; a != null && i < a.Length; i++) {
				StreamUtil.WriteInt(os, a[i]);
			}
		}

		static int[] ReadInts(InputStream s)
		{
			int n = StreamUtil.ReadShort(s);
			if (n < 0) {
				return null;
			}
			int[] a = new int[n];
			for (int i = 0; i < n; i++) {
				a[i] = StreamUtil.ReadInt(s);
			}
			return a;
		}

		// 一覧の要素: 数(JInteger), int[], string[], object[], 人(humans_ の番号), データ(表の番号と id)
		BaseData[][] Tables()
		{
			return new BaseData[][] { apdat_.tenantData_, apdat_.countryData_, apdat_.customerData_, apdat_.clerkData_, apdat_.powerSpotData_,
				apdat_.businessData_, apdat_.itemData_, apdat_.stampPrizeData_, apdat_.stampRequestData_ };
		}

		void WriteList(OutputStream os, Vector v)
		{
			StreamUtil.WriteShort(os, v.Size());
			for (int i = 0; i < v.Size(); i++) {
				WriteObj(os, v.ElementAt(i));
			}
		}

		void ReadList(InputStream s, Vector v)
		{
			v.RemoveAllElements();
			for (int i = StreamUtil.ReadShort(s); i > 0; i--) {
				v.AddElement(ReadObj(s));
			}
		}

		void WriteObj(OutputStream os, object o)
		{
			if (o is JInteger) {
				StreamUtil.WriteByte(os, 0);
				StreamUtil.WriteInt(os, ((JInteger)o).IntValue());
			} else if (o is int[]) {
				StreamUtil.WriteByte(os, 1);
				WriteInts(os, (int[])o);
			} else if (o is string[]) {
				StreamUtil.WriteByte(os, 2);
				string[] a = (string[])o;
				StreamUtil.WriteShort(os, a.Length);
				foreach (string str in a) {
					StreamUtil.WriteString(os, str ?? string.Empty);
				}
			} else if (o is object[]) {
				StreamUtil.WriteByte(os, 3);
				object[] a = (object[])o;
				StreamUtil.WriteShort(os, a.Length);
				foreach (object e in a) {
					WriteObj(os, e);
				}
			} else if (o is Human) {
				StreamUtil.WriteByte(os, 4);
				StreamUtil.WriteShort(os, humans_.IndexOf(o));
			} else {
				BaseData[][] tables = Tables();
				int t = 0;
				while (tables[t].GetType().GetElementType() != o.GetType()) {
					t++;
				}
				StreamUtil.WriteByte(os, 5 + t);
				StreamUtil.WriteShort(os, ((BaseData)o).id_);
			}
		}

		object ReadObj(InputStream s)
		{
			int type = StreamUtil.ReadByte(s);
			switch (type) {
			case 0:
				return new JInteger(StreamUtil.ReadInt(s));
			case 1:
				return ReadInts(s);
			case 2: {
				string[] a = new string[StreamUtil.ReadShort(s)];
				for (int i = 0; i < a.Length; i++) {
					a[i] = StreamUtil.ReadString(s);
				}
				return a;
			}
			case 3: {
				object[] a = new object[StreamUtil.ReadShort(s)];
				for (int i = 0; i < a.Length; i++) {
					a[i] = ReadObj(s);
				}
				return a;
			}
			case 4:
				return humans_.ElementAt(StreamUtil.ReadShort(s));
			}
			return Tables()[type - 5][StreamUtil.ReadShort(s)];
		}

	}
}
