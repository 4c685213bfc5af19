using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scene and the settings are static, so the tests run one at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest {
	// The example's placeholder data: the example/Game_Data/ folder above the test's own folder.
	protected static readonly string dataPath = findDataPath(new DirectoryInfo(AppContext.BaseDirectory));

	private static string findDataPath(DirectoryInfo dir) {
		string path = Path.Combine(dir.FullName, "example", "Game_Data");
		return Directory.Exists(path) ? path : findDataPath(dir.Parent);
	}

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
		Application.dataPath = dataPath;
	}
}
