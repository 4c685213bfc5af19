/*
 * Checks that a LoadProgressBarC made through UICreateC builds nothing in its first frame. By the
 * second frame it has built its background, fill, highlight and label from the autoUpdate atlas,
 * using the text, value and depth set earlier. Later calls must keep those parts in step, and
 * dispose must clear the shared atlas.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadProgressBarCTests : SceneTest {
	[Fact]
	public void buildsOnceTheAtlasIsInAndFollowsTextAndValue() {
		LoadProgressBarC bar = UICreateC.create<LoadProgressBarC>(new GameObject());
		bar.setText("a");
		bar.setValue(50);
		bar.setDepth(10);
		Engine.playFrame(0.1f);
		Assert.Null(bar.bg);
		Engine.playFrame(0.1f);
		Assert.Equal("autoUpdate", MyUISettingsC.atlasAutoUpdate.name);
		Assert.Equal("progressBar_bg4", bar.bg.spriteName);
		Assert.Equal(10, bar.bg.depth);
		UILabel label = bar.GetComponentsInChildren<UILabel>()[0];
		Assert.Equal(new[] { "a" }, new[] { label.text });
		// The label is drawn three above the background's depth of 10.
		Assert.Equal(13, label.depth);
		UISprite[] sprites = bar.GetComponentsInChildren<UISprite>();
		UISprite fill = sprites.Single(s => s.name == "Foreground");
		UISprite highlight = sprites.Single(s => s.name == "hightLight");
		Assert.Equal(0.5f, fill.fillAmount, 2);
		// The highlight x follows the value: 50 gives 427 and 100 gives 855, each plus 14.
		Assert.Equal(427f + 14, highlight.transform.localPosition.x);
		bar.setText("b");
		bar.setValue(100);
		Assert.Equal("b", label.text);
		Assert.Equal(1f, fill.fillAmount);
		Assert.Equal(855f + 14, highlight.transform.localPosition.x);
		bar.dispose();
		Assert.Null(MyUISettingsC.atlasAutoUpdate);
	}
}
