// Working replacement for the NGUI widgets that src/ calls (NGUI is not served by any registry):
// UIWidget, UIBasicSprite, UISprite, UISlicedSprite, UILabel, UITexture, UIPanel, UIAtlas,
// UISpriteData, UIFont, NGUIText, UIDrawCall and UIEventListener. Widgets keep their values;
// nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int depth;
	public Pivot pivot = Pivot.Center;
	public Color color = Color.white;
	private int mWidth = 100;
	private int mHeight = 100;
	private bool mAutoResize;

	public int width {
		get { return this.mWidth; }
		set { this.SetDimensions(value, this.mHeight); }
	}
	public int height {
		get { return this.mHeight; }
		set { this.SetDimensions(this.mWidth, value); }
	}
	// Keeps the BoxCollider on this object as large as the widget.
	public bool autoResizeBoxCollider {
		get { return this.mAutoResize; }
		set {
			this.mAutoResize = value;
			this.SetDimensions(this.mWidth, this.mHeight);
		}
	}

	public void SetDimensions(int w, int h) {
		this.mWidth = w;
		this.mHeight = h;
		BoxCollider box = this.gameObject.GetComponent<BoxCollider>();
		if(this.mAutoResize && box != null) box.size = new Vector3(w, h, 0);
	}

	/// <summary>
	/// Does nothing in this stub; in NGUI it snaps the widget's local position to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect() {
	}
}

public class UIBasicSprite : UIWidget {
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Radial360;
	private float mFillAmount = 1;

	public float fillAmount {
		get { return this.mFillAmount; }
		set { this.mFillAmount = Math.Clamp(value, 0f, 1f); }
	}
}

public class UISprite : UIBasicSprite {
	public UIAtlas atlas;
	public string spriteName;

	// Sizes the sprite to its sprite data in the atlas.
	public override void MakePixelPerfect() {
		UISpriteData sprite = this.atlas == null ? null : this.atlas.GetSprite(this.spriteName);
		if(sprite != null) this.SetDimensions(sprite.width, sprite.height);
	}
}

public class UISlicedSprite : UISprite {
	public UISlicedSprite() {
		this.type = Type.Sliced;
	}
}

public class UILabel : UIWidget {
	public enum Effect { None, Shadow, Outline }
	public enum Crispness { Never, OnDesktop, Always }
	public enum Overflow { ShrinkContent, ClampContent, ResizeHeight, ResizeFreely }

	public string text = string.Empty;
	public int fontSize = 16;
	public UIFont bitmapFont;
	public Effect effectStyle = Effect.None;
	public Color effectColor = new Color(0, 0, 0, 1);
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
	/// <summary>
	/// Here this setting is only stored. In NGUI it decides whether the label shrinks, clamps or
	/// resizes to fit its text, while this stub never changes the size.
	/// </summary>
	public Overflow overflowMethod = Overflow.ShrinkContent;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour {
	public enum RenderQueue { Automatic, StartAt, Explicit }

	public int depth;
	private float mAlpha = 1;
	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;
	public UIDrawCall.Clipping clipping = UIDrawCall.Clipping.None;
	public Vector4 baseClipRegion;
	public Vector2 clipSoftness;
	public Vector2 clipOffset;

	public float alpha {
		get { return this.mAlpha; }
		set { this.mAlpha = Math.Clamp(value, 0f, 1f); }
	}
}

public class UIDrawCall {
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

public static class NGUIText {
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UISpriteData {
	public string name;
	public int width;
	public int height;
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;
}

// Loaded from an asset bundle, whose entry lists the sprites.
public class UIAtlas : UnityEngine.Object {
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name) {
		return this.spriteList.Find(s => s.name == name);
	}
}

public class UIFont : UnityEngine.Object {
}

public class UIEventListener : MonoBehaviour {
	public delegate void VoidDelegate(GameObject go);
	public VoidDelegate onClick;

	// The object's listener, added when it has none.
	public static UIEventListener Get(GameObject go) {
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}
