using UnityEngine;

/// <summary>
/// The shared UI atlases and fonts: LoadResourceC and LoadProgressBarC fill them from the bundles.
/// </summary>
public class MyUISettingsC {
	public static UIAtlas atlasAutoUpdate;
	public static UIAtlas atlas;
	public static UIAtlas atlas2;
	public static UIAtlas atlas3;
	public static UIAtlas atlas4;
	public static UIAtlas number;
	public static UIFont font;
	private static UIFont packedFont;

	/// <summary>
	/// The font packed with the app, from Resources, for text shown before the bundles load.
	/// </summary>
	public static UIFont assetFont {
		get {
			if(packedFont == null) packedFont = Resources.Load("MyDanicFont", typeof(UIFont)) as UIFont;
			return packedFont;
		}
	}
}
