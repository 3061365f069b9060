namespace game
{
	public partial class Human
	{
		// ツアー客(businessState_): 帰還判定(SCR_DELETE)と売上加算(TenantBuyCommon の ==1)は同じ客を指す
		public const int BUSINESSSTATE_GO = BUSINESSSTATE_ACTING;
		public const int PLAYING = FLAG_ANIME;					// アニメ再生中(TouchEffect)
		public const int FLAG_STOP = 0x0800;					// 停止待ち中(読む所なし)
		public const int FLAG_ENABLE_SCRIPT = 0x1000;			// AddCommandWaitStop が切り替える(読む所なし)
		public const int FUKIDASHI_ERROR = CF_ID_NOTRETURN;		// 「帰れない…」
		public const int TENANT_ID_HOMEENTRANCE = GOMODE_GO_HOME;	// SetGoTenant の行き先: 建物入口
		public const int TENANT_STATE_WAIT = 0;					// Tenant.STATE_BUILD: 石待ちの建設中
		public const int TENANT_FLAG_POSSIBLE_STOCKSTONE = data.TenantData.FLAG_STOCKSTONE;
		public const int CLERK_SKILL_STONE = data.ClerkData.SKILL_CARRYSTONE;
		public const int CUSTOMER_MOTIVE_DIDNOTSTAY = MOTIVEID_STORE_OUT;

		//---------------------------------------------
		// 持ち物 item_: 0 なし, ITEM_STONE1..4 石1..4個, ITEM_ORE+id 鉱石
		//---------------------------------------------
		public int GetItem()
		{
			return item_;
		}

		public void SetItem(int item)
		{
			item_ = item;
		}

		public int GetHaveStoneNum()
		{
			return GetStoneNumFromItemId(item_);
		}

		public int GetStoneNumFromItemId(int itemId)
		{
			if (itemId >= ITEM_STONE1 && itemId < ITEM_ORE) {
				return itemId - ITEM_STONE1 + 1;
			}
			return 0;
		}

		// ClerkData.AddBuyMotive と同じく何もしない(motive_ を読む所はない)
		public void AddBuyMotive(int motiveId, int value)
		{
		}

		public bool DecideWork()
		{
			throw new System.NotImplementedException("Human.DecideWork");
		}

		public int GetBuyEva()
		{
			throw new System.NotImplementedException("Human.GetBuyEva");
		}

		public int GetGoNextEva()
		{
			throw new System.NotImplementedException("Human.GetGoNextEva");
		}

		public int GetGetOreRate()
		{
			throw new System.NotImplementedException("Human.GetGetOreRate");
		}

		public static ItemObj GetNearestOreObject(Human human)
		{
			throw new System.NotImplementedException("Human.GetNearestOreObject");
		}

		public static int GetCustomerBagIndex(int heart)
		{
			throw new System.NotImplementedException("Human.GetCustomerBagIndex");
		}
	}
}
