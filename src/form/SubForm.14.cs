using kairo.unity.ui;
using kairo.unity.util;
using java.util;
using java.lang;
using main;
using data;
using game;

namespace form
{
	public partial class SubForm : MyFormBase
	{
		public SubForm() : this(0, 0, 0) {}

		public SubForm(int type) : this(type, 0, 0) {}

		// (x, y): メニューを開く位置
		public SubForm(int type, int x, int y) : base(4)
		{
			type_ = type;
			x_ = x;
			y_ = y;
			prizeList_ = new Vector();
			mapchips = new Mapchip[2];
			mapchips_next = new Mapchip[2];
		}

		public override bool Init()
		{
			return _init();
		}

		//---------------------------------------------------------- 作成
		public static SubForm MakeDialog(string text)
		{
			return MakeDialog(text, "OK", 0);
		}

		public static SubForm MakeDialog(string text, string cmds)
		{
			return MakeDialog(text, cmds, 0);
		}

		// ボタンのダイアログ(type 1): cmds はタブ区切りのボタン名
		public static SubForm MakeDialog(string text, string cmds, int defaultSelect)
		{
			SubForm f = new SubForm(1);
			f.InitDialog(text, cmds);
			f.select_ = defaultSelect;
			return f;
		}

		// 通信できないときのダイアログ
		public static SubForm MakeNoMymenu(string text)
		{
			return MakeDialog(text);
		}

		public void InitDialog(string text, string cmds)
		{
			text_ = text;
			selectButtons_ = string.IsNullOrEmpty(cmds) ? new object[0] : StringUtil.Split(cmds, "\t");
		}

		// 会話(type 0): talk.txt の index 行。args は <0>, <1>…
		public static SubForm MakeTalkForm(int index, string args)
		{
			return MakeTalkForm(index, args, 0, -1);
		}

		public static SubForm MakeTalkForm(int index, string args, int charaType, int charaIndex)
		{
			string t = AppData.talks_[index];
			if (args != null) t = StringUtil.Replace(t, args);
			string[] a = StringUtil.Split(t, "\t");
			string[] pages = new string[a.Length - 2];
			JSystem.Arraycopy(a, 2, pages, 0, pages.Length);
			SubForm f = MakeTalk(pages, JInteger.ParseInt(a[1]), args);
			f.humanCharaType_ = charaType;
			f.humanCharaIndex_ = charaIndex;
			return f;
		}

		// index -1: text がそのまま会話
		public static SubForm MakeTalkForm(int index, string text, string args)
		{
			if (index >= 0) return MakeTalkForm(index, args);
			return MakeTalk(new string[] { string.IsNullOrEmpty(args) ? text : StringUtil.Replace(text, args) }, -1, args);
		}

		private static SubForm MakeTalk(string[] pages, int next, string args)
		{
			SubForm f = new SubForm(0);
			f.textAry_ = pages;
			f.nextIndex_ = next;
			f.talkArg_ = args;
			f.textLay_ = new TextLayout();
			f.textLay_.SetColor(Graphics.GetColorOfRGB(30, 30, 30));
			f.textLay_.SetText(pages[0]);
			return f;
		}

		// ニュース(type 10): eventIds_ = 種類(0/1 でジングル)
		public static SubForm MakeNews(int id, string args)
		{
			AppData ap = AppData.GetInstance();
			SubForm f = new SubForm(10);
			f.eventIds_ = new int[] { ap.newsTypes_[id] };
			f.text_ = Fill(ap.newsTitles_[id], args);
			f.textAry_ = new string[] { Fill(ap.newsTexts_[id], args) };
			return f;
		}

		// イベントメッセージ(type 14): タブ区切りでページ
		public static SubForm MakeEvent(string msg, string args)
		{
			SubForm f = new SubForm(14);
			f.textAry_ = StringUtil.Split(msg, "\t");
			for (int i = 0; i < f.textAry_.Length; i++) f.textAry_[i] = Fill(f.textAry_[i], args);
			f.pagesNum_ = f.textAry_.Length;
			return f;
		}

