/*
 * Exercises the launch path. A scene loader opens the menu, and CountryDetection looks up the
 * country through the WebService fixture, stores code, name and address in PlayerPrefs, then loads
 * its scene. The constructor points http_proxy at the fixture. Offline swaps that for an address
 * the fixture does not serve, so the saved, given and XX fallback codes are reached. Dispose
 * clears the variable before the base class resets the engine and deletes the temp folder.
 */
using System;
using UnityEngine;
using Xunit;

public class LaunchTests : Host, IClassFixture<WebService> {
	readonly WebService web;

	public LaunchTests(WebService web) {
		this.web = web;
		// Detection requests reach the fixture through this variable. It is set for every test
		// because Dispose clears it again.
		Environment.SetEnvironmentVariable("http_proxy", web.url);
	}

	public override void Dispose() {
		Environment.SetEnvironmentVariable("http_proxy", null);
		base.Dispose();
	}

	/// <summary>
	/// The object is built inactive so its fields are set before it starts. Only the first
	/// savedCode, if any, is stored as CountryCode beforehand.
	/// </summary>
	static CountryDetection Detection(bool autoStart, params string[] savedCode) {
		if (savedCode.Length > 0) PlayerPrefs.SetString("CountryCode", savedCode[0]);
		GameObject go = Build("CountryDetection");
		CountryDetection detection = go.AddComponent<CountryDetection>();
		detection.autoStart = autoStart;
		detection.saveCountryCode = true;
		detection.sceneToLoad = "menu";
		return detection;
	}

	static void Offline() { Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:9"); }

	[Fact]
	public void MainSceneLoaderOpensTheMenu() {
		new GameObject("loader").AddComponent<mainSceneLoader>();
		Engine.Frame(0.02f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void CountryDetectionLocatesTheCallerAndOpensTheScene() {
		Detection(true).gameObject.SetActive(true);
		// RunUntil paces frames in real time because the lookup is a real web request, allowed up
		// to 10 s.
		RunUntil(() => Application.loadedLevelName != null, 10f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal("DE", PlayerPrefs.GetString("CountryCode"));
		Assert.Equal("Germany", PlayerPrefs.GetString("CountryName"));
		Assert.Equal("192.0.2.10", PlayerPrefs.GetString("IPADDRESS"));
	}

	[Fact]
	public void LocateUsesASavedOrGivenCodeAndFallsBackToXX() {
		// Without the service and with IT saved, the name still resolves to Italy, but no address
		// is stored.
		Offline();
		Detection(true, "IT").gameObject.SetActive(true);
		RunUntil(() => Application.loadedLevelName != null, 10f);
		Assert.Equal("Italy", PlayerPrefs.GetString("CountryName"));
		Assert.False(PlayerPrefs.HasKey("IPADDRESS"));

		Engine.Reset();
		CountryDetection detection = Detection(false);
		detection.gameObject.SetActive(true);
		// The given UK code becomes GB, asserted right after StartCoroutine with no frame run in
		// between.
		detection.StartCoroutine(detection.Locate("UK"));
		Assert.Equal("GB", detection.countryCode);
		Assert.Equal("United Kingdom", PlayerPrefs.GetString("CountryName"));

		Engine.Reset();
		// An unknown saved code still opens the menu, already by the time SetActive returns.
		Detection(true, "ZZ").gameObject.SetActive(true);
		Assert.Equal("menu", Application.loadedLevelName);

		Engine.Reset();
		// With no saved code and no service, the code becomes XX and success stays false, yet the
		// menu still opens.
		PlayerPrefs.DeleteKey("CountryCode");
		detection = Detection(true);
		detection.gameObject.SetActive(true);
		RunUntil(() => Application.loadedLevelName != null, 10f);
		Assert.Equal("XX", detection.countryCode);
		Assert.False(detection.success);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void ATypedCodeLocatesItsCountryAndAShortOneAsksTheService() {
		foreach (string typed in new[] { "de", "d" }) {
			Engine.Reset();
			// de is tried offline, so a two-letter code resolves without the service. d goes to
			// the fixture, which answers DE and also stores IPADDRESS, as the last assertion of
			// the loop expects.
			if (typed == "de") Offline(); else Environment.SetEnvironmentVariable("http_proxy", web.url);
			CountryDetection detection = Detection(false, "IT");
			DisplayCountry display = detection.gameObject.AddComponent<DisplayCountry>();
			display.countryDetection = detection;
			detection.gameObject.SetActive(true);
			Engine.Frame(0.02f);
			display.keyboard.Type(typed);
			RunUntil(() => PlayerPrefs.GetString("CountryCode") == "DE", 5f);
			Assert.Equal("Germany", PlayerPrefs.GetString("CountryName"));
			Assert.Equal(typed == "d", PlayerPrefs.HasKey("IPADDRESS"));
			// Cleared so the next pass starts without an address.
			PlayerPrefs.DeleteKey("IPADDRESS");
		}
	}
}
