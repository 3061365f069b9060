namespace surface {
	using kairo.unity.form;
	using kairo.unity.io;
	using kairo.unity.surface;
	using kairo.unity.ui;

	// ゲーム画面(フォームが描き、タッチ範囲を登録する)
	public class GameView : SurfaceBase {

		static GameView instance_;

		// 前の描画からタッチがあったか
		bool touched_;

		public static GameView GetInstance() {
			if(instance_ == null) instance_ = new GameView();
			return instance_;
		}

		// ゲームの横のソフトキーの幅(system.dat の gameview.txt)
		static int sideSoftWidth_;

		public static void Load(JarInflater inflater) {
			sideSoftWidth_ = java.lang.JInteger.ParseInt(kairo.unity.util.StringUtil.LoadStringArray(inflater, "gameview.txt")[0].Trim());
		}

		public int GetGameWidth() {
			return 240;
		}

		public int GetGameHeight() {
			return (int)(GetHeight() * 100 / GetScaleRatio() + 0.01f);
		}

		// system.dat で指定がなければ 0
		public int GetSideSoftWidth() {
			return sideSoftWidth_;
		}

		public bool IsHorizontal() {
			return GetWidth() > GetHeight();
		}

		public bool IsTouch() {
			return touched_;
		}

		// 画面全体: タッチで決定
		public static void AddTouch(int id) {
			AddTouch(id, null);
		}

		public static void AddTouch(int id, TouchOption option) {
			GameView v = GetInstance();
			v.Add(id, 0, 0, v.GetGameWidth(), v.GetGameHeight(), 20, option, null, 0, 0);
		}

		// Seb のフレームを描き、その範囲をタッチ範囲にする
		public static void AddTouch(Graphics g, int id, int x, int y, Seb seb, int frame, int value) {
			seb.DrawFrame(g, x, y, seb.GetManager().img, frame, -1);
			int x0 = int.MaxValue, y0 = int.MaxValue, x1 = int.MinValue, y1 = int.MinValue;
			foreach(int[] sp in seb.GetSprites(frame)) {
				x0 = System.Math.Min(x0, sp[6]);
				y0 = System.Math.Min(y0, sp[7]);
				x1 = System.Math.Max(x1, sp[6] + sp[4]);
				y1 = System.Math.Max(y1, sp[7] + sp[5]);
			}
			if(x0 > x1) return;
			x += g.GetOriginX();
			y += g.GetOriginY();
			GetInstance().Add(id, x + x0, y + y0, x1 - x0, y1 - y0, value, null, seb, x, y);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value) {
			AddTouch(g, id, x, y, w, h, value, null);
		}

		public static void AddTouch(Graphics g, int id, int x, int y, int w, int h, int value, TouchOption option) {
			x += g.GetOriginX();
			y += g.GetOriginY();
			GetInstance().Add(id, x, y, w, h, value, option, null, x, y);
		}

		void Add(int id, int x, int y, int w, int h, int value, TouchOption option, Seb seb, int paintX, int paintY) {
			TouchComponent c = new TouchComponent();
			c.id = id;
			c.x = x;
			c.y = y;
			c.w = w;
			c.h = h;
			c.value = value;
			c.option = option;
			c.paintX = paintX;
			c.paintY = paintY;
			c.seb = seb;
			AddComponent(c);
		}

		// id と value が同じ最後のタッチ範囲
		public new TouchComponent GetComponent(int id, int value) {
			lock(components_) {
				foreach(TouchComponent c in components_) {
					if(c.id == id && c.value == value) return c;
				}
			}
			return null;
		}

		// タッチエフェクト(Seb の範囲ならそのフレームを出す)
		public TouchEffect AddEffect(int id, float x, float y, int frame, TouchComponent component) {
			object arg = null;
			Seb seb = component != null ? component.seb : null;
			if(frame >= 0 && seb != null) {
				int[] sp = seb.GetSprite(frame, 0);
				arg = new object[]{ seb.GetManager().img[sp[1]], new float[]{ sp[4], sp[5], sp[2], sp[3], sp[4], sp[5] } };
				x += sp[6];
				y += sp[7];
			}
			return TouchEffectManager.GetInstance().AddEffect(this, id, x, y, component, arg);
		}

		// 一番上のフォームにタッチを渡し、離した時(5)の値をキーか選択にする
		public override void OnTouch(TouchEvent e) {
			touched_ = true;
			FormBase f = form.FormManager.GetInstance().GetTopForm();
			form.MyFormBase mf = f as form.MyFormBase;
			if(f == null || (mf != null && !mf.OnTouchEvent(e)) || e.type != 5) return;
			int type = (int)(e.component.value & 0xFFFF0000L);
			int index = (int)(e.component.value & 0xFFFF);
			Canvas canvas = Canvas.GetInstance();
			int[] bar = type == 0x40000 && e.component.option != null ? e.component.option.values : null;
			if(type == 0) {
				canvas.KeyClick(1 << index);
			} else if(bar != null) {
				// スクロールバー(行数, 表示数, 選択の種類): 触った位置までスクロールし、選択を表示内に
				int max = System.Math.Max(0, bar[0] - bar[1]);
				int top = System.Math.Min(max, (e.y - e.component.y) * (max + 1) / e.component.h);
				f.SetTouchValue(type, top);
				f.SetTouchValue(bar[2], System.Math.Min(System.Math.Max(f.GetTouchValue(bar[2], 0), top), top + bar[1] - 1));
			} else if(f.GetTouchValue(type, index) == index) {
				canvas.KeyClick(Canvas.fire);
			} else {
				f.SetTouchValue(type, index);
			}
		}

		public override void Draw(Graphics g) {
			base.Draw(g);
			touched_ = false;
		}
	}
}
