using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;

/// <summary>
/// stubs/web on a free loopback port for the tests that reach the app's servers: the caller's
/// public address is 192.0.2.10 (Germany in its table) and the statistics secret is the app's.
/// </summary>
public class WebService : IDisposable {
	public readonly string rows = Path.Combine(Path.GetTempPath(), "rows-" + Guid.NewGuid().ToString("N") + ".csv");
	readonly WebApplication app;
	public readonly string url;

	public WebService() : this("YOUR_SECRET_KEY") { }

	internal WebService(string secret) {
		app = WebStandIn.Build(new[] { "--urls", "http://127.0.0.1:0", "--secret", secret, "--public-address", "192.0.2.10", "--rows", rows });
		app.StartAsync().Wait();
		url = app.Urls.First();
	}

	public string[] Rows() { return File.Exists(rows) ? File.ReadAllLines(rows) : new string[0]; }

	public void Dispose() {
		app.StopAsync().Wait();
		File.Delete(rows);
	}
}
