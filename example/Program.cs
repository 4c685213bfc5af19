// The start: plays Unity's part for the scripts in src/, as a Windows player would, with the blank
// placeholder data in Game_Data/, and prints what a player would see.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Sets the screen, platform and paths first. It then builds UI Root (2D)/Camera/Anchor with
	/// mainUI under it, the path the loading-screen tests expect as the overlay's parent. Last it
	/// adds a GameRoot holding LoadResourceC, whose loads run during the frames played below.
	/// </summary>
	public static void Main() {
		Screen.width = 1920;
		Screen.height = 1080;
		Application.platform = RuntimePlatform.WindowsPlayer;
		Application.dataPath = findDataPath();
		// With persistentDataPath pointing at Game_Data too, anything read from either folder
		// comes from the same placeholder data.
		Application.persistentDataPath = Application.dataPath;

		GameObject root = new GameObject("UI Root (2D)");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = root.transform;
		GameObject anchor = new GameObject("Anchor");
		anchor.transform.parent = camera.transform;
		new GameObject("mainUI").transform.parent = anchor.transform;
		new GameObject("GameRoot").AddComponent<LoadResourceC>();

		// ENTER_LOAD at 0 percent. By the tests this type hides itself after about 13 s, well past
		// the roughly 5 s this run plays, so it is the hide call below that closes it.
		LoadingScreenC.getInstance().show(LoadingScreenC.ENTER_LOAD, 0);
		play(1);
		report("shown");
		// Steps 30, 65 and 100; the next value, 135, ends the loop, so the last progress report
		// shows a full bar.
		for(int value = 30; value <= 100; value += 35) {
			LoadingScreenC.getInstance().setPrgress("加载中.....", value);
			play(1);
			report("progress " + value);
		}
		// By the tests, hide waits about a second and then fades the panel 0.2 per tick, so the
		// last report comes near the end of that fade.
		LoadingScreenC.getInstance().hide();
		play(1);
		report("hidden");
	}

	// Frames of a tenth of a second.
	private static void play(float seconds) {
		// Math.Round rounds half to even, so 1 s gives ten frames and 0.25 s gives two, since 2.5
		// rounds to 2.
		for(int i = 0; i < Math.Round(seconds * 10); i++) Engine.playFrame(0.1f);
	}

	private static void report(string step) {
		LoadingScreenC screen = LoadingScreenC.getInstance();
		Console.WriteLine("== " + step + ", at " + Engine.time.ToString("0.0") + " s");
		// Passing true finds the panel, labels and bar even after the overlay is deactivated.
		// Index 0 is the first one found, depth first, starting at the overlay's own object.
		Console.WriteLine("overlay: " + (screen.gameObject.activeSelf ? "showing" : "hidden") + ", alpha " + screen.GetComponentsInChildren<UIPanel>(true)[0].alpha.ToString("0.0"));
		SimpleBgC bg = screen.GetComponentsInChildren<SimpleBgC>(true).FirstOrDefault(b => b.gameObject.activeSelf);
		Texture picture = bg == null ? null : bg.gameObject.GetComponent<UITexture>().mainTexture;
		Console.WriteLine("background: " + (picture == null ? "none" : picture.name + " (" + bg.Url + ")"));
		Console.WriteLine("tip: " + screen.GetComponentsInChildren<UILabel>(true)[0].text);
		LoadProgressBarC bar = screen.GetComponentsInChildren<LoadProgressBarC>(true)[0];
		// The bar has no label until it has built its parts, which by the tests happens only once
		// its atlas has loaded; until then this prints "not built".
		UILabel barText = bar.GetComponentsInChildren<UILabel>(true).FirstOrDefault();
		UISprite fill = bar.GetComponentsInChildren<UISprite>(true).FirstOrDefault(s => s.name == "Foreground");
		Console.WriteLine("bar: " + (barText == null ? "not built" : "\"" + barText.text + "\", fill " + fill.fillAmount.ToString("0.00")));
		string[] names = { "atlas", "atlas2", "atlas3", "atlas4", "number", "font" };
		// Same order as names: the Where below keeps a name when the entry at the same index is
		// loaded.
		object[] loaded = { MyUISettingsC.atlas, MyUISettingsC.atlas2, MyUISettingsC.atlas3, MyUISettingsC.atlas4, MyUISettingsC.number, MyUISettingsC.font };
		Console.WriteLine("loaded: " + string.Join(", ", names.Where((n, i) => loaded[i] != null)));
	}

	// Game_Data/ beside this project, found from the program's folder.
	private static string findDataPath() {
		// Climbs from the build folder through its parents until one holds example/Game_Data, then
		// returns that path with forward slashes.
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
		while(!Directory.Exists(Path.Combine(dir.FullName, "example", "Game_Data"))) dir = dir.Parent;
		return Path.Combine(dir.FullName, "example", "Game_Data").Replace('\\', '/');
	}
}