		// スクリプトの待ち(type 15): frames の間だけ出る空のフォーム
		public static SubForm MakeWait(int frames)
		{
			SubForm f = new SubForm(15);
			f.wait_ = frames;
			return f;
		}

		private static string Fill(string s, string args)
		{
			return args == null ? s : StringUtil.Replace(s, args);
		}

		// 依頼のスタンプ: アイコンと数
		public void DrawStampIcon(Graphics g, int x, int y, int icon, int num, int anchor)
		{
			string s = "×" + num;
			int w = 22 + g.GetFont().StringWidth(s);
			if (anchor == 2) x -= w / 2;
			else if (anchor == 4) x -= w;
			DrawStamp(g, x, y, icon);
			g.DrawString(s, x + 22, y + 4);
		}

		//---------------------------------------------------------- エフェクト
		public void AddEffectAnime(int id, int sx, int sy, int wait, int value)
		{
			effect_.AddElement(new int[] { id, -wait, sx, sy, value });
		}

		public void AddEffectVStop(int id, int sx, int sy, int wait, int value)
		{
			effect_.AddElement(new int[] { id, -wait, sx, sy * 100, apdat_.GetEffectV0(id), apdat_.GetEffectA(id), value });
		}

		public void UpdateEffect()
		{
			for (int i = 0; i < effect_.Size(); i++)
			{
				int[] eff = (int[])effect_.ElementAt(i);
				int[] d = AppData.EFFECT_DATA[eff[0]];
				if (d[0] == 1 && eff[1] >= 0 && eff[1] < d[2])
				{
					eff[4] += eff[5];
					eff[3] += eff[4];
				}
				eff[1]++;
				if (eff[1] >= d[3])
				{
					effect_.RemoveElementAt(i);
					i--;
				}
			}
		}

		//---------------------------------------------------------- 描画
		public override void Draw(Graphics g)
		{
			base.Draw(g);
			if (type_ == 16)
			{
				Draw_clearPoint(g);
			}
			else if (type_ == 39)
			{
				Draw_stampAssociation(g, type_);
			}
			else if (type_ == TYPE_INFO_ALLMAP || type_ == TYPE_PYRAMID_CONTEST)
			{
				DrawCommonAllMap(g, type_);
			}
			else if (type_ == TYPE_PYRAMID_ASSOCIATION || (type_ >= TYPE_CUSTOMER_AP_PY && type_ <= TYPE_CAPSTONE_LIST)
				|| type_ == TYPE_MUMMY_CHANGE_CLERK || type_ == TYPE_CAMEL_GET || type_ == TYPE_UFO || type_ == TYPE_UFO_FALL)
			{
				_draw3(g);
			}
			else if (type_ == TYPE_TENANT_BUILDINFO || type_ == TYPE_TENANT_BUILDINFO_RENEWAL)
			{
				Draw_buildInfo(g);
			}
			else if (type_ == TYPE_FULLMOON || type_ == TYPE_EVENT_CLERK_APPEAR)
			{
				Draw_fullMoon(g);
			}
			else if (IsMenu())
			{
				if (menus_ == null) return;
				int ox = g.GetOriginX(), oy = g.GetOriginY();
				g.SetOrigin(x_, y_);
				DrawMenu2(g, type_ == 2 ? 0 : (type_ == 19 ? 2 : 1));
				if (type_ == 2) DrawMenu_btmBar(g);
				g.SetOrigin(ox, oy);
			}
			else
			{
				DrawPlain(g);
			}
		}

