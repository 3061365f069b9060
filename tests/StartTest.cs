using Xunit;

public class StartTest {
	[Fact]
	public void TheStartRunsBootFormFirst() {
		GameRun run = GameRun.Start(GameRun.NewSaveDir(), "wait 2", "screen", "quit");
		Assert.Equal(0, run.ExitCode);
		Assert.Contains("ｱﾌﾟﾘ起動中", run.Output);
		Assert.DoesNotContain("Unhandled exception", run.Output);
	}
}
