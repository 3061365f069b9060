using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

// Digging (J30): a clerk digs a rock wall; the broken rock gives its stones to the material yard, ores drop
// and are picked up. No rock stands in a new kingdom, so the test puts one there through TenantData.Build.
// The game runs in this process, in a load context of its own: its statics stay apart from other in-process tests.
// the games run inside the test process share its save folder: one at a time
[Collection("InProcess")]
public class DigTest {
	static readonly string[] NewGame = { "wait 400", "key fire", "wait 2", "key fire", "key down", "key down", "key fire",
		"wait 60", "key fire", "wait 60", "key fire", "wait 2" };
	static readonly int[] RockAt = { 15, 0 };
	static readonly object gate_ = new object();
	static Game game_;

	class Game : AssemblyLoadContext {
		public readonly Assembly asm_;
		public Game() { asm_ = LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Game.dll")); }
		protected override Assembly Load(AssemblyName n) {
			return n.Name == "Stubs" ? LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Stubs.dll")) : null;
		}
		Type T(string name) { return asm_.GetType(name) ?? LoadFromAssemblyName(new AssemblyName("Stubs")).GetType(name); }
		public dynamic Call(string type, string method, params object[] a) { return T(type).GetMethod(method).Invoke(null, a); }
		public dynamic Get(string type, string field) { return T(type).GetField(field).GetValue(null); }
		public dynamic New(string type) { return Activator.CreateInstance(T(type)); }
	}

	// steps: device commands, or actions run between frames; the first call starts the game as Program.Main does
	static string Play(params object[] steps) {
		lock (gate_) {
			StringWriter w = new StringWriter();
			if (game_ == null) {
				Environment.SetEnvironmentVariable("GAME_SAVE_DIR", Environment.GetEnvironmentVariable("GAME_SAVE_DIR") ?? GameRun.NewSaveDir());
				Environment.SetEnvironmentVariable("GAME_FRAME_MS", "5");
				game_ = new Game();
				game_.New("kairo.unity.ui.IApplication");
				game_.Call("surface.SurfaceManager", "Setup");
				dynamic apdat = Apdat;
				game_.Call("system.BririlinService", "GetInstance");
				game_.Call("form.FormManager", "GetInstance").Push(apdat.frmBoot_);
				Run(w, NewGame);
			}
			Run(w, steps);
			Assert.DoesNotContain("error", w.ToString());
			return w.ToString();
		}
	}

	static void Run(TextWriter w, object[] steps) {
		game_.Call("kairo.unity.ui.IApplication", "GetCurrentApp").Run(new Steps(steps), w);
	}

	class Steps : TextReader {
		readonly Queue<object> q_;
		public Steps(object[] steps) { q_ = new Queue<object>(steps); }
		public override string ReadLine() {
			while (q_.Count > 0) {
				object s = q_.Dequeue();
				if (s is string line) return line;
				((Action)s)();
			}
			return null;
		}
	}

	static dynamic Get(string type, string field) { return game_.Get(type, field); }
	static dynamic Apdat { get { return game_.Call("main.AppData", "GetInstance"); } }
	static dynamic Udat { get { return game_.Call("game.UserData", "GetInstance"); } }
	static dynamic Rock() { return Apdat.mapchip_[RockAt[1]][RockAt[0]].GetTenant(); }
	static dynamic Drop(int x, int y, int itemId) {
		game_.Call("game.ItemObj", "RegistDropItem2_parabola", new[] { x, y }, 1, itemId);
		dynamic list = game_.Call("game.ItemObj", "GetList");
		return list.ElementAt(list.Size() - 1);
	}

	[Fact]
	public void AClerkDigsTheRockItBreaksIntoStonesAndTheDroppedOreIsPickedUp() {
		int stones = 0, rocks = 0, ores = 0, ore = 9;
		string o = Play(() => {
			dynamic rock = game_.Call("data.TenantData", "Build", RockAt, Get("data.TenantData", "tenantData_rock").id_, 0, true, false);
			Assert.Equal(300, rock.digPowerMax_);		// the rock row's useTime_
			rock.digPower_ = 20;
			Drop(RockAt[0], RockAt[1], ore);
			stones = Udat.truckStoneNum_;
			rocks = Udat.rock_brokenNum_;
			ores = Apdat.itemData_[ore].haveNum_;
		}, "wait 900", "screen", "key fire", "wait 5", "key fire", "wait 5", "key fire", "wait 300", "screen");
		Assert.Null(Rock());
		Assert.Equal(stones + 4, (int)Udat.truckStoneNum_);	// the rock row's buildStoneNumMin_
		Assert.Equal(rocks + 1, (int)Udat.rock_brokenNum_);
		Assert.Equal(ores + 1, (int)Apdat.itemData_[ore].haveNum_);
		Assert.Contains("さんが岩壁を崩しました!", o);		// the first broken rock's talk, closed by the three fires
		Assert.Contains(Apdat.itemData_[ore].name_ + "を手に入れました", o);
	}

	// the rate per hit in thousandths; the ores GetOreData draws from are the ore rows in typeIndex order
	[Fact]
	public void TheOreRateFallsAsMoreOresAreDugAndTheOresAreTheOreRows() {
		var rates = new List<int>();
		var ores = new List<int>();
		Play(() => {
			foreach (dynamic d in Get("data.ItemData", "ORE_DATAS")) ores.Add(d.id_);
			dynamic human = game_.New("game.Human");
			int keep = Udat.digItemNum_;
			foreach (int n in new[] { 0, 35, 36, 72, 107, 108, 144, 1000 }) {
				Udat.digItemNum_ = n;
				rates.Add(human.GetGetOreRate());
			}
			Udat.digItemNum_ = keep;
		});
		Assert.Equal(new[] { 15, 15, 12, 10, 10, 7, 7, 7 }, rates);
		Assert.Equal(new[] { 5, 6, 7, 8, 9, 10, 11, 12 }, ores);
	}

	[Fact]
	public void AnOreFallsOnTheFloorOfItsChipAndTheNearestUnpickedOneOnTheDiggersFloorIsFound() {
		Play(() => {
			game_.Call("game.ItemObj", "GetList").RemoveAllElements();
			dynamic near = Drop(20, 0, 5), far = Drop(30, 0, 6), upstairs = Drop(21, 1, 7);
			Assert.InRange((float)near.pos_.x_, 20 * 40 + 5, 21 * 40 - 5);
			Assert.InRange((float)near.pos_.z_, 3, 9);
			Assert.Equal(40f, (float)upstairs.pos_.y_);
			Assert.Equal(new[] { 1, 5 }, new int[] { near.treasureType_, near.treasureDataId_ });
			dynamic human = game_.New("game.Human");
			human.pos_.Set(21 * 40 + 20, 0, 6);
			Assert.Same(near, game_.Call("game.Human", "GetNearestOreObject", human));
			near.ChangeState(2);
			Assert.Same(far, game_.Call("game.Human", "GetNearestOreObject", human));
			human.address_[1] = 1;
			Assert.Same(upstairs, game_.Call("game.Human", "GetNearestOreObject", human));
			far.ChangeState(2);
			upstairs.ChangeState(2);
			human.address_[1] = 0;
			Assert.Null(game_.Call("game.Human", "GetNearestOreObject", human));
		});
	}
}
