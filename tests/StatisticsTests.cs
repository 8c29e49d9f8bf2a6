/*
 * Covers DMController's upload. Each named target with counter, timer and Shared entries in
 * PlayerPrefs becomes one row at the fixture's addscore endpoint, led by app name, platform,
 * country name and address. The entries are then deleted and the menu loads. Send builds the
 * controller inactive and waits up to 10 s of real time for the scene change.
 */
using UnityEngine;
using Xunit;

public class StatisticsTests : Host, IClassFixture<WebService> {
	readonly WebService web;

	public StatisticsTests(WebService web) { this.web = web; }

	static void Store(string target, int counter, float timer, int shared) {
		PlayerPrefs.SetInt(target + "counter", counter);
		PlayerPrefs.SetFloat(target + "timer", timer);
		PlayerPrefs.SetInt(target + "Shared", shared);
	}

	static void Send(string url, params string[] targets) {
		GameObject go = Build("DMController");
		DMController dm = go.AddComponent<DMController>();
		dm.imageTargets = targets;
		dm.addScoreURL = url + "/addscore?";
		dm.appName = "AR App";
		go.SetActive(true);
		RunUntil(() => Application.loadedLevelName != null, 10f);
	}

	[Fact]
	public void StoredFiguresAreSignedSentInOrderAndCleared() {
		PlayerPrefs.SetString("CountryName", "Germany");
		PlayerPrefs.SetString("IPADDRESS", "192.0.2.10");
		// A timer of 3725 s is sent as 01:02:05: one hour, two minutes, five seconds.
		Store("snake", 3, 3725f, 1);
		Store("human", 2, 10f, 0);
		// smallMan was never seen: it has no figures and is passed over.
		Send(web.url, "smallMan", "snake", "human");

		string[] rows = web.Rows();
		Assert.Equal(2, rows.Length);
		Assert.StartsWith("\"AR App\",\"Android\",\"Germany\",\"192.0.2.10\",\"snake\",\"01:02:05\",\"3\",", rows[0]);
		Assert.EndsWith(",\"1\"", rows[0]);
		Assert.Contains("\"human\",\"00:00:10\",\"2\"", rows[1]);
		Assert.False(PlayerPrefs.HasKey("snakecounter") || PlayerPrefs.HasKey("humantimer") || PlayerPrefs.HasKey("humanShared"));
		Assert.Equal("menu", Application.loadedLevelName);

		// The next launch has nothing left to send.
		Engine.Reset();
		Send(web.url, "smallMan", "snake", "human");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(2, web.Rows().Length);
	}

	[Fact]
	public void ARefusedRowIsKeptAndStillLeadsToTheMenu() {
		// The second service records no row, the stored counter stays, and the menu still opens.
		using (WebService other = new WebService("another secret")) {
			Store("snake", 1, 5f, 0);
			Send(other.url, "snake");
			Assert.Empty(other.Rows());
			Assert.Equal(1, PlayerPrefs.GetInt("snakecounter"));
			Assert.Equal("menu", Application.loadedLevelName);
		}
	}
}
