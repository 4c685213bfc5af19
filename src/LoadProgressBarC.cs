/*
 * Draws a horizontal loading bar once its sprite atlas is available, downloading that atlas into a
 * shared static setting first. Start launches the download and, while the atlas is still null,
 * polls createChildren every 0.01 s. createChildren returns early until the atlas exists, then
 * cancels the polling and builds the background, the filled foreground, a clipped highlight and a
 * caption. setValue, setText and setDepth can be called before the widgets exist: they store
 * _value, the pending caption and _depth, and createChildren applies these later. dispose stops
 * the download and clears the shared atlas.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadProgressBarC : MonoBehaviour
{
	/// <summary>
	/// Holds text given to setText before the label exists, under the key "label".
	/// </summary>
	private Dictionary<System.String,System.Object> pendingValues = new Dictionary<System.String,System.Object>();
	private float scale;

	public UISlicedSprite bg;
	protected UISprite fg;
	protected UISprite tipBg;
	protected UILabel label;
	private UIPanel maskpl;

	private int _depth;
	private int _value;	
    /// <summary>
    /// Bar length used for the fill ratio, the highlight x and the label placement; setValue maps
    /// 0–100 onto 0..855.
    /// </summary>
    private int _max = 855;
	
	void Start ()
	{
		// Started by name, so that dispose can stop it by name.
		base.StartCoroutine("loadAtlas", "autoUpdate");
		// Seeds the buffered text so createChildren can always read pendingValues["label"] even if
		// setText was never called.
		if(!this.pendingValues.ContainsKey("label")) this.pendingValues["label"] = System.String.Empty;
		if(MyUISettingsC.atlasAutoUpdate == null){
			InvokeRepeating("createChildren", 0.01f, 0.01f);
		}
		else{
			this.createChildren();
		}
	}
	private IEnumerator loadAtlas(System.String name){
		String url = UrlManagerC.ResourcesRootPath(String.Empty)+"/uiatlas/"+UrlManagerC.getTypeByPlatForm(name);
        if(Application.platform==RuntimePlatform.WindowsWebPlayer || Application.platform==RuntimePlatform.WindowsEditor)
        {
			url= UrlManagerC.GetServerFilePath("/uiatlas/"+UrlManagerC.getTypeByPlatForm(name));          
        }
        else{
            if (!File.Exists(url))
            {
                url = UrlManagerC.GetInlayFilePath("fantiResources/uiatlas/" + UrlManagerC.getTypeByPlatForm(name));                
            }
            else{
				url = "file://"+url;
			}
        }
			 
		WWW download = new WWW(url);

		download.threadPriority = ThreadPriority.High;
        yield return download;
		
		// Unload(false) frees the bundle but keeps the loaded atlas. On error the coroutine
		// restarts itself at once, with no retry limit; because it is started by name, dispose can
		// still stop it.
		if(download.error==null) {
				MyUISettingsC.atlasAutoUpdate = download.assetBundle.Load("autoUpdate", typeof(UIAtlas)) as UIAtlas;
				download.assetBundle.Unload(false);
		}
		else{
			base.StartCoroutine("loadAtlas", "autoUpdate");
		}
		download.Dispose();
	}
	protected void createChildren(){
		if(MyUISettingsC.atlasAutoUpdate == null) return;
		// Stops the 0.01 s polling set up in Start, so the widgets are built only once.
		CancelInvoke();
        // Fits the 1136×640 design to the screen and clamps the result to at least 1, so the bar
        // never shrinks below its design size.
        scale = MainWinUtilC.calWinScale(1136,640,true,Screen.width,Screen.height);
        if (scale < 1) scale = 1;
        transform.localScale = Vector3.one * scale;
		bg = NGUITools.AddWidget<UISlicedSprite>(gameObject);
		bg.name = "Background";
		bg.pivot = UIWidget.Pivot.Left;
		bg.atlas = MyUISettingsC.atlasAutoUpdate;
		bg.spriteName = "progressBar_bg4";
		bg.transform.localPosition = Vector3.zero;
		bg.transform.localScale = Vector3.one;
		bg.SetDimensions(854,13);
		
		fg = NGUITools.AddWidget<UISprite>(gameObject);
		fg.name = "Foreground";
		fg.pivot = UIWidget.Pivot.Left;
		fg.atlas = MyUISettingsC.atlasAutoUpdate;
		fg.spriteName = "progressBar_fg4";
		fg.transform.localPosition = new Vector3(0,1,0);
		fg.transform.localScale = Vector3.one;
		fg.type = UISprite.Type.Filled;
		fg.fillDirection = UISprite.FillDirection.Horizontal;
		fg.SetDimensions(854,13);
		fg.fillAmount = _value / (float)_max;

		// The highlight sits in a soft-clipped panel whose region is centred at x 426 and is 858
		// wide, about the bar's span. This cuts the 240-wide tip sprite off at the bar ends.
		GameObject maskpanel = UICreateC.createGameObject(gameObject,0,0,0);
		maskpl = maskpanel.AddComponent<UIPanel>();
		maskpl.clipping = UIDrawCall.Clipping.SoftClip;
		maskpl.baseClipRegion = new Vector4(426,0+1,854+4,56);
		maskpl.clipSoftness = new Vector2(2,2);
		maskpl.clipOffset = Vector2.zero;
        maskpl.name = "hightLightPanel";
		tipBg = UICreateC.createUISprite(maskpanel,"progressBar_tip4",0,0,null,MyUISettingsC.atlasAutoUpdate);
		tipBg.name = "hightLight";
		tipBg.pivot = UIWidget.Pivot.Right;
		tipBg.spriteName = "progressBar_tip4";
		// With a right pivot, the highlight's right edge lies 14 units past the fill end; for
		// example, _value 427 places it at x 441.
		tipBg.transform.localPosition = new Vector3(_value+14,0,0);
		tipBg.transform.localScale = Vector3.one;
		tipBg.SetDimensions(240,83);
		tipBg.depth = 2;

		label = NGUITools.AddWidget<UILabel>(gameObject);
		label.fontSize = 20;
		label.bitmapFont = MyUISettingsC.font;
		label.pivot = UIWidget.Pivot.Center;
		label.text = pendingValues["label"].ToString();
		label.transform.localScale = Vector3.one;
		label.effectStyle = UILabel.Effect.None;
		// _max/2 is integer division (427), which centres the caption under the bar, 25 units
		// below it.
		label.transform.localPosition = new Vector3(_max/2,-25f,-1);
		label.width = 500;
		label.keepCrispWhenShrunk = UILabel.Crispness.Never;
		label.SetDimensions(_max,50);
		label.effectColor = new Color32(38,38,38,255);
		label.color = new Color32(180,172,155,255);
		label.name = "tipsLabel";
		
		// Falls back to the asset font when the shared bitmap font is not loaded yet.
		if(label.bitmapFont == null){
            label.fontSize = 20;
            label.bitmapFont = MyUISettingsC.assetFont;
		}
		setDepth(_depth);
	}
	public void setText(System.String value){
		if(label!=null){
			label.text = value;
		}else{
			this.pendingValues["label"] = value;
		}
	}
	public void setLocation(float x, float y){
		gameObject.transform.localPosition = new Vector3(x, y, 0);
	}
	/// <summary>
	/// Stacks the parts at depths d to d+4, in the order bg, fg, highlight, label, mask panel.
	/// Parts not yet created are skipped and receive _depth when createChildren calls this method.
	/// </summary>
	public void setDepth(int d){
		_depth = d;
		if(bg!=null){
			bg.depth = _depth;
		}
		if(fg!=null){
			fg.depth = _depth + 1;
		}
		if(tipBg!=null){
			tipBg.depth = _depth+2;
		}
		if(label!=null){
			label.depth = _depth+3;
		}
		if(maskpl!=null){
			maskpl.depth = _depth+4;
		}
	}
	
	public void setValue(int value){
		// Uses integer math: value 50 gives 855*50/100 = 427, while the fill uses value/100 = 0.5
		// directly.
		_value = _max * value / 100;
		// Before createChildren only _value is stored; the fill and the highlight position are
		// applied when they are created.
		if(fg){
			fg.fillAmount = (value/100f);
			tipBg.transform.localPosition = new Vector3(_value+14,1,0);
        }
	}
	public void dispose(){
		StopCoroutine("loadAtlas");
		// Clearing the shared atlas makes the next bar download it again.
		MyUISettingsC.atlasAutoUpdate = null;
	}
}
