/*
 * Builds URLs and file paths for asset bundles, images, configs, audio and other resources
 * according to the Unity runtime platform. When serverRes is true, every root resolves to a CDN
 * URL built from ServerConfigC.cdn_server and serverRootPath and cached until the root changes.
 * Otherwise GetRealResourcesRootPath chooses between the location packaged with the app and a
 * writable or local folder. The typed helpers add a subfolder and, for some types, a platform
 * extension (.os on iPhone, .web on the web player, .ab elsewhere) before passing the relative
 * path to it.
 */
using UnityEngine;
using System;

public class UrlManagerC
{
	/// <summary>
	/// When true, every root resolves to the remote URL, and GetPath returns its input unchanged.
	/// </summary>
	public static bool serverRes  = false;
	public UrlManagerC ()
	{
	}
	/// <summary>
	/// Shared state overwritten at the start of every GetRealResourcesRootPath call and read only
	/// within that call.
	/// </summary>
	private static bool isLoadInlay = false;
	private static string extensionName = ".unity3d";
	private static string sceneExtensionName = ".unity";
	public static string serverRootPath
    {
        set{
        	SceneData.serverRootPath = value;
        	// Clearing the cache makes the next getUrl rebuild the URL with the new root.
        	serverResourcesPath = string.Empty;
        }
        get{
        	return SceneData.serverRootPath;
        }                       
    }
    
    private static string serverResourcesPath = string.Empty;
	public static string getUrl()
	{
		if (serverResourcesPath == string.Empty) {
			serverResourcesPath = "http://"+ServerConfigC.cdn_server+serverRootPath+"/fantiResources";
		}
		return serverResourcesPath;
		
	}
	
