using Xunit;

public class MainWinUtilCTests {
	[Fact]
	public void calWinScaleFitsTheWindowIntoTheScreen() {
		Assert.Equal(1.6875f, MainWinUtilC.calWinScale(1136, 640, true, 1920, 1080));
		// Windowed, 110 x 86 is kept free: 994 / 640.
		Assert.Equal(994f / 640f, MainWinUtilC.calWinScale(1136, 640, false, 1920, 1080), 5);
		// Too narrow for the height's scale, so the width decides.
		Assert.Equal(1f, MainWinUtilC.calWinScale(1136, 640, true, 1136, 1080), 5);
	}
}
