/// <summary>
/// Where the client finds its servers.
/// </summary>
public class ServerConfigC {
	/// <summary>
	/// host[:port] of the resource server that UrlManagerC builds its server URL from.
	/// </summary>
	public static string cdn_server = "localhost";
}
