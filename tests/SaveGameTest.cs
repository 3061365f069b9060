using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// Issue 4: a new game (J8), the save slots (J7), save and quit from the system menu (J26).
public class SaveGameTest {
	const string Title = "wait 400";	// boot is over and the title menu is up
	// title -> スタート -> the first slot's save row
	static readonly string[] Slot = { Title, "key fire", "wait 2" };
	// on the new-game form: the name typed, ゲームスタート, the opening talk (two pages) read through
	static readonly string[] Start = { "key fire", "text ナイル王国", "key down", "key down", "key fire",
		"wait 60", "key fire", "wait 60", "key fire", "wait 2" };
	// the game screen: ﾒﾆｭｰ -> ｼｽﾃﾑ (the last item)
	static readonly string[] SystemMenu = { "key soft1", "key up", "key fire", "wait 2" };
	static readonly string[] Save = { "key fire", "wait 3", "screen", "key fire" };

	static string Run(string dir, params string[][] parts) {
		GameRun run = GameRun.Start(dir, parts.SelectMany(p => p).ToArray());
		Assert.Equal(0, run.ExitCode);
		Assert.DoesNotContain("error", run.Output);
		return run.Output;
	}

	static string NewSave() {
		string dir = GameRun.NewSaveDir();
		Run(dir, Slot, new[] { "key fire" }, Start, SystemMenu, Save, new[] { "quit" });
		return dir;
	}

	[Fact]
	public void ANewGameIsSavedThenContinuedFromItsSlot() {
		string dir = GameRun.NewSaveDir();
		string o = Run(dir, Slot, new[] { "key fire" }, Start, new[] { "screen" }, SystemMenu, Save,
			SystemMenu, new[] { "key up", "key fire", "wait 2", "screen", "key left", "key fire", "wait 2", "screen" });
		Assert.Contains("1年1月1週", o);
		Assert.Contains("10,000币", o);
		Assert.Contains("ゲームセーブ完了", o);
		Assert.DoesNotContain("ﾒﾆｭｰ", o.Substring(o.IndexOf("ゲームを終了します")));	// はい ended the program

		o = Run(dir, Slot, new[] { "screen", "key fire", "key fire", "wait 2", "screen", "quit" });
		int split = o.LastIndexOf("データを選択してください");
		string slot = o.Substring(0, split);
		Assert.Contains("ナイル王国", slot);
		Assert.Contains(" 1年1 月1週", slot);
		Assert.Contains("10,000币", slot);
		string game = o.Substring(split);
		Assert.Contains("ﾒﾆｭｰ", game);
		Assert.Contains("1年1月1週", game);
		Assert.Contains("10,000币", game);
	}

	[Fact]
	public void ABannedNameIsRefused() {
		string o = Run(GameRun.NewSaveDir(), Slot, new[] { "key fire", "key fire", "text 死ね王国", "wait 2", "screen",
			"key fire", "wait 2", "screen", "quit" });
		Assert.Contains("不可使用禁用词，请重试", o);
		Assert.Contains("すこやか王国", o.Substring(o.IndexOf("不可使用禁用词")));
		Assert.DoesNotContain("死ね王国", o);
	}

	[Fact]
	public void TheSlotMenuOverwritesWithANewGameAndDeletes() {
		string o = Run(NewSave(), Slot, new[] { "key fire", "key down", "key fire", "wait 2", "screen", "key left", "key fire",
			"wait 2", "screen", "key soft3", "key fire", "key down", "key down", "key fire", "wait 2", "screen",
			"key left", "key fire", "wait 2", "screen", "quit" });
		Assert.Contains("上書きされます", o);
		Assert.Contains("ゲームスタート", o);
		string deleted = o.Substring(o.IndexOf("消えてしまいます"));
		Assert.Contains("空きスロット", deleted);
	}

	[Fact]
	public void TheGameLeftOpenAtTheEndIsContinuedFromTheSuspendRow() {
		string o = Run(NewSave(), Slot, new[] { "key up", "key fire", "wait 2", "screen", "quit" });
		Assert.Contains("ﾒﾆｭｰ", o);	// one fire on the suspend row opens the game (the save row asks first)
		Assert.Contains("10,000币", o);
	}

	[Fact]
	public void ABrokenSaveFailsToLoad() {
		string dir = NewSave();
		// record 2 (slot 1's save) cut short: the store file is {count, {length, bytes}...}
		string file = Path.Combine(dir, "rs0.dat");
		List<byte[]> records = new List<byte[]>();
		using (BinaryReader r = new BinaryReader(File.OpenRead(file))) {
			for (int n = r.ReadInt32(); n > 0; n--) records.Add(r.ReadBytes(r.ReadInt32()));
		}
		records[1] = records[1].Take(40).ToArray();
		using (BinaryWriter w = new BinaryWriter(File.Create(file))) {
			w.Write(records.Count);
			foreach (byte[] b in records) { w.Write(b.Length); w.Write(b); }
		}
		string o = Run(dir, Slot, new[] { "key fire", "key fire", "wait 2", "screen", "quit" });
		Assert.Contains("ロードに失敗しました", o);
	}
}
