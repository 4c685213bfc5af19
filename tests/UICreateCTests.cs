/*
 * Tests that the UI factory builds sprites, labels and buttons under the given parent. Sprites
 * come from the first settings atlas that holds their name, and a click handler adds a collider
 * that is sized with the sprite.
 */
using UnityEngine;
using Xunit;

public class UICreateCTests : SceneTest {
	/// <summary>
	/// Builds an atlas holding just the given sprites, so each test decides which atlas can answer
	/// a name.
	/// </summary>
	private static UIAtlas atlasOf(params UISpriteData[] sprites) {
		UIAtlas atlas = new UIAtlas();
		atlas.spriteList.AddRange(sprites);
		return atlas;
	}
	/// <summary>
	/// Only the left border is set, and sprite c below uses it to come out Sliced.
	/// </summary>
	private static UISpriteData sprite(string name, int w, int h, int border = 0) {
		return new UISpriteData { name = name, width = w, height = h, borderLeft = border };
	}

	[Fact]
	public void createUISpriteTakesTheFirstAtlasHoldingTheSprite() {
		MyUISettingsC.atlas = atlasOf(sprite("a", 10, 20));
		// atlas2 also holds a, but atlas is searched first, so a keeps its 10 x 20 size from
		// there; b is found only in atlas2, and c only in atlas4, past the empty atlas3.
		MyUISettingsC.atlas2 = atlasOf(sprite("a", 1, 1), sprite("b", 5, 5));
		MyUISettingsC.atlas3 = atlasOf();
		MyUISettingsC.atlas4 = atlasOf(sprite("c", 8, 6, 2));
		GameObject root = new GameObject("root");
		// The new sprite takes the parent's layer, which is checked below.
		root.layer = 5;
		UISprite a = UICreateC.createUISprite(root, "a", 3, 4);
		Assert.Same(MyUISettingsC.atlas, a.atlas);
		Assert.Equal(UIBasicSprite.Type.Simple, a.type);
		Assert.Equal(new[] { 10, 20 }, new[] { a.width, a.height });
		Assert.Same(root.transform, a.transform.parent);
		Assert.Equal(5, a.gameObject.layer);
		Assert.Equal(3f, a.transform.localPosition.x);
		Assert.Same(MyUISettingsC.atlas2, UICreateC.createUISprite(root, "b").atlas);
		UISprite c = UICreateC.createUISprite(root, "c");
		Assert.Same(MyUISettingsC.atlas4, c.atlas);
		Assert.Equal(UIBasicSprite.Type.Sliced, c.type);
	}

	[Fact]
	public void aClickableSpriteGetsAColliderThatFollowsItsSize() {
		UIAtlas atlas = atlasOf(sprite("a", 10, 20));
		UIEventListener.VoidDelegate click = go => { };
		UISprite a = UICreateC.createUISprite(new GameObject(), "a", 0, 0, click, atlas);
		Assert.Same(click, UIEventListener.Get(a.gameObject).onClick);
		BoxCollider box = a.gameObject.GetComponent<BoxCollider>();
		Assert.Equal(20f, box.size.y);
		// Resizing the sprite afterwards resizes the collider too, to 30 x 40.
		a.SetDimensions(30, 40);
		Assert.Equal(new[] { 30f, 40f }, new[] { box.size.x, box.size.y });
		// Without a click handler, no collider is added.
		Assert.Null(UICreateC.createUISprite(new GameObject(), "a", 0, 0, null, atlas).gameObject.GetComponent<BoxCollider>());
	}

	[Fact]
	public void createLabelAndCreateButton() {
		MyUISettingsC.font = new UIFont();
		GameObject root = new GameObject("root");
		UILabel label = UICreateC.createLabel(root, "hi", 7, 8, 50, 20);
		Assert.Equal("hi", label.text);
		Assert.Same(MyUISettingsC.font, label.bitmapFont);
		Assert.Equal(new[] { 50, 20 }, new[] { label.width, label.height });
		Assert.Equal(8f, label.transform.localPosition.y);
		Assert.Same(root.transform, label.transform.parent);
		ButtonC button = UICreateC.createButton(root, "ok", 1, 2, 85, 45, 22);
		UILabel text = button.GetComponentsInChildren<UILabel>()[0];
		Assert.Equal("ok", text.text);
		Assert.Equal(22, text.fontSize);
		Assert.Equal(new[] { 85, 45 }, new[] { text.width, text.height });
		// The button sits at z -10 relative to its parent, and its object is named mybutton under
		// root.
		Assert.Equal(-10f, button.transform.localPosition.z);
		Assert.Equal(new[] { "mybutton" }, new[] { GameObject.Find("root/mybutton").name });
	}
}