		// 描画のない画面: テキスト・対象・一覧を行で描く
		private void DrawPlain(Graphics g)
		{
			g.SetColor(SC_WINDOW_BLACK);
			int y = 40;
			string head = Subject();
			if (head.Length > 0)
			{
				g.DrawString(head, 120, y, 2);
				y += 20;
			}
			string body = text_;
			if (type_ == 0 || type_ == 12 || type_ == 24)
			{
				body = textLay_ == null || type_ == 12 && page_ >= apdat_.manualTexts_.Length ? null : textLay_.GetText();
			}
			else if ((type_ == 10 || type_ == 14) && textAry_ != null)
			{
				if (type_ == 10 && text_ != null) y = Lines(g, text_, y);
				body = textAry_[System.Math.Min(page_, textAry_.Length - 1)];
			}
			if (body != null) y = Lines(g, body, y);
			if (type_ == 0 || type_ == 10 || type_ == 12 || type_ == 13 || type_ == 14) surface.GameView.AddTouch(2);
			if (type_ == 12) Draw_titleBarArrow(g, 200, 160);
			if (selectButtons_ != null)
			{
				int n = selectButtons_.Length;
				for (int i = 0; i < n; i++)
				{
					Draw_btmMsg(g, (string)selectButtons_[i], 120 + (i * 2 + 1 - n) * 40, 200, i == select_, i == select_, i, true);
				}
			}
			else if (type_ == 22 || type_ == 23 || type_ == TYPE_AS_EVENT_INFO)
			{
				Draw_btmMsg(g, "はい", 80, 200, select_ == 0, select_ == 0, 0, true);
				Draw_btmMsg(g, "いいえ", 160, 200, select_ == 1, select_ == 1, 1, true);
			}
			else if (type_ == 11)
			{
				for (int i = 0; i < CONFIG_NAMES.Length; i++)
				{
					string[] c = (string[])CONFIG_NAMES[i];
					int v = GetTouchValue(CONFIG_VALUES[i], 0);
					if (i == CONFIG_ORIENTATION) v = v == -1 ? 0 : 1;
					Draw_btmMsg(g, c[0] + " " + (c.Length > v + 1 ? c[v + 1] : "" + v), y + 20 * i, i == select_, i == select_, i);
					if (i == select_) Draw_rowArrow(g, y + 20 * i);
				}
			}
			else if (type_ == 20)
			{
				string[] items = { apdat_.frmTitle_.newGameName_, UserData.USER_NAME[udat_.userNameId_], "ゲームスタート" };
				for (int i = 0; i < items.Length; i++) Draw_btmMsg(g, items[i], y + 24 * i, i == select_, i == select_, i);
				if (select_ == 1) Draw_rowArrow(g, y + 24);
			}
			else if (type_ == TYPE_INFO_PYRAMID)
			{
				string[] items = { MENU_STR[18], "アイテム", MENU_STR[31] };
				for (int i = 0; i < items.Length; i++) Draw_btmMsg(g, items[i], y + 24 * i, i == select_, i == select_, i);
			}
			else if (type_ == TYPE_INFO_INCOME)
			{
				// ページ 0 今月, 1 先月: 収支の種類ごとと合計
				int[][] r = udat_.records_[(apdat_.save_.ints[2] + 12 - page_) % 12];
				string[] kinds = { "売上", "維持費", "貿易", "給料", "その他" };
				long sum = 0;
				y = Lines(g, page_ == 0 ? "今月の収支" : "先月の収支", y);
				for (int i = 0; i < r.Length; i++, y += 18)
				{
					sum += r[i][0] - r[i][1];
					g.DrawString(kinds[i] + " " + YEN(r[i][0] - r[i][1]), 120, y, 2);
				}
				g.DrawString("合計 " + YEN(sum), 120, y, 2);
				surface.GameView.AddTouch(2);
				Draw_titleBarArrow(g, 200, 160);
			}
			else if (type_ >= 35 && type_ <= 37)
			{
				// スタンプカード: 押したスタンプと景品
				int card = type_ == 37 ? udat_.stamp_endCardNum_ : value1_, end = udat_.stamp_endCardNum_;
				int got = card < end ? 30 : card == end ? udat_.stamp_list_.Size() : 0;
				y = Lines(g, "ｽﾀﾝﾌﾟｶｰﾄﾞ " + (card + 1) + "枚目 " + got + "/30", y);
				for (int i = 0; i < prizeList_.Size(); i++)
				{
					object[] o = (object[])prizeList_.ElementAt(i);
					int n = ((int[])o[1])[1] - card * 30;
					if (n >= 1 && n <= 30) y = Lines(g, n + " " + Nm(o[0]) + (n <= got ? " 済" : ""), y);
				}
				if (type_ != 37) surface.GameView.AddTouch(2);
				if (type_ == 35) Draw_titleBarArrow(g, 200, 160);
			}
			else if (type_ == TYPE_STAMP_REQUEST)
			{
				// ページ 0 達成内容, 1 依頼者, 2 スタンプ
				string[] s = new string[ary1.Size()];
				for (int i = 0; i < s.Length; i++)
				{
					Request r = (Request)ary1.ElementAt(i);
					s[i] = page_ == 0 ? r.GetAchiveTermName() + (r.isAchive_ ? " 達成" : "") : page_ == 1 ? r.GetRequestName() : "ｽﾀﾝﾌﾟ×" + r.stampNum_;
				}
				y = Rows(g, s, y, true);
				Lines(g, ((Request)ary1.ElementAt(select_)).GetRequestExplain(), y + 10);
				Draw_titleBarArrow(g, 200, 160);
			}
			else if (type_ == 43)
			{
				// 依頼: 依頼者、内容、報酬、スタンプ、期限
				Request r = (Request)ary1.ElementAt(page_);
				string[] reward = { YEN(r.reward1_[1]), LT("ハート") + LT("<0>個", (long)r.reward1_[1]), apdat_.itemData_[r.reward1_[2]].name_ };
				y = Lines(g, "依頼主 " + r.GetRequestName() + "<br>" + r.GetAchiveTermName() + (r.isAchive_ ? " 達成" : "") + "<br>" + r.GetRequestExplain(), y);
				y = Lines(g, "報酬 " + reward[r.reward1_[0]] + "<br>ｽﾀﾝﾌﾟ×" + r.stampNum_, y + 10);
				if (r.pubData_ >= 0) Lines(g, "期限 " + (r.pubData_ / 12 + 1) + "年" + (r.pubData_ % 12 + 1) + "月", y);
				surface.GameView.AddTouch(2);
				Draw_titleBarArrow(g, 200, 160);
			}
			else if (type_ == TYPE_BUSINESS_TRADE_START)
			{
				if (page_ == 1)
				{
					surface.GameView.AddTouch(2);
					return;
				}
				string cargo = "";
				for (int i = 0; i < udat_.tradeItemData_.Size(); i++) cargo += " " + apdat_.itemData_[((JInteger)udat_.tradeItemData_.ElementAt(i)).IntValue()].name_;
				y = Rows(g, new string[] { "担当 " + apdat_.clerkData_[udat_.tradeData_[5]].name_,
					"積荷 " + udat_.tradeItemData_.Size() + "/" + countryData_.GetCargMax(), "出発 " + YEN(countryData_.tradeCost_) }, y, true);
				if (cargo.Length > 0) Lines(g, cargo, y + 10);
			}
			else if (type_ == TYPE_INFO_TENANTBONUS)
			{
				string[] s = new string[ary1.Size()];
				for (int i = 0; i < s.Length; i++)
				{
					int[] b = (int[])ary1.ElementAt(i);
					s[i] = StringUtil.Replace(string.Concat(TenantData.TB_MSG_NONCOLOR[b[0]]), "" + b[1]);
				}
				Rows(g, s.Length == 0 ? new string[] { "ボーナスはありません" } : s, Lines(g, "施設ボーナス", y), s.Length > 0);
			}
			else if (type_ == TYPE_BUSINESS_TRADE_RESULT || type_ == TYPE_BUSINESS_TRADE_COUNTRY_UP || type_ == TYPE_BUSINESS_TRADE_PUP
				|| type_ == TYPE_TENANT_BUILD_END && page_ == 1)
			{
				// 報酬 {種類, , 値} か、パラメータの増加 {項目, 前, 後, 増加}
				bool res = type_ == TYPE_BUSINESS_TRADE_RESULT;
				object[] a = res ? new object[ary1.Size()] : (object[])ary1.ElementAt(0);
				for (int i = 0; res && i < a.Length; i++) a[i] = ary1.ElementAt(i);
				string[] s = new string[a.Length];
				for (int i = 0; i < s.Length; i++)
				{
					int[] r = (int[])a[i];
					s[i] = res ? (r[0] == 0 ? YEN(r[2]) : r[0] == 1 ? apdat_.itemData_[r[2]].name_ : apdat_.businessData_[r[2]].GetName())
						: (type_ == TYPE_TENANT_BUILD_END ? UserData.CPOINT_STR[r[0] + 1][0] : (type_ == TYPE_BUSINESS_TRADE_PUP ? ClerkData.BP_NAME : CountryData.PARAM_NAME)[r[0]])
						+ " " + r[1] + "→" + r[2] + " (+" + r[3] + ")";
				}
				Rows(g, s, y, false);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == 40 || type_ == TYPE_BUSINESS_TOUR || type_ == TYPE_BUSINESS_TRADE_SP_PRESENT)
			{
				// スタンプを押す、ツアーの出発・帰還、国からの贈り物
				if (type_ == 40) y = Lines(g, "ｽﾀﾝﾌﾟｶｰﾄﾞ " + (value2_ + 1) + "枚目 " + ary1.Size() + "/30 ｽﾀﾝﾌﾟ×" + request_.stampNum_, y);
				for (int i = 0; type_ == 40 && i < ary3.Size(); i++) y = Lines(g, Nm(ary3.ElementAt(i)) + " GET!", y);
				if (type_ == TYPE_BUSINESS_TOUR) Lines(g, value1_ == 0 ? "ツアー客がやってきます!!" : businessData_.GetName() + " 終了 売上 " + YEN(businessData_.sumIncome_), y);
				if (type_ == TYPE_BUSINESS_TRADE_SP_PRESENT) Lines(g, "贈り物 " + Nm((object)itemData_ ?? businessData_), y);
				surface.GameView.AddTouch(2);
			}
			else if ((type_ == TYPE_TENANT_INFO || type_ == TYPE_TENANT_INFO_CLERKROOM) && isTenantConfirm_)
			{
				Lines(g, "価格 " + YEN(tenantData_.price_) + "\n魅力 " + tenantData_.charm_ + "\nPﾊﾟﾜｰ " + tenantData_.pPower_ + "\n維持費 " + YEN(tenantData_.upkeep_), y);
				surface.GameView.AddTouch(2);
			}
			else if (type_ == TYPE_TENANT_INFO || type_ == TYPE_TENANT_INFO_CLERKROOM)
			{
				// ページ 0 施設の値、その後ボーナスを5つずつ
				Vector rows = (Vector)ary1.ElementAt(page_);
				string s = string.Empty;
				if (page_ == 0)
				{
					ItemData item = tenant_.equipItem_;
					ClerkData clerk = tenant_.GetUserClerk();
					s = "価格 " + YEN(tenant_.tenantParam_[0]) + "\n魅力 " + tenant_.tenantParam_[4] + "\nPﾊﾟﾜｰ " + tenant_.tenantParam_[2] + "\n"
						+ (type_ == TYPE_TENANT_INFO ? "アイテム " + (item == null ? "なし" : item.name_) : "従業員 " + (clerk == null ? "なし" : clerk.name_));
				}
				for (int i = 0; i < rows.Size(); i++)
				{
					int[] b = (int[])rows.ElementAt(i);
					TenantData t = b[0] == 2 || b[0] == 5 ? apdat_.tenantData_[b[1]] : null;
					PowerSpotData p = b[0] == 3 ? apdat_.powerSpotData_[b[1]] : null;
					s += (i > 0 ? "\n" : "") + (b[0] == 1 ? "ボーナスはありません" : t != null ? t.name_ + " " + StringUtil.Replace(string.Concat(TenantData.TB_MSG_NONCOLOR[t.tbType_]), "" + t.tbValue_)
						: p != null ? p.name_ + " " + PowerSpotData.EFTYPE_MSG[p.efType_] + "+" + p.efValue_ : "ｾｰﾙ " + b[1] + "回");
				}
				Lines(g, s, y);
				Lines(g, (page_ + 1) + "/" + ary1.Size(), 170);
				// 上下のページ
				surface.GameView.AddTouch(2);
				surface.GameView.AddTouch(g, 1, 70, 162, apdat_.resCom_.seb[2], 0, 17);
				surface.GameView.AddTouch(g, 1, 138, 162, apdat_.resCom_.seb[2], 2, 19);
			}
			else if (type_ == 21)
			{
				// 2つずつ3行(scrollValue_ から)、上に矢印とタブ
				Vector list = buildList_[page_];
				for (int i = scrollValue_ * 2; i < list.Size() && i < scrollValue_ * 2 + 6; i++)
				{
					Draw_btmMsg(g, Nm(list.ElementAt(i)), 70 + i % 2 * 100, y + 24 + 22 * (i / 2 - scrollValue_), i == select_, i == select_, i, true);
				}
				for (int i = 0; i < BUILD_TAB_NAME.Length; i++)
				{
					if (i == page_)
					{
						g.SetColor(SC_WINDOW_SELECT);
						g.FillRect(30 + 60 * i, y, 60, 16);
					}
					g.SetColor(SC_WINDOW_BLACK);
					g.DrawString(BUILD_TAB_NAME[i], 60 + 60 * i, y + 2, 2);
					surface.GameView.AddTouch(g, 3, 30 + 60 * i, y, 60, 16, 0x50000 | i);
				}
				Draw_rowArrow(g, y);
			}
			else if (Draw_clerkScreen(g, y))
			{
			}
			else
			{
				Vector list = ary1;
				if (type_ == TYPE_TENANT_BUILD_END) surface.GameView.AddTouch(2);
				if (list == null || list.Size() == 0 || type_ == TYPE_TENANT_BUILD_END) return;
				if (IsPaged())
				{
					g.DrawString(Nm(list.ElementAt(System.Math.Min(page_, list.Size() - 1))), 120, y, 2);
					surface.GameView.AddTouch(2);
					Draw_titleBarArrow(g, 200, 160);
					return;
				}
				for (int i = scrollValue_; i < list.Size() && i < scrollValue_ + 5; i++)
				{
					Draw_btmMsg(g, Nm(list.ElementAt(i)), y + 22 * (i - scrollValue_), i == select_, i == select_, i);
				}
			}
		}