	public static string GetPath(string path)
	{
		if(serverRes){
			return path;
		}
		string newPath = path;
		if (Application.platform == RuntimePlatform.WindowsPlayer) {
			newPath = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			newPath = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.Android) {
			newPath = "file://" + path;
		}
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			newPath = "file://" + path;
		}
		return newPath;
	}	
	
	
	public static string GetRealResourcesRootPath(string fileName="",bool isInlayPath = false)
	{
		// An empty fileName lets the caller's flag decide; otherwise isNewestFileInInlay decides,
		// and it returns true, so any non-empty fileName resolves to the packaged location.
		if (fileName == string.Empty) {
			isLoadInlay = isInlayPath;
		} else {
			isLoadInlay = isNewestFileInInlay(fileName);
		}
		string url = string.Empty;
		if(serverRes){
			url = getUrl();
		}else if(Application.platform == RuntimePlatform.Android){
			if(isLoadInlay){
				// Android packaged files sit inside the APK, so they are addressed through
				// jar:file with the !/assets entry.
				url = "jar:file://" + Application.dataPath + "!/assets/fantiResources";
			}else{
				url = "file://" + Application.persistentDataPath + "/fantiResources";
			}		
		}else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			if(isLoadInlay){
				url = "file://" + Application.dataPath + "/fantiResources";
			}else{
				url = "file://" + UrlManagerC.getLocalResourcePath();
			} 
		}else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			url = UrlManagerC.getUrl();			
		}else if (Application.platform == RuntimePlatform.WindowsEditor) {
			if(isLoadInlay){
				url = "file://" + Application.dataPath + "/StreamingAssets/fantiResources";
			}else{
				url = "file://" + UrlManagerC.getLocalResourcePath();
			}	
		}else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			if(isLoadInlay){
				// The iPhone player keeps packaged files in Raw; the Mac editor in StreamingAssets.
				url = UrlManagerC.GetInlayFilePath("fantiResources");
			}else{
				url = "file://" + Application.persistentDataPath + "/fantiResources";
			}
		}
		// fileName is appended as is, so callers supply the leading slash; on an unlisted platform
		// url stays empty and only fileName is returned.
		return  url+fileName;
	}
	
	/// <summary>
	/// Returns plain paths without a scheme, always the writable or local location and never the
	/// packaged one; on an unlisted platform the argument comes back unchanged.
	/// </summary>
	public static string ResourcesRootPath(string url="")
	{
		if(serverRes){
			url = getUrl();
		}else if (Application.platform == RuntimePlatform.Android) {
			url = Application.persistentDataPath + "/fantiResources";
		}else if (Application.platform == RuntimePlatform.WindowsPlayer) {
			url = UrlManagerC.getLocalResourcePath();
		}else if (Application.platform == RuntimePlatform.WindowsWebPlayer) {
			url = UrlManagerC.getUrl();			
		}else if (Application.platform == RuntimePlatform.WindowsEditor) {
			url = UrlManagerC.getLocalResourcePath();
		}else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			url = Application.persistentDataPath + "/fantiResources";
		}
		return url;
	}
	
	public static bool isNewestFileInInlay(string url)
	{
		return true;
	}
	
	public static string GetInlayFilePath(string path)
	{
		string url = string.Empty;
		if (Application.platform == RuntimePlatform.Android) {
			url = "jar:file://" + Application.dataPath + "!/assets/" + path;
		}else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The iPhone player keeps packaged files under Raw; every platform other than Android
			// and iPhone uses StreamingAssets.
			url = "file://" + Application.dataPath + "/Raw/" + path;
		}else{
			url = "file://" + Application.dataPath + "/StreamingAssets/" + path;
		}
		return url;
	}
	
	public static string getLocalResourcePath()
	{
		// Strips the last two segments of dataPath and appends fantiResources:
		// C:/Game/Bin/Game_Data gives C:/Game/fantiResources. dataPath needs at least two slashes.
		string newPath = Application.dataPath.Substring (0, Application.dataPath.LastIndexOf("/"));
		newPath = newPath.Substring (0, newPath.LastIndexOf("/")) + "/fantiResources";
		return newPath;
	}
	
	/// <summary>
	/// For example, name "hero" on Android resolves to the root plus /roles/hero.ab.
	/// </summary>
	public static string ModelPath(string name,string type="roles")
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return GetRealResourcesRootPath("/" + type + "/" + name + ".os");
		}else if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			return GetRealResourcesRootPath("/" + type + "/" + name + ".web");
		}else{
			return GetRealResourcesRootPath("/" + type + "/" + name + ".ab");
		}
	}
	
	public static string ModuleAtlasPath(string atlasName, string spriteName,string type = "uiatlas")
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The sprite name follows the bundle path as a ?spriteName suffix.
			return GetRealResourcesRootPath("/" + type + "/" + atlasName + ".os")+"?"+spriteName;
		}else if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			return GetRealResourcesRootPath("/" + type + "/" + atlasName + ".web")+"?"+spriteName;
		}else{
			return GetRealResourcesRootPath("/" + type + "/" + atlasName + ".ab")+"?"+spriteName;
		}
	}
	
	public static string GetMapPath(string folder, string fileName)
	{
		return GetRealResourcesRootPath("/maps/" + folder + "/" + fileName);		
	}
	
	public static string GetAudioPath(string id)
	{
		// The audio extension is chosen separately from the other helpers: the Windows editor and
		// Android use .ab, the web player uses .web, and every other platform uses .os.
		if (Application.platform == RuntimePlatform.WindowsEditor) {
			return GetRealResourcesRootPath("/audio/" + id + ".ab");
		}else if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			return GetRealResourcesRootPath("/audio/" + id + ".web");
		} else if (Application.platform == RuntimePlatform.Android) {
            return GetRealResourcesRootPath("/audio/" + id + ".ab");
        }else{
			return GetRealResourcesRootPath("/audio/" + id + ".os");
		}
	}
	
	public static string GetConfigPath(string path)
	{		
		return GetRealResourcesRootPath("/configs/" + path);		
	}		
	
	public static string GetImagesPath(string path)
	{		
		return GetRealResourcesRootPath("/images/" + path);		
	}	
	
	public static string GetRolesPath(string fileName)
	{		
		return GetRealResourcesRootPath("/roles/" + fileName);		
	}
	
	/// <summary>
	/// Gets the server file path.
	/// </summary>
	/// <returns>
	/// The server file path.
	/// </returns>
	/// <param name='path'>
	/// Path.
	/// </param>
	public static string GetServerFilePath(string path)
	{	
		// Always returns the remote URL, whatever serverRes holds.
		return getUrl()+path;
	}

	public static string GetMptPath(string path){
		// The path goes through unchanged, so the caller supplies the leading slash.
		return GetRealResourcesRootPath (path);
	}
	
	public static string getTypeByPlatForm(string name)
	{
		// Uses the same extension mapping as ModelPath and ModuleAtlasPath.
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			return name+".os";
		}else if(Application.platform == RuntimePlatform.WindowsWebPlayer){
			return name+".web";
		}else{
			return name+".ab";
		}
	}
	
	/// <summary>
	/// 加载玩家头像地址
	/// </summary>
	/// <param name="career"></param>
	/// <param name="gender"></param>
	/// <param name="isBig"></param>
	/// <returns></returns>
	public static string GetHeadPath(int career,int gender,bool isBig)
	{
		string type = isBig?"_b.png":".png" ;
		// Career and gender digits are joined after "u": career 2, gender 1, big gives
		// /images/u21_b.png.
		return GetRealResourcesRootPath("/images/u"+career.ToString()+gender.ToString()+type);
	}
	
	/// <summary>
	/// 加载NPC头像地址
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public static string GetNpcHead(long id)
	{
		// NPC icons sit directly in images/icon and are named by the numeric id.
		return GetRealResourcesRootPath("/images/icon/"+id.ToString()+".png");
	}
	
	
	public static string GetPetHeadPath (string petID)
	{
		// Pet icons use a petIcon subfolder of the same icon folder.
		return GetRealResourcesRootPath ("/images/icon/petIcon/" + petID + ".png");
	}
}
