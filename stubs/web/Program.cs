// Stand-in for the two servers the app talks to, on 127.0.0.1:
// - the geolocation service that CountryDetection asks for /json.gp through http_proxy: it looks the
//   caller's public address up in a small range table (on loopback the address is the setting
//   --public-address) and answers JSON with the keys the app reads;
// - the statistics service at DMController's addScoreURL (/addscore?): it recomputes the MD5 of the
//   fields in DMController's order with the secret it is given (--secret), stores and prints the row
//   when it matches (--rows, a CSV file), and refuses it otherwise.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class WebStandIn {

	static readonly string[] fields = { "AppName", "OS", "Country", "IP", "Marker", "Timer", "Counter", "Device", "Date", "Shared" };

	// First address, last address, code, name, latitude, longitude.
	static readonly string[][] ranges = {
		new[] { "192.0.2.0", "192.0.2.255", "DE", "Germany", "51.0", "9.0" },
		new[] { "198.51.100.0", "198.51.100.255", "IT", "Italy", "42.83", "12.83" },
		new[] { "203.0.113.0", "203.0.113.255", "GB", "United Kingdom", "54.0", "-2.0" },
	};

	public static void Main(string[] args) {
		Build(args).Run();
	}

	public static WebApplication Build(string[] args) {
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		WebApplication app = builder.Build();
		string secret = app.Configuration["secret"];
		string publicAddress = app.Configuration["public-address"];
		string rows = app.Configuration["rows"] ?? "rows.csv";

		app.MapGet("/json.gp", (HttpContext context) => {
			IPAddress caller = context.Connection.RemoteIpAddress;
			if (IPAddress.IsLoopback(caller)) caller = publicAddress == null ? null : IPAddress.Parse(publicAddress);
			string[] range = caller == null ? null : ranges.FirstOrDefault(r => Number(r[0]) <= Number(caller.MapToIPv4().ToString()) && Number(caller.MapToIPv4().ToString()) <= Number(r[1]));
			if (range == null) return Results.Text("{\"status\":404}", "application/json", null, 404);
			return Results.Text("{\"request\":\"" + caller.MapToIPv4() + "\",\"countryCode\":\"" + range[2] + "\",\"latitude\":\"" + range[4]
				+ "\",\"longitude\":\"" + range[5] + "\",\"countryName\":\"" + range[3] + "\"}", "application/json");
		});

		app.MapGet("/addscore", (HttpContext context) => {
			string[] values = fields.Select(f => (string)context.Request.Query[f] ?? string.Empty).ToArray();
			string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(string.Concat(values) + secret)));
			if (secret == null || hash != context.Request.Query["hash"]) {
				Console.WriteLine("statistics: refused a row with a wrong hash");
				return Results.StatusCode(403);
			}
			string row = string.Join(",", values.Select(v => "\"" + v.Replace("\"", "\"\"") + "\""));
			File.AppendAllText(rows, row + Environment.NewLine);
			Console.WriteLine("statistics: stored " + row);
			return Results.Text("OK");
		});
		Console.WriteLine("web stand-in: geolocation at /json.gp, statistics at /addscore");
		return app;
	}

	static long Number(string address) {
		byte[] b = IPAddress.Parse(address).GetAddressBytes();
		return ((long)b[0] << 24) | ((long)b[1] << 16) | ((long)b[2] << 8) | b[3];
	}
}