		// 行の左右の矢印(左右キー、建設一覧ではタブ)
		private void Draw_rowArrow(Graphics g, int y)
		{
			surface.GameView.AddTouch(g, 18, 16, y + 8, apdat_.resCom_.seb[2], 3, 16);
			surface.GameView.AddTouch(g, 18, 224, y + 8, apdat_.resCom_.seb[2], 1, 18);
		}

		// 建設一覧のタブ(会話27の名前)
		static readonly string[] BUILD_TAB_NAME = { "設備", "施設", "特別" };

		// 満月(value1_ 0:魅力・Pﾊﾟﾜｰ上昇 1:UFO 2:従業員の登場)
		private void Draw_fullMoon(Graphics g)
		{
			apdat_.DrawWindow(g, 220, DEF_WSIZE_H1, 0, "満月の夜");
			Draw_pyramidFullMoon(g, TYPE_TENANT_BUILDINFO, 0, frame_, type_);
			g.SetColor(SC_WINDOW_BLACK);
			int y = 160;
			if (value1_ == 0 && page_ == 1 && type_ == TYPE_FULLMOON)
			{
				foreach (int[] r in (int[][])ary1.ElementAt(0)) y = Lines(g, UserData.CPOINT_STR[r[0] + 1][0] + " " + r[1] + "→" + r[2] + " (+" + r[3] + ")", y);
			}
			else
			{
				Lines(g, value1_ == 1 ? "UFOがやってきた!?" : value1_ == 2 ? LT("<0>さんがやってきました!", clerkData_.name_) : "満月がピラミッドを照らしています", y);
			}
			surface.GameView.AddTouch(2);
		}

