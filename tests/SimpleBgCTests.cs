/*
 * Checks that a simple background loads its picture one frame after it is created, takes the given
 * size and reports its path through loadOverFun, and that Unload empties it again.
 */
using UnityEngine;
using Xunit;

public class SimpleBgCTests : SceneTest {
	[Fact]
	public void showsItsPictureThenCallsLoadOverFun() {
		SimpleBgC bg = UICreateC.createSimpleBgC(new GameObject(), "loading/loading2.jpg", 1, 2, 300, 200);
		string done = null;
		bg.loadOverFun = path => done = path;
		UITexture texture = bg.gameObject.GetComponent<UITexture>();
		Assert.Null(texture.mainTexture);
		Engine.playFrame(0.1f);
		Assert.Equal("loading2", texture.mainTexture.name);
		Assert.Equal("loading/loading2.jpg", done);
		Assert.Equal(new[] { 300, 200 }, new[] { texture.width, texture.height });
		bg.Unload();
		Assert.Null(texture.mainTexture);
		// A missing file leaves no texture, and done keeps the earlier path.
		bg.Url = "loading/missing.jpg";
		Engine.playFrame(0.1f);
		Assert.Null(texture.mainTexture);
		Assert.Equal("loading/loading2.jpg", done);
	}
}
