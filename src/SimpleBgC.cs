using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shows one picture from images/ in a UITexture on its object.
/// </summary>
public class SimpleBgC : MonoBehaviour
{
	/// <summary>
	/// Called with the path once its picture is loaded.
	/// </summary>
	public Action<string> loadOverFun;
	private UITexture texture;
	private string url = string.Empty;

	void Awake(){
		this.texture = gameObject.AddComponent<UITexture>();
	}

	/// <summary>
	/// A path under images/, such as "loading/loading1.jpg"; setting it loads that picture, and an
	/// empty one loads nothing.
	/// </summary>
	public string Url {
		get { return this.url; }
		set {
			this.url = value;
			if(this.url != string.Empty) base.StartCoroutine(loadPic(this.url));
		}
	}

	public int depth {
		get { return this.texture.depth; }
		set { this.texture.depth = value; }
	}

	private IEnumerator loadPic(string path){
		WWW download = new WWW(UrlManagerC.GetImagesPath(path));
		yield return download;
		if(download.error == null){
			this.texture.mainTexture = download.texture;
			if(this.loadOverFun != null) this.loadOverFun(path);
		}
		download.Dispose();
	}

	public void setSize(int w, int h){
		this.texture.SetDimensions(w, h);
	}

	public void setLocation(float x, float y, float z){
		this.transform.localPosition = new Vector3(x, y, z);
	}

	/// <summary>
	/// Drops the picture.
	/// </summary>
	public void Unload(){
		this.texture.mainTexture = null;
	}
}
