/*
 * Covers the screen scripts. Screenshot loaders put a saved image on their renderer, fit it to the
 * screen, save a copy to the gallery and later load 2_addParts. Visibility loaders show a progress
 * dialog and then change scene. Also covered are the vuforia disabler, switchProduct's alert, and
 * a tapped event button that shows a picture read from Resources. Shown builds each object
 * inactive with a Renderer, so fields are set before activation.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ScreensTests : Host {

	static GameObject Shown(string name) {
		GameObject go = Build(name);
		go.AddComponent<Renderer>();
		return go;
	}

	[Fact]
	public void AScreenshotIsShownScaledSavedToTheGalleryAndLeftAfterFiveSeconds() {
		Directory.CreateDirectory(Application.persistentDataPath);
		// Each loader reads its own file. The distinct one-byte contents show which file ended up
		// on which renderer.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "CompScreenshot.jpg"), new byte[] { 1 });
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "ScreenshotFoot.jpg"), new byte[] { 3 });
		GameObject comp = Shown("comp"), foot = Shown("foot");
		comp.AddComponent<screenshotLoaderScript1>();
		foot.AddComponent<screenshotLoaderScript3>();
		comp.SetActive(true);
		foot.SetActive(true);
		Run(0.04f);
		Assert.Equal(new byte[] { 1 }, ((Texture2D)comp.renderer.material.mainTexture).bytes);
		Assert.Equal(new byte[] { 3 }, ((Texture2D)foot.renderer.material.mainTexture).bytes);
		// The ratio 2.176 : 1.224 equals that of the 1280 × 720 screen set by Host, and Y is
		// flattened to 0.
		Assert.True(Vector3.Distance(new Vector3(2.176f, 0f, 1.224f), comp.transform.localScale) < 0.001f);
		Assert.True(File.Exists(Path.Combine(EtceteraAndroid.galleryPath, "Comp.png")));
		Assert.True(File.Exists(Path.Combine(EtceteraAndroid.galleryPath, "Foot.png")));
		// 0.04 s plus 4.9 s stays under five seconds, so nothing has loaded yet. The next 0.2 s
		// passes that mark and 2_addParts opens.
		Run(4.9f);
		Assert.Null(Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("2_addParts", Application.loadedLevelName);

		Engine.Reset();
		// Both remaining loaders read Screenshot.png. The plain one keeps the scale set by hand,
		// the other fits the screen, and loading closes the progress dialog opened beforehand.
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "Screenshot.png"), new byte[] { 2 });
		GameObject plain = Shown("plain"), scaled = Shown("scaled");
		plain.transform.localScale = new Vector3(3f, 3f, 3f);
		plain.AddComponent<screenshotLoaderScript2>();
		scaled.AddComponent<screenshotLoaderScript>();
		EtceteraAndroid.showProgressDialog("Activity", "Loading...");
		plain.SetActive(true);
		scaled.SetActive(true);
		Run(0.04f);
		Assert.Null(EtceteraAndroid.progressDialog);
		Assert.Equal(new byte[] { 2 }, ((Texture2D)plain.renderer.material.mainTexture).bytes);
		Assert.Equal(new byte[] { 2 }, ((Texture2D)scaled.renderer.material.mainTexture).bytes);
		Assert.Equal(new Vector3(3f, 3f, 3f), plain.transform.localScale);
		Assert.True(Vector3.Distance(new Vector3(2.176f, 0f, 1.224f), scaled.transform.localScale) < 0.001f);
	}

	/// <summary>
	/// While the renderer is hidden nothing happens. The first visible frame shows the progress
	/// dialog, the second loads the scene and destroys the object, which then tests false.
	/// sceneName is set only on the two types that have it, so bdTrigger is expected to choose
	/// bodyparts on its own.
	/// </summary>
	static void LoadsWhenVisible<T>(string scene) where T : MonoBehaviour {
		Engine.Reset();
		GameObject go = Shown(typeof(T).Name);
		go.renderer.enabled = false;
		T loader = go.AddComponent<T>();
		if (loader is coverLoader) (loader as coverLoader).sceneName = scene;
		if (loader is backToMain) (loader as backToMain).sceneName = scene;
		go.SetActive(true);
		Run(0.1f);
		Assert.Null(Application.loadedLevelName);
		go.renderer.enabled = true;
		Engine.Frame(0.02f);
		Assert.Equal("Activity", EtceteraAndroid.progressDialog);
		Assert.Null(Application.loadedLevelName);
		Engine.Frame(0.02f);
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.False(go);
	}

	[Fact]
	public void VisibleLoadersAndTheDisablerChangeTheScene() {
		LoadsWhenVisible<coverLoader>("cover");
		// backToMain is expected to put the time scale back to 1 even after it was set to 0.
		Time.timeScale = 0f;
		LoadsWhenVisible<backToMain>("main");
		Assert.Equal(1f, Time.timeScale);
		LoadsWhenVisible<bdTrigger>("bodyparts");

		Engine.Reset();
		// The disabler destroys the object named ARCamera within 0.2 s, but loads its scene only
		// after about 0.5 s in all.
		GameObject camera = new GameObject("ARCamera");
		GameObject go = Build("disabler");
		go.AddComponent<vuforiaDisabler>().myScene = "myScene";
		go.SetActive(true);
		Run(0.2f);
		Assert.False(camera);
		Assert.Null(Application.loadedLevelName);
		Run(0.3f);
		Assert.Equal("myScene", Application.loadedLevelName);
	}

	[Fact]
	public void SwitchProductLoadsOnlyARecordedPurchase() {
		// With no purchase recorded, the alert's fourth entry is MAIN MENU, pressing LOAD does
		// nothing and MAIN MENU opens the menu.
		switchProduct product = new GameObject("switch").AddComponent<switchProduct>();
		product.productToLoad = "bodyparts";
		product.sceneToLoad = "bodypartsScene";
		product.gameObject.SendMessage("OnSwitch");
		Assert.Equal("MAIN MENU", EtceteraAndroid.alert[3]);
		EtceteraAndroidManager.PressAlertButton("LOAD");
		Assert.Null(Application.loadedLevelName);
		EtceteraAndroidManager.PressAlertButton("MAIN MENU");
		Assert.Equal("menu", Application.loadedLevelName);

		Engine.Reset();
		// Once the product's key holds 1, the fourth entry becomes LOAD and pressing it opens
		// sceneToLoad.
		PlayerPrefs.SetInt("bodyparts", 1);
		product = new GameObject("switch").AddComponent<switchProduct>();
		product.productToLoad = "bodyparts";
		product.sceneToLoad = "bodypartsScene";
		product.gameObject.SendMessage("OnSwitch");
		Assert.Equal("LOAD", EtceteraAndroid.alert[3]);
		EtceteraAndroidManager.PressAlertButton("LOAD");
		Assert.Equal("bodypartsScene", Application.loadedLevelName);
	}

	[Fact]
	public void ATappedEventButtonShowsItsPicture() {
		Directory.CreateDirectory(Path.Combine(Resources.folder, "eventPictures"));
		// The picture is found under Resources/eventPictures by the button object's name.
		File.WriteAllBytes(Path.Combine(Resources.folder, "eventPictures", "moonLanding.png"), new byte[] { 7 });
		GameObject camera = new GameObject("camera");
		camera.tag = "MainCamera";
		// With the camera at z -10 and the button collider at the origin, a touch at the screen
		// centre (640, 360) lands on the button.
		camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		GameObject planet = new GameObject("planet");
		planet.tag = "planet";
		DraggableObjectSpinner spinner = planet.AddComponent<DraggableObjectSpinner>();
		GameObject viewer = new GameObject("viewer");
		viewer.tag = "factpicture";
		viewer.AddComponent<Renderer>();
		viewer.AddComponent<pictureSelection>();
		GameObject button = new GameObject("moonLanding");
		button.tag = "eventButton";
		button.AddComponent<Collider>();
		button.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
		GameObject go = Build("events");
		go.AddComponent<AudioSource>();
		go.AddComponent<UIButtonTween>().tweenTarget = new GameObject("panel");
		TweenPosition tween = go.GetComponent<UIButtonTween>().tweenTarget.AddComponent<TweenPosition>();
		tween.to = new Vector3(0f, 10f, 0f);
		tween.enabled = false;
		clickEvent events = go.AddComponent<clickEvent>();
		events.click = new AudioClip { length = 0.2f };
		events.buttonUp = new Texture2D(new byte[0]);
		events.buttonDown = new Texture2D(new byte[0]);
		go.SetActive(true);
		Engine.Frame(0.02f);

		// A began touch plays the click and puts buttonUp on the button's second material.
		Input.touches = new[] { new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Began } };
		Engine.Frame(0.02f);
		Assert.True(go.audio.isPlaying);
		Assert.Same(events.buttonUp, button.renderer.materials[1].mainTexture);
		// The end of the touch puts buttonDown there, shows the picture, starts the tween and
		// disables the planet's spinner.
		Input.touches = new[] { new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Ended } };
		Engine.Frame(0.02f);
		Input.touches = new Touch[0];
		Assert.Same(events.buttonDown, button.renderer.materials[1].mainTexture);
		Assert.Equal(new byte[] { 7 }, ((Texture2D)viewer.renderer.material.mainTexture).bytes);
		Assert.True(tween.enabled);
		Assert.False(spinner.enabled);
		// After 1.1 s the spinner is enabled again and the tween has reached its to value.
		Run(1.1f);
		Assert.True(spinner.enabled);
		Assert.Equal(10f, tween.transform.localPosition.y);
	}
}
