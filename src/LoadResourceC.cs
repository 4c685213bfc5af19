/*
 * Loads a fixed list of UI atlases and a font from asset bundles, one at a time, and stores each
 * in its static MyUISettingsC field. Each loadAtlas coroutine handles lst[0], removes it and then
 * starts the next, so downloads never overlap. Names that getObject reports as already loaded are
 * skipped without a download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadResourceC : MonoBehaviour
{
	private List<System.String> lst;
	private static Dictionary<System.String, System.Int32> at;

	/// <summary>
	/// The order here is the download order, so iconantlas3 goes first.
	/// </summary>
	public LoadResourceC(){
		lst = new List<System.String>();
		lst.Add("iconantlas3");
		lst.Add("font");
		lst.Add("number");
		lst.Add("iconantlas1");
		lst.Add("iconantlas2");
		lst.Add("iconantlas4");
	}
	
	void Start ()
	{
		// The whole chain is skipped when atlas4, the last list entry, is already set.
		if(MyUISettingsC.atlas4 == null) base.StartCoroutine(loadAtlas(this.lst[0]));
	}
	private IEnumerator loadAtlas(System.String name){
		if(getObject(name) != null){
			this.lst.RemoveAt(0);
			if(this.lst.Count > 0)
				base.StartCoroutine(loadAtlas(this.lst[0]));
			yield break;
		}
        String url = UrlManagerC.ModelPath(name,"uiatlas");
		
		// With serverRes, the module atlas path is used with every "?" removed.
		if (UrlManagerC.serverRes) {
			url = UrlManagerC.ModuleAtlasPath(name, String.Empty, "uiatlas").Replace("?",String.Empty);
		}
		
		WWW download = new WWW(url);
		download.threadPriority = ThreadPriority.High;
		
		
		yield return download;
           
		// A failed download loads nothing for this name and the chain goes on to the next.
		if(download.error == null){
			if(name == "font"){	
				MyUISettingsC.font = download.assetBundle.Load("MyDanicFont", typeof(UIFont)) as UIFont;
			}
		
			if(name == "number"){	
				MyUISettingsC.number = download.assetBundle.Load("number", typeof(UIAtlas)) as UIAtlas;
			}
			if(name == "iconantlas1"){	
				MyUISettingsC.atlas = download.assetBundle.Load("iconantlas1", typeof(UIAtlas)) as UIAtlas;
			}
			if(name == "iconantlas2"){	
				MyUISettingsC.atlas2 = download.assetBundle.Load("iconantlas2", typeof(UIAtlas)) as UIAtlas;
			}
			if(name == "iconantlas3"){	
				MyUISettingsC.atlas3 = download.assetBundle.Load("iconantlas3", typeof(UIAtlas)) as UIAtlas;
			}
			if(name == "iconantlas4"){	
				MyUISettingsC.atlas4 = download.assetBundle.Load("iconantlas4", typeof(UIAtlas)) as UIAtlas;
			}	
			// Unload(false) frees the bundle while keeping the loaded asset.
			download.assetBundle.Unload(false);
		}
		download.Dispose();
		this.lst.RemoveAt(0);
		if(this.lst.Count > 0)
			base.StartCoroutine(loadAtlas(this.lst[0]));
	
	}
	/// <summary>
	/// Maps a list name to its static field. An unknown name returns null, so loadAtlas downloads
	/// it but stores nothing.
	/// </summary>
	private UnityEngine.Object getObject(String name){
		switch(name){
				case "font":
					return MyUISettingsC.font;
				case "number":
					return MyUISettingsC.number;
				case "iconantlas1":
					return MyUISettingsC.atlas;
				case "iconantlas2":
					return MyUISettingsC.atlas2;
				case "iconantlas3":
					return MyUISettingsC.atlas3;
				case "iconantlas4":
					return MyUISettingsC.atlas4;
		}
		return null;
	}
}
