using kairo.unity.ui;
using java.util;
using java.lang;
using data;

namespace form
{
	// 従業員の画面: 一覧、方針(27)、情報(25)、コーチングの結果(34)
	public partial class SubForm
	{
		private bool Draw_clerkScreen(Graphics g, int y)
		{
			if (type_ == 30 || type_ == 32 || type_ == TYPE_INFO_CLERK)
			{
				SubForm2.Draw_clerkAll(g, page_, scrollValue_, ary1, select_);
				if (type_ != 30) Draw_titleBarArrow(g, 220, 168);
			}
			else if (type_ == 27)
			{
				// ページ 0 方針, 1 スキル, 2 方針ごとの従業員
				Vector list = page_ == 2 ? ary2 : ary1;
				string[] s = new string[list.Size()];
				for (int i = 0; i < s.Length; i++)
				{
					int v = ((JInteger)list.ElementAt(i)).IntValue();
					ClerkData c = page_ == 2 || v < 0 ? null : apdat_.clerkData_[v];
					s[i] = page_ == 2 ? ClerkData.POLICY_NAME[v] + " " + ((Vector)ary3.ElementAt(i)).Size() + "人"
						: c == null ? "全員" : c.name_ + " " + (page_ == 0 ? ClerkData.POLICY_NAME[c.policy_] : Skills(c));
				}
				Rows(g, s, y, true);
				Draw_titleBarArrow(g, 200, 160);
			}
			else if (type_ == 25 || type_ == 26)
			{
				ClerkData c = clerkData_;
				string[] bp = new string[ClerkData.BP_MAX];
				for (int i = 0; i < bp.Length; i++) bp[i] = ClerkData.BP_NAME[i] + c.GetBaseParam(i);
				Lines(g, "ﾗﾝｸ" + c.GetRank() + " 給料 " + YEN(c.GetSalary()) + "\n方針 " + ClerkData.POLICY_NAME[c.policy_] + " " + ClerkData.WORKING_NAME[c.work_]
					+ "\n" + Skills(c) + "\n" + string.Join(" ", bp) + "\n調子 " + c.condition_value_, y);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 34)
			{
				// ページ 1 スキルとゲージ(1/20単位), 2 基本パラメータ
				int[][] r = page_ < 2 ? (int[][])ary1.ElementAt(0) : (int[][])ary2.ElementAt(0);
				string[] s = new string[r.Length];
				for (int i = 0; i < s.Length; i++)
				{
					string name = page_ < 2 ? (i == 0 ? ClerkData.SKILL_NAME[value1_] : "ｹﾞｰｼﾞ") : ClerkData.BP_NAME[r[i][0]];
					s[i] = name + " " + r[i][1] + "→" + r[i][2] + " (+" + r[i][3] + ")";
				}
				if (page_ > 0) Rows(g, s, y, false);
				surface.GameView.AddTouch(2);
			}
			else
			{
				return false;
			}
			return true;
		}

		private static string Skills(ClerkData c)
		{
			string s = "";
			for (int i = 0; i < ClerkData.SKILL_NAME.Length; i++) s += (i > 0 ? " " : "") + ClerkData.SKILL_NAME[i] + "Lv" + c.GetSkillLv(i, c.skill_[i]);
			return s;
		}
	}
}
