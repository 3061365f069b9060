using System;
using System.Collections.Generic;
using kairo.unity.form;
using kairo.unity.ui;
using data;
using form;

namespace main
{
	public partial class AppData
	{
		// 画像番号(resCom_)。色の値にも使われている
		public const int RESCOM_IMG_MAIN_PLAYERCURSOR02 = 17;
		public const int RESCOM_IMG_ORE01 = 28;
		public const int RESCOM_IMG_WND_STOCKSTONE00 = 32;
		public const int RESCOM_IMG_WND_M_PYRAMIDBAR = 69;
		public const int RESCOM_IMG_WND_T_SUN = 84;
		public const int RESCOM_IMG_BUILDING00 = 110;
		public const int RESCOM_IMG_HEART00 = 217;
		public const int RESCOM_IMG_EF_CHARMUP = 223;
		public const int RESCOM_IMG_WND_T_GAGE = 232;
		public const int RESCOM_IMG_WND_T_PYRAMID = 238;
		public const int RESCOM_IMG_WND_HUMANSHADOW00 = 244;
		public const int RESCOM_IMG_WND_T_STONE = 250;
		public const int RESCOM_IMG_TENANTRECTCONNER00 = 255;

		public const int EVENT_PYRAMID_NG_RANK4 = 99;
		public const int EVENT_TRADE_SUCCESS = 152;

		// Zソート: 描画リスト番号と、種類ごとの奥行き補正
		public const int DEPTH_2ROW_9TH_PERSON_STAIR = 3;
		public static readonly int[] DEPTH_OFF = { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
		public const uint GOBJTYPEBITS_ALL = 0xFFFFFFFF;

		// エフェクト {種類(1:等加速停止 4:時間指定 5:舞い散り), 距離, 時間, 表示時間}
		public static readonly int[][] EFFECT_DATA = {
			new int[] {1, -16, 10, 40}, new int[] {1, -16, 10, 40}, new int[] {1, -16, 10, 40}, new int[] {0, 16, 20, 30},
			new int[] {0, 0, 0, 16}, new int[] {0, 0, 0, 12}, new int[] {0, 0, 0, 12}, new int[] {0, 0, 0, 16},
			new int[] {0, 0, 0, 16}, new int[] {4, 0, 0, 0}, new int[] {4, 0, 0, 0}, new int[] {0, 0, 0, 8},
			new int[] {0, 16, 20, 30}, new int[] {0, 0, 0, 12}, new int[] {0, 0, 0, 16}, new int[] {5, 0, 0, 20},
			new int[] {0, 0, 0, 16}, new int[] {0, 0, 0, 16}, new int[] {1, -16, 10, 40}, new int[] {0, 0, 0, 20},
			new int[] {0, 0, 0, 20}, new int[] {1, -16, 10, 40}, new int[] {0, 0, 0, 12}, new int[] {0, 0, 0, 16},
			new int[] {1, -16, 10, 40}, new int[] {0, 0, 0, 30}, new int[] {0, 0, 0, 16}, new int[] {1, -16, 10, 40},
			new int[] {0, 0, 0, 16}, new int[] {0, 0, 0, 20},
		};
		// コマ送りの区切り(フレーム)と位置
		public static readonly int[] EFTIME_BROKENROCK00 = { 3, 6, 9, 12 };
		public static readonly int[] EFFRAME_BROKENROCK00 = { 0, 1, 2, 3 };
		public static readonly int[] EFDISY_BROKENROCK00 = { 0, -2, -4, -6 };
		public static readonly int[] EFTIME_SATSMOKE02 = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_SMOKE = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_SMOKE01 = { 4, 8, 12 };
		public static readonly int[] EFTIME_SMOKE02 = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_W_DROPITEM = { 3, 6, 9, 12 };
		public static readonly int[] EFTIME_KISS = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_PINCH00 = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_T_CS00 = { 4, 8, 12, 16, 20 };
		public static readonly int[] EFTIME_T_CSTENANT = { 4, 8, 12, 16, 20 };
		public static readonly int[] EFTIME_T_EFF00 = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_SKILLLVUP = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_TRESURE = { 4, 8, 12, 16 };
		public static readonly int[] EFTIME_GETPYRAMID_T00 = { 4, 8, 12 };
		public static readonly int[][] EFTIME_GETPYRAMID_H = { new int[] {4, 0}, new int[] {8, 1}, new int[] {12, 0}, new int[] {16, 1} };
		public static readonly int[] EFPY_HEART = { 0, 2, 4, 6, 8, 10, 12, 14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34, 36, 38 };
		public static readonly int[] EFOY_HEART = { 0, -2, -4, -6, -8, -10 };
		public static readonly int[][] EFOFF_HITROCK00 = { new int[] {-8, -8}, new int[] {8, -8} };
		public static readonly int[][] EFOFF_HITROCK00_ADD = { new int[] {-2, -2}, new int[] {2, -2} };
		public static readonly int[][] EFOFF_HITROCKVALUE = { new int[] {-8, -20}, new int[] {8, -20} };
		public static readonly int[][] EFOFF_PINCH00 = { new int[] {-10, -20}, new int[] {10, -20} };
		public static readonly int[][][] EFDIS_KISS = {
			new int[][] { new int[] {-4, -16}, new int[] {-12, -28} },
			new int[][] { new int[] {4, -16}, new int[] {12, -28} },
		};

		//---------------------------------------------------------- 枠
		// ウィンドウ(中心x=120、上の16ドットがタイトル)
		public void DrawWindow(Graphics g, int width, int height, int correctY, string title)
		{
			int x = 120 - width / 2;
			int y = 120 - height / 2 + correctY;
			g.SetColor(Graphics.GetColorOfRGB(248, 240, 208));
			g.FillRect(x, y, width, height);
			g.SetColor(Graphics.GetColorOfRGB(120, 80, 40));
			g.DrawRect(x, y, width - 1, height - 1);
			g.FillRect(x + 2, y + 2, width - 4, 14);
			g.SetColor(Graphics.GetColorOfRGB(255, 255, 255));
			g.DrawString(LT(title), 120, y + 3, 2);
		}

		// ボックス(y座標は+11して描く)。type 0:通常 1:明るい 2:暗い
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2)
		{
			DrawBox(g, x1, y1, x2, y2, 0);
		}

		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2, int type)
		{
			int[][] c = BOX_COLORS[type];
			g.SetColor(Graphics.GetColorOfRGB(c[0][0], c[0][1], c[0][2]));
			g.FillRect(x1, y1 + 11, x2 - x1, y2 - y1);
			g.SetColor(Graphics.GetColorOfRGB(c[1][0], c[1][1], c[1][2]));
			g.DrawRect(x1, y1 + 11, x2 - x1 - 1, y2 - y1 - 1);
		}

