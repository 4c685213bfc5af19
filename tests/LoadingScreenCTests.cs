/*
 * Checks LoadingScreenC's single shared overlay: where it is parented, how show moves mainUI aside
 * and fills the background, tip and bar, how the tip changes every 3 s, how hide waits then fades,
 * which type hides by itself, and how changeScene moves it between scenes. The constructor builds
 * the main scene's UI path first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingScreenCTests : SceneTest {
	private GameObject mainUI;

	/// <summary>
	/// mainUI stays at the root at x 5, so the tests can see show move it and hide bring it back.
	/// </summary>
	public LoadingScreenCTests() {
		GameObject root = new GameObject("UI Root (2D)");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = root.transform;
		new GameObject("Anchor").transform.parent = camera.transform;
		this.mainUI = new GameObject("mainUI");
		this.mainUI.transform.localPosition = new Vector3(5, 0, 0);
	}

	private static void play(float seconds) {
		// Plays 0.1 s frames until within 0.01 s of the target; the margin absorbs float drift, so
		// play(0.2f) plays two frames, not three.
		for(double end = Engine.time + seconds - 0.01; Engine.time < end; ) Engine.playFrame(0.1f);
	}

	private static float alpha(LoadingScreenC screen) {
		return screen.GetComponentsInChildren<UIPanel>(true)[0].alpha;
	}

	[Fact]
	public void showBeforeStartSetsTheBackgroundTipAndBar() {
		LoadingScreenC screen = LoadingScreenC.getInstance();
		screen.show(LoadingScreenC.BEGIN_LOAD, 40);
		// show moves mainUI out of view to x 1500 and parents the overlay under the Anchor.
		Assert.Equal(1500f, this.mainUI.transform.localPosition.x);
		Assert.Equal("Anchor", screen.transform.parent.name);
		play(0.2f);
		SimpleBgC bg = screen.GetComponentsInChildren<SimpleBgC>().Single();
		Assert.Equal("loading/loading1.jpg", bg.Url);
		Assert.Equal("loading1", bg.gameObject.GetComponent<UITexture>().mainTexture.name);
		UILabel[] labels = screen.GetComponentsInChildren<UILabel>();
		Assert.NotEqual(string.Empty, labels[0].text);
		Assert.Equal("MyDanicFont", labels[0].bitmapFont.name);
		Assert.Equal("正在检查更新.....", labels[1].text);
		// A value of 40 gives a fill of 0.4.
		Assert.Equal(0.4f, screen.GetComponentsInChildren<UISprite>().Single(s => s.name == "Foreground").fillAmount, 2);
		// Values above 100 are clamped: 150 is kept as 100.
		screen.setPrgress("x", 150);
		Assert.Equal(100, screen.barValue);
		Assert.Equal("x", labels[1].text);
		string tip = labels[0].text;
		// 2.7 s is short of the 3 s tip period, so the tip must still be the same string.
		play(2.7f);
		Assert.Same(tip, labels[0].text);
		// A new random tip every 3 s: ten in a row all alike would be 1 in 32^9.
		HashSet<string> tips = new HashSet<string>();
		for(int i = 0; i < 10; i++) {
			play(3);
			tips.Add(labels[0].text);
		}
		Assert.True(tips.Count > 1);
	}

	[Fact]
	public void hideWaitsOneSecondThenFadesOut() {
		LoadingScreenC screen = LoadingScreenC.getInstance();
		screen.show(LoadingScreenC.CODE_UPDATE);
		play(0.5f);
		screen.hide();
		Assert.Equal(5f, this.mainUI.transform.localPosition.x);
		// By 0.9 s after hide nothing has changed. By 1.1 s isShow is false and the first fade
		// tick has taken alpha from 1 to 0.8, while the object stays active.
		play(0.4f);
		Assert.True(LoadingScreenC.isShow);
		Assert.Equal(1f, alpha(screen));
		play(0.2f);
		Assert.False(LoadingScreenC.isShow);
		Assert.Equal(0.8f, alpha(screen), 3);
		Assert.True(screen.gameObject.activeSelf);
		// 1 - 0.2f five times leaves 3e-8 in float, so a sixth tick ends it.
		play(0.5f);
		Assert.False(screen.gameObject.activeSelf);
		Assert.Equal(0f, alpha(screen));
	}

	[Fact]
	public void onlyType1HidesByItselfAfter13Seconds() {
		LoadingScreenC screen = LoadingScreenC.getInstance();
		screen.show(LoadingScreenC.ENTER_LOAD, 0);
		play(1);
		Assert.Single(screen.GetComponentsInChildren<SimpleBgC>());
		// ENTER_LOAD must still show at 12.9 s and be gone by 13.6 s, while BEGIN_LOAD is still
		// showing after 20 s.
		play(11.9f);
		Assert.True(screen.gameObject.activeSelf);
		play(0.7f);
		Assert.False(screen.gameObject.activeSelf);
		screen.show(LoadingScreenC.BEGIN_LOAD);
		play(20);
		Assert.True(screen.gameObject.activeSelf);
	}

	[Fact]
	public void changeSceneMovesTheOverlayAndClearsTheOldScene() {
		GameObject update = new GameObject("AutoUpdate");
		GameObject camera = new GameObject("Camera");
		camera.transform.parent = update.transform;
		GameObject updateAnchor = new GameObject("Anchor");
		updateAnchor.transform.parent = camera.transform;
		new GameObject("codeUpdate");
		LoadingScreenC screen = LoadingScreenC.getInstance();
		// Going from CODE_UPDATE to BEGIN_LOAD parents the overlay under AutoUpdate/Camera/Anchor
		// and destroys codeUpdate.
		screen.changeScene(LoadingScreenC.CODE_UPDATE, LoadingScreenC.BEGIN_LOAD);
		Assert.Same(updateAnchor.transform, screen.transform.parent);
		Assert.True(LoadingScreenC.isShow);
		Assert.Null(GameObject.Find("codeUpdate"));
		play(1);
		// Going on to ENTER_LOAD moves the overlay back under UI Root (2D) and destroys the whole
		// AutoUpdate tree.
		screen.changeScene(LoadingScreenC.BEGIN_LOAD, LoadingScreenC.ENTER_LOAD);
		Assert.Same(GameObject.Find("UI Root (2D)/Camera/Anchor").transform, screen.transform.parent);
		Assert.Null(GameObject.Find("AutoUpdate"));
		// Uses the Unity-style equality, under which a destroyed object equals null.
		Assert.True(update == null);
		play(1);
		Assert.False(screen.gameObject.activeSelf);
		// After dispose the instance is destroyed, and getInstance must make a new one.
		screen.dispose();
		Assert.True(screen == null);
		Assert.NotSame(screen, LoadingScreenC.getInstance());
	}
}
