using Xunit;

// A gift's provision (ApplyTask): an "on" flag gives 1.
public class BillingTest {
	[Fact]
	public void AGiftFlagOnGivesOne() {
		Assert.Equal(1, new system.billing.ui.ApplyTask("flag_on").provisionValueI_.Get());
	}
}