		// shift: falseなら座標そのまま
		public void DrawBox(Graphics g, int x1, int y1, int x2, int y2, bool shift)
		{
			int dy = shift ? 0 : -11;
			DrawBox(g, x1, y1 + dy, x2, y2 + dy, 0);
		}

		private static readonly int[][][] BOX_COLORS = {
			new int[][] { new int[] {255, 250, 230}, new int[] {160, 120, 70} },
			new int[][] { new int[] {255, 255, 245}, new int[] {200, 170, 120} },
			new int[][] { new int[] {90, 60, 30}, new int[] {40, 25, 10} },
		};

		// メニュー項目(cursorならカーソル付き)
		public void DrawCommand(Graphics g, string str, int x, int y, int anchor, bool active, int margin, bool cursor, SubForm form, int cnt)
		{
			g.SetColor(active ? Graphics.GetColorOfRGB(30, 30, 30) : Graphics.GetColorOfRGB(150, 150, 150));
			g.DrawString(LT(str), x + margin, y, anchor);
			if(cursor)
			{
				resCom_.seb[19].Draw(g, x - 8, y + 6, resCom_.img, -1);
			}
		}

		//---------------------------------------------------------- フォーム
		// メニュー(SubForm.IsMenu)を全て閉じる。その上に積まれたフォームは残す
		public bool RemoveAllMenuForms()
		{
			FormManager fman = FormManager.GetInstance();
			for(int i = 1; i < fman.GetFormsNum(); i++)
			{
				SubForm sub = fman.GetForm(i) as SubForm;
				if(sub != null && sub.IsMenu() && fman.Pop(sub))
				{
					i--;
				}
			}
			return true;
		}

		//---------------------------------------------------------- データ
		// id_の位置に並べ直す(長さ = 最大id + add)。抜けは空のデータ
		public BaseData[] AdjustDataList(BaseData[] list, int add)
		{
			int max = -1;
			foreach(BaseData d in list)
			{
				max = Math.Max(max, d.id_);
			}
			Type type = list.GetType().GetElementType();
			BaseData[] ret = (BaseData[])Array.CreateInstance(type, max + add);
			foreach(BaseData d in list)
			{
				ret[d.id_] = d;
			}
			for(int i = 0; i < ret.Length; i++)
			{
				if(ret[i] == null)
				{
					ret[i] = (BaseData)Activator.CreateInstance(type);
					ret[i].id_ = i;
				}
			}
			return ret;
		}
	}
}
