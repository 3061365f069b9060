namespace form {
	using java.lang;
	using kairo.unity.graphics;
	using kairo.unity.m3d4.util3d;
	using kairo.unity.ui;
	using game;
	using surface;

	// the running kingdom (form 9)
	public class GameForm : MyFormBase {

		// map view below the 22-dot top bar, and the bottom info bar
		public const int VIEW_W = 240;
		public const int VIEW_H = 218;
		public const int BOTTOM_INFO_BAR = 22;

		// soft labels per state; state 1 (placing a building) has "back" on the right
		public static readonly int[][] softLabels_ = { null, new int[]{ 0, 3 } };

		// 0 normal, 1 placing a building, 6/7 sale and door modes
		public int state_;

		// map zoom in percent
		public float scale_ = 100;

		public Vector3D touchCameraSpeed_ = new Vector3D();
		public bool trackingFocus_;
		public bool touchBuildDrag_;
		public bool drawsNewSpaceRect_;

		// values last drawn in the top bar (-1 = draw again)
		public int offYear_ = -1, offMonth_ = -1, offHour_ = -1, offMoney_ = -1, offSeason_ = -1;

		// the whole map is drawn again at the next draw
		public bool allDraw_ = true;
		internal Offscreen offscreen_;

		// the building whose rect follows the cursor while placing
		internal data.TenantData buildTenant_;

		public GameForm() : base(9) {}

		public override bool Init() {
			base.Init();
			throw new System.NotImplementedException("GameForm.Init");
		}

		public override bool Update() {
			throw new System.NotImplementedException("GameForm.Update");
		}

		public override void Draw(Graphics g) {
			throw new System.NotImplementedException("GameForm.Draw");
		}

		public void ChangeState(int state) {
			state_ = state;
		}

		public int GetScale() {
			return (int)scale_;
		}

		public int GetGameWidth() {
			return GameView.GetInstance().GetGameWidth();
		}

		public int GetGameHeight() {
			return GameView.GetInstance().GetGameHeight();
		}

		// BGM 0 is the game's (title 1, events 2..5)
		public void PlayMainBGM() {
			main.AppData.GetInstance().PlayBgm(0);
		}

		public void SetAllDraw() {
			allDraw_ = true;
		}

		// the offscreen is made again at the next draw
		public void ResetOffscreen() {
			if(offscreen_ != null) offscreen_.Dispose();
			offscreen_ = null;
			SetAllDraw();
		}

		public void SetBuildTenantRect(data.TenantData tenantData) {
			buildTenant_ = tenantData;
		}

		public void ClearTenantRect() {
			buildTenant_ = null;
		}

		// times a route search
		public void Start_chProcTime() {
			RouteSearch.proc_time1 = JSystem.CurrentTimeMillis();
		}

		public void End_chProcTime() {
			RouteSearch.proc_time2 = JSystem.CurrentTimeMillis();
			RouteSearch.cal_procTime = RouteSearch.proc_time2 - RouteSearch.proc_time1;
		}

		public bool ChActBusiness(int act, int[] address, bool exec) {
			throw new System.NotImplementedException("GameForm.ChActBusiness");
		}

		public bool ChBuildTenant(int[] address, bool exec, data.TenantData tenantData, bool move) {
			throw new System.NotImplementedException("GameForm.ChBuildTenant");
		}

		public bool ChBuildCapstone(int[] address, bool exec, data.TenantData tenantData, int topY) {
			throw new System.NotImplementedException("GameForm.ChBuildCapstone");
		}

		public bool ChBuildElevator2(int[] address, bool exec, data.TenantData tenantData) {
			throw new System.NotImplementedException("GameForm.ChBuildElevator2");
		}

		public bool ChDestruct(int[] address, bool exec, bool effect) {
			throw new System.NotImplementedException("GameForm.ChDestruct");
		}

		public Tenant ProcBuild(int[] address, int inversion, int stoneNum) {
			throw new System.NotImplementedException("GameForm.ProcBuild");
		}
	}
}
