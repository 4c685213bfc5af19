/// <summary>
/// Values kept across scenes.
/// </summary>
public class SceneData {
	/// <summary>
	/// Path of the resources on the server, after its host; read through UrlManagerC.serverRootPath.
	/// </summary>
	public static string serverRootPath = string.Empty;
}