		// scrollValue_ から5行。選べる行はタッチできる
		private int Rows(Graphics g, string[] s, int y, bool select)
		{
			for (int i = scrollValue_; i < s.Length && i < scrollValue_ + 5; i++, y += 22)
			{
				if (select) Draw_btmMsg(g, s[i], y, i == select_, i == select_, i);
				else g.DrawString(s[i], 120, y, 2);
			}
			return y;
		}

		// 左右でめくる一覧(page_ が要素)
		private bool IsPaged()
		{
			return type_ == 43 || type_ == TYPE_BUSINESS_COUNTRYSELECT3 || type_ == TYPE_INFO_COUNTRY || type_ == TYPE_SPFLOOR_DICTIONARY;
		}

		private int Lines(Graphics g, string s, int y)
		{
			string[] ls = StringUtil.Split(StringUtil.Replace(s, "<br>", "\n"), "\n");
			for (int i = 0; i < ls.Length; i++, y += 18) g.DrawString(ls[i], 120, y, 2);
			return y;
		}

		// 画面の対象
		private string Subject()
		{
			if (type_ == TYPE_GET_OBJ || type_ == TYPE_GET_OBJ_FROM_CHARA || type_ == TYPE_GET_OBJ_FROM_AWARD || type_ == TYPE_GET_OBJ_FROM_STAMP)
			{
				int v = getObjValue_;
				switch (getObjType_)
				{
					case 0: return YEN(v);
					case 2: return apdat_.tenantData_[v].name_;
					case 3: return UserData.CAPSTONE_POPUP_NAME[v];
					case 4: return apdat_.clerkData_[v].name_;
					case 5: return apdat_.customerData_[v].name_;
					case 7: return apdat_.itemData_[v].name_;
				}
				return string.Empty;
			}
			if (type_ == 0)
			{
				if (humanCharaType_ == 1 && humanCharaIndex_ >= 0) return apdat_.clerkData_[humanCharaIndex_].name_;
				return humanCharaName_ ?? string.Empty;
			}
			if (type_ == 41) return Nm(stampPrizeData_);
			if (type_ == 43) return "依頼 " + (page_ + 1) + "/" + ary1.Size();
			object o = (object)clerkData_ ?? (object)customerData_ ?? (object)tenant_ ?? (object)tenantData_ ?? (object)countryData_
				?? (object)businessData_ ?? (object)itemData_ ?? (object)request_;
			return Nm(o);
		}

