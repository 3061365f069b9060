using System;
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
		public static string[] USER_NAME { get { throw new NotImplementedException("UserData.USER_NAME"); } }
		public static string[] PUP_STR { get { throw new NotImplementedException("UserData.PUP_STR"); } }
		public static int[] PUP_WAIT { get { throw new NotImplementedException("UserData.PUP_WAIT"); } }
		public static string[][] CPOINT_STR { get { throw new NotImplementedException("UserData.CPOINT_STR"); } }
		public static string[] CAPSTONE_NAME { get { throw new NotImplementedException("UserData.CAPSTONE_NAME"); } }
		public static string[] CAPSTONE_POPUP_NAME { get { throw new NotImplementedException("UserData.CAPSTONE_POPUP_NAME"); } }
		public static string[] RANKUPTERM_STR_L1 { get { throw new NotImplementedException("UserData.RANKUPTERM_STR_L1"); } }
		public static string[] RANKUPTERM_STR_L2 { get { throw new NotImplementedException("UserData.RANKUPTERM_STR_L2"); } }
		public static string[] RANKUPTERM_STR_L1_EN { get { throw new NotImplementedException("UserData.RANKUPTERM_STR_L1_EN"); } }
		public static string[] RANKUPTERM_HEADER_STR_L1_EN { get { throw new NotImplementedException("UserData.RANKUPTERM_HEADER_STR_L1_EN"); } }
		public static string[][] CHRANKUPTERM_DATA { get { throw new NotImplementedException("UserData.CHRANKUPTERM_DATA"); } }
		public static int[] RECORD_MONTH_ID { get { throw new NotImplementedException("UserData.RECORD_MONTH_ID"); } }
		public static int[] TRADE_RET_VALUE { get { throw new NotImplementedException("UserData.TRADE_RET_VALUE"); } }
		public static string[] TRADE_RET_MSG { get { throw new NotImplementedException("UserData.TRADE_RET_MSG"); } }
		// monthCnt_ の時刻

		public static string[] chRankUpTermDataAry;			// ChRankUpTerm が満たせない条件を入れる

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

		public bool ChRankUpTerm()
		{
			throw new NotImplementedException("UserData.ChRankUpTerm");
		}

		public void SetClearPoint()
		{
			throw new NotImplementedException("UserData.SetClearPoint");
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
		// 呼ばれるのは ClerkData の TYPE_NUM_CLERK だけ: UpdateStampData と同じ数え方
		public void ChStampParam(int type, object obj)
		{
			if (type != StampRequestData.TYPE_NUM_CLERK) {
				throw new NotImplementedException("UserData.ChStampParam");
			}
			int num = 0;
			for (int i = 0; i < apdat_.clerkData_.Length; i++) {
				if (apdat_.clerkData_[i].state_ == ClerkData.STATE_FINDED) {
					num++;
				}
			}
			stamp_data_[type] = num;
		}

		public void AddStampParam(int type, int value, ClerkData clerkData)
		{
			throw new NotImplementedException("UserData.AddStampParam");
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

		public void SetCreateNewStampCard()
		{
			throw new NotImplementedException("UserData.SetCreateNewStampCard");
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

	}
}
