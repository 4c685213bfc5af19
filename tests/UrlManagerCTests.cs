/*
 * Checks how resource URLs are built for each platform. Android reads from the package's assets
 * and uses the persistent path as its real root, iOS uses Raw with .os files, and with serverRes
 * on, every path goes to the CDN server under the current root.
 */
using UnityEngine;
using Xunit;

public class UrlManagerCTests : SceneTest {
	[Fact]
	public void pathsFollowThePlatform() {
		// On Windows, models and inlay files sit inside the data folder, while the real resource
		// root is fantiResources in the data folder's parent.
		Application.dataPath = "/game/App/App_Data";
		Application.persistentDataPath = "/save";
		Assert.Equal("file:///game/App/App_Data/fantiResources/uiatlas/font.ab", UrlManagerC.ModelPath("font", "uiatlas"));
		Assert.Equal("file:///game/fantiResources", UrlManagerC.GetRealResourcesRootPath());
		Assert.Equal("/game/fantiResources", UrlManagerC.ResourcesRootPath());
		Assert.Equal("file:///game/App/App_Data/StreamingAssets/a/b.ab", UrlManagerC.GetInlayFilePath("a/b.ab"));
		Application.platform = RuntimePlatform.Android;
		Assert.Equal("jar:file:///game/App/App_Data!/assets/fantiResources/images/a.png", UrlManagerC.GetImagesPath("a.png"));
		Assert.Equal("file:///save/fantiResources", UrlManagerC.GetRealResourcesRootPath());
		Assert.Equal("/save/fantiResources/audio/7.ab", UrlManagerC.ResourcesRootPath() + "/audio/7.ab");
		Application.platform = RuntimePlatform.IPhonePlayer;
		Assert.Equal("file:///game/App/App_Data/Raw/fantiResources/uiatlas/icons.os?x", UrlManagerC.ModuleAtlasPath("icons", "x"));
		Assert.Equal("file:///game/App/App_Data/Raw/fantiResources/audio/7.os", UrlManagerC.GetAudioPath("7"));
		// The macOS editor reads models from StreamingAssets under the data folder.
		Application.platform = RuntimePlatform.OSXEditor;
		Assert.Equal("file:///game/App/App_Data/StreamingAssets/fantiResources/uiatlas/font.ab", UrlManagerC.ModelPath("font", "uiatlas"));
	}

	[Fact]
	public void serverResUsesTheServerUrlRebuiltForEachNewRoot() {
		ServerConfigC.cdn_server = "localhost:8080";
		UrlManagerC.serverRes = true;
		UrlManagerC.serverRootPath = "/a";
		Assert.Equal("http://localhost:8080/a/fantiResources/uiatlas/font.ab", UrlManagerC.ModelPath("font", "uiatlas"));
		// Changing serverRootPath alone is enough, because the next URL already uses the new root.
		UrlManagerC.serverRootPath = "/b";
		Assert.Equal("http://localhost:8080/b/fantiResources/configs/c.xml", UrlManagerC.GetConfigPath("c.xml"));
		Assert.Equal("http://localhost:8080/b/fantiResources", UrlManagerC.ResourcesRootPath());
		// A full http URL is returned unchanged.
		Assert.Equal("http://x/y.png", UrlManagerC.GetPath("http://x/y.png"));
	}
}
