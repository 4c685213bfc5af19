/*
 * Checks LoadResourceC, which fills MyUISettingsC's six shared assets. It loads one per frame
 * after a first frame with none, in a fixed order, skipping any already set. A file that fails to
 * download leaves only its own asset empty. With UrlManagerC.serverRes on, it reads over HTTP from
 * ServerConfigC.cdn_server. Each test adds the component to a new object and counts frames.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class LoadResourceCTests : SceneTest {
	/// <summary>
	/// Listed in load order: atlas3, font, number, atlas, atlas2, atlas4.
	/// </summary>
	private static object[] loaded() {
		return new object[] { MyUISettingsC.atlas3, MyUISettingsC.font, MyUISettingsC.number, MyUISettingsC.atlas, MyUISettingsC.atlas2, MyUISettingsC.atlas4 };
	}

	[Fact]
	public void loadsTheSixOneAtATimeInOrderSkippingWhatIsLoaded() {
		// A font set beforehand must be kept, and its turn in the order skipped.
		UIFont packed = new UIFont();
		MyUISettingsC.font = packed;
		new GameObject().AddComponent<LoadResourceC>();
		Engine.playFrame(0.1f);
		Assert.All(loaded(), o => Assert.True(o == null || o == packed));
		// Frame two brings atlas3. Font was preset, so frame three goes straight to number, and
		// the last three follow in the next three frames.
		Engine.playFrame(0.1f);
		Assert.Equal("iconantlas3", MyUISettingsC.atlas3.name);
		Assert.Null(MyUISettingsC.number);
		Engine.playFrame(0.1f);
		Assert.Equal("number", MyUISettingsC.number.name);
		Assert.Null(MyUISettingsC.atlas);
		for(int i = 0; i < 3; i++) Engine.playFrame(0.1f);
		Assert.All(loaded(), Assert.NotNull);
		Assert.Same(packed, MyUISettingsC.font);
		Assert.NotNull(MyUISettingsC.atlas.GetSprite("black_bg"));
		Assert.Equal("iconantlas4", MyUISettingsC.atlas4.name);
	}

	[Fact]
	public void aFailedDownloadLeavesOnlyItsOwnAtlasUnloaded() {
		// Copies every uiatlas file except number.ab into a temp tree, then points dataPath at its
		// root, so only the number download fails.
		string uiatlas = Path.Combine(Directory.CreateTempSubdirectory().FullName, "fantiResources", "uiatlas");
		Directory.CreateDirectory(uiatlas);
		foreach(string file in Directory.GetFiles(dataPath + "/fantiResources/uiatlas")) {
			if(Path.GetFileName(file) != "number.ab") File.Copy(file, Path.Combine(uiatlas, Path.GetFileName(file)));
		}
		Application.dataPath = Path.GetDirectoryName(Path.GetDirectoryName(uiatlas));
		new GameObject().AddComponent<LoadResourceC>();
		for(int i = 0; i < 7; i++) Engine.playFrame(0.1f);
		Assert.Null(MyUISettingsC.number);
		Assert.Single(loaded(), o => o == null);
	}

	[Fact]
	public void serverResLoadsFromTheResourceServer() {
		// Binding port 0 gets a free port from the system; the listener is then stopped so
		// HttpListener can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		using HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Task.Run(() => {
			while(server.IsListening) {
				HttpListenerContext request = server.GetContext();
				// Serves each request with the Game_Data file at the request's path.
				byte[] body = File.ReadAllBytes(dataPath + request.Request.Url.AbsolutePath);
				request.Response.OutputStream.Write(body);
				request.Response.Close();
			}
		});
		ServerConfigC.cdn_server = "127.0.0.1:" + port;
		UrlManagerC.serverRes = true;
		// With dataPath pointing nowhere, any asset that loads must have come from the server.
		Application.dataPath = "/nowhere";
		new GameObject().AddComponent<LoadResourceC>();
		for(int i = 0; i < 7; i++) Engine.playFrame(0.1f);
		Assert.All(loaded(), Assert.NotNull);
		Assert.Equal("MyDanicFont", MyUISettingsC.font.name);
	}
}