		private string Nm(object o)
		{
			switch (o)
			{
				case string s: return s;
				case string[] s: return s[0];
				case object[] a: return Nm(a[0]);
				case ClerkData c: return c.name_;
				case CustomerData c: return c.name_;
				case ItemData c: return c.name_;
				case TenantData c: return c.name_;
				case CountryData c: return c.name_;
				case PowerSpotData c: return c.name_;
				case BusinessData c: return c.GetName();
				case Tenant t: return t.GetTenantData().name_;
				case Request r: return r.GetRequestName();
				case int[] a: return type_ == TYPE_CAPSTONE_LIST ? UserData.CAPSTONE_POPUP_NAME[a[0]] : string.Join(" ", a);
				case JInteger n:
				{
					int v = n.IntValue();
					if (v == -99) return string.Empty;
					if (v < 0) return type_ == 21 ? (v == -1 ? "撤去" : "移動") : (type_ == 27 || type_ == 28) ? "全員" : type_ == TYPE_BUSINESS_TRADE_ITEM ? "追加" : "外す";
					if (type_ == 21) return apdat_.tenantData_[v].name_;
					if (type_ == 27) return apdat_.clerkData_[v].name_;
					if (type_ == 28 || type_ == 29) return ClerkData.POLICY_NAME[v];
					if (type_ == 33) return ClerkData.SKILL_NAME[v];
					return apdat_.itemData_[v].name_;
				}
			}
			return string.Empty;
		}
	}
}
