using UnityEngine;
using Xunit;

// The scene and the settings are static, so the tests run one at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	protected SceneTest() {
		Engine.reset();
		MyUISettingsC.atlasAutoUpdate = MyUISettingsC.atlas = MyUISettingsC.atlas2 = null;
		MyUISettingsC.atlas3 = MyUISettingsC.atlas4 = MyUISettingsC.number = null;
		MyUISettingsC.font = null;
		UrlManagerC.serverRes = false;
		UrlManagerC.serverRootPath = string.Empty;
		LoadingScreenC.isShow = false;
		Screen.width = 1136;
		Screen.height = 640;
		Application.platform = RuntimePlatform.WindowsPlayer;
	}
}
