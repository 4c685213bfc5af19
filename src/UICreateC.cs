/*
 * Static helpers that build NGUI widgets as children of a given parent GameObject. Most of them
 * start from createGameObject, which instantiates a prefab loaded by name from Resources, copies
 * the parent's layer, parents it and resets its local transform, then add and configure one
 * component on it. createSimpleBgC and createButton start from an empty GameObject instead and
 * rely on the component's own setters for size and position. Sprite and label creation read the
 * atlases and font held in MyUISettingsC, so those must be assigned before any of these calls.
 */
using System;
using UnityEngine;
 public class UICreateC
{
	public UICreateC ()
	{
	}
	
	/**
 	* 创建UIObject
	*/
	public static GameObject createGameObject(GameObject p,float x=0,float y=0,float z=0){
		// Each call loads the prefab by name and instantiates a fresh copy; the cast uses as, so
		// an asset that is not a GameObject gives null.
		GameObject temp = UnityEngine.Object.Instantiate(Resources.Load("testGameObject")) as GameObject;
		temp.name = "gameObject";
		// Copying the parent's layer keeps the child visible to whichever camera culls by the
		// parent's layer.
		temp.layer = p.layer;
		// Assigning parent keeps the world transform, so rotation, scale and position are
		// overwritten as local values afterwards; x, y, z are therefore relative to the parent.
		temp.transform.parent = p.transform;
		temp.transform.localRotation = Quaternion.identity;
		temp.transform.localScale = Vector3.one;
		temp.transform.localPosition = new Vector3(x,y,z);
		return temp;
		
	}
	
	/**
 	* 创建UISprite对象 
	*/
	public static UISprite createUISprite(GameObject p,string spriteName,float x = 0,float y = 0,UIEventListener.VoidDelegate onClick=null,UIAtlas atlas=null){
		// With no atlas passed, the four shared atlases are searched in order and the first one
		// containing spriteName wins; if none contains it, atlas stays null.
		if(atlas == null){
			if(MyUISettingsC.atlas.GetSprite(spriteName) != null){	
				atlas = MyUISettingsC.atlas;	
			}else if(MyUISettingsC.atlas2.GetSprite(spriteName) != null){
				atlas = MyUISettingsC.atlas2;
			}else if(MyUISettingsC.atlas3.GetSprite(spriteName) != null){
				atlas = MyUISettingsC.atlas3;
			}else if(MyUISettingsC.atlas4.GetSprite(spriteName) != null){
				atlas = MyUISettingsC.atlas4;
			}
		}
		UISpriteData sprite = atlas.GetSprite(spriteName);
		GameObject gameObject = createGameObject(p,x,y,0f);		
		UISprite uiSprite = gameObject.AddComponent<UISprite>();
		// Any nonzero border switches the sprite to Sliced so the borders stay fixed when
		// stretched; a borderless sprite keeps the default type.
		if(sprite.borderBottom != 0 || sprite.borderTop != 0 || sprite.borderLeft != 0 || sprite.borderRight != 0)
		{
			uiSprite.type = UIBasicSprite.Type.Sliced; 
		}
		uiSprite.depth = 0;	
		uiSprite.name ="UISprite";		
		uiSprite.atlas = atlas;			
		uiSprite.spriteName = spriteName;
		// Sizes the widget to the sprite's own pixel size, which the click collider below then
		// copies.
		uiSprite.MakePixelPerfect();
		
		// Only clickable sprites get a listener and a BoxCollider, since NGUI delivers touches
		// through colliders; autoResizeBoxCollider keeps the collider matching later size changes.
		if(onClick != null)
		{
			//添加触摸事件
			UIEventListener listener = UIEventListener.Get(uiSprite.gameObject);
			listener.onClick = onClick;
			BoxCollider collider = uiSprite.gameObject.AddComponent<BoxCollider>();
			collider.size = new Vector3(uiSprite.width,uiSprite.height,0);
			uiSprite.autoResizeBoxCollider = true;
		}
		return uiSprite;
	}
	/**
	 * 创建任意的UI控件
	 * */
	public static T  create<T>(GameObject p,float x= 0,float y= 0,float z=0) where T:Component
	{		
		// Generic variant: the object keeps the prefab's defaults and the name set in
		// createGameObject.
		GameObject gameObject = createGameObject(p,x,y,z);
		T temp = gameObject.AddComponent<T>();
		return temp;
	}
	
	/**
	 * 创建label
	 * 宽高默认为100,30
	 * */
	public static UILabel createLabel(GameObject p,string lab="label",int x=0,int y= 0,int w= 100,int h=30)
	{		
		// Left pivot makes x the label's left edge; ResizeFreely lets the text grow the label, so
		// w and h are only starting dimensions.
		UILabel 	label= createGameObject(p,x,y,0f).AddComponent<UILabel>();
		label.bitmapFont = MyUISettingsC.font;
		label.text = lab;
		label.color = Color.white;
		label.depth = 1;
		label.pivot = UIWidget.Pivot.Left;
		label.keepCrispWhenShrunk = UILabel.Crispness.Never;
		label.transform.localScale = Vector3.one;
		label.overflowMethod = UILabel.Overflow.ResizeFreely;
		label.effectStyle = UILabel.Effect.Shadow;
		label.effectColor = new Color(0,0,0,255);
		label.SetDimensions(w,h);
		label.transform.localPosition = new Vector3(x,y,0f);
		return label;
	}
	
	public static SimpleBgC createSimpleBgC(GameObject p,string url="",int x=0,int y=0,int w=10,int h=10,float z=0)
	{
		// The new object starts unparented, so layer and parent are set before size, url and
		// position are applied.
		GameObject gameObject = new GameObject();
		SimpleBgC  bg = gameObject.AddComponent<SimpleBgC>();	
		bg.name="bg";
		gameObject.layer = p.layer;
		gameObject.transform.parent = p.transform;
		bg.setSize(w,h);
		bg.Url = url;	
		bg.setLocation(x,y,z);
		return bg;
	}
	
	
	/**
	 * 创建黑色加粗label
	 * 宽高默认为100,30
	 * */
	public static UILabel createBlackLabel(GameObject p,string lab="label",int x=0,int y= 0,int w= 100,int h=30)
	{		
		// Same setup as createLabel except for black text and no shadow effect.
		UILabel 	label= createGameObject(p,x,y,0f).AddComponent<UILabel>();
		label.bitmapFont = MyUISettingsC.font;
		label.text = lab;
		label.color = new Color32(0,0,0,255);
		label.depth = 1;
		label.pivot = UIWidget.Pivot.Left;
		label.keepCrispWhenShrunk = UILabel.Crispness.Never;
		label.transform.localScale = Vector3.one;
		label.overflowMethod = UILabel.Overflow.ResizeFreely;
		label.SetDimensions(w,h);
		label.transform.localPosition = new Vector3(x,y,0f);
		return label;
	}
	
	/**
	 * 创建按钮
	 * */
	public static ButtonC createButton(GameObject p,string lab = "button",int x=0,int y= 0,int w = 85,int h = 45,int fontSize = 18)
	{
		// The button is always placed at z = -10, whatever the caller passes; text is set before
		// size and font size after it.
		GameObject gameObject = new GameObject();
		ButtonC button = gameObject.AddComponent<ButtonC>();	
		gameObject.name = "mybutton";
		gameObject.layer = p.layer;
		gameObject.transform.parent = p.transform;
		button.setText(lab);
		button.setSize(w,h);
		button.setLocation(x,y,-10);
		button.FontSize = fontSize;
		return button;
	}
	
}
