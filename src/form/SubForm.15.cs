using kairo.unity.ui;
using kairo.unity.util;
using java.lang;
using data;
using game;

namespace form
{
	// 建設情報(TYPE_TENANT_BUILDINFO / _RENEWAL): ary1 は価格・魅力・Pﾊﾟﾜｰの行
	public partial class SubForm
	{
		// 1ポイントの費用: 建設は価格の1/10、リニューアルはハート1個。10ポイントごとに石1個
		const int POINT_PRICE_DIV = 10;
		const int POINT_HEART = 1;
		const int STONE_POINTS = 10;
		static readonly string[] BUILDINFO_PARAM = { "価格", "魅力", "Pﾊﾟﾜｰ" };

		// 建設・リニューアルの費用: 0 お金, 1 ハート, 2 石
		public int GetBuildInfoEva(int kind, bool chosen, bool renewal)
		{
			int points = 0, gained = 0;
			for (int i = 0; i < BUILDINFO_PARAM.Length; i++)
			{
				int[] p = (int[])ary1.ElementAt(i);
				int put = chosen ? p[0] - p[1] : 0;
				points += put;
				gained += put + p[3];
			}
			if (kind == 2)
			{
				// 階段は石を使わない
				return tenantData_.buildType_ == TenantData.BUILDTYPE_STAIR ? 0 : (renewal ? tenant_.stoneNum_ : tenantData_.buildStoneNumMin_) + gained / STONE_POINTS;
			}
			if (kind == 1 || renewal)
			{
				return kind == 1 && renewal ? points * POINT_HEART : 0;
			}
			int[] address = TenantData.tenantBuildAddress;
			int price = TenantData.GetBuildCost(tenantData_, address[1]);
			return price * BuildChips() + price * points / POINT_PRICE_DIV;
		}

		// 建てるチップの数(不思議な扉は列の分)
		private int BuildChips()
		{
			return BitUtil.Check(tenantData_.flag_, TenantData.FLAG_ELEVATOR) ? JMath.Abs(TenantData.tenantBuildAddress[1] - TenantData.firstSelectAddress[1]) + 1 : 1;
		}

		// パラメータの変化と費用・石
		private void Draw_buildInfo(Graphics g)
		{
			bool renewal = type_ == TYPE_TENANT_BUILDINFO_RENEWAL;
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(LT(renewal ? "<0>をﾘﾆｭｰｱﾙ" : "<0>を建設", tenantData_.name_), 120, 40, 2);
			for (int i = 0; i < BUILDINFO_PARAM.Length; i++)
			{
				int[] p = (int[])ary1.ElementAt(i);
				int v = GameUtil.RateConvert(p[0], 0, p[2], p[5], p[6], true);
				Draw_btmMsg(g, BUILDINFO_PARAM[i] + " " + p[4] + "→" + v + " (+" + (p[0] - p[1]) + ")", 64 + 22 * i, i == select_, i == select_, i);
			}
			Draw_rowArrow(g, 64 + 22 * select_);
			g.SetColor(SC_WINDOW_BLACK);
			g.DrawString(renewal ? LT("ハート <0>個", GetBuildInfoEva(1, true, true)) : YEN(GetBuildInfoEva(0, true, false)), 120, 140, 2);
			g.DrawString(LT("石 <0>個", GetBuildInfoEva(2, true, renewal) * (renewal ? 1 : BuildChips())), 120, 158, 2);
		}
	}
}
