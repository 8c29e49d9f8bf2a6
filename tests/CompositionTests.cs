using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CompositionTests : Host {
	readonly CompController1 booth;
	readonly GameObject[] parts = new GameObject[8];
	readonly UICheckbox[] boxes = new UICheckbox[8];
	readonly UICheckbox flip;
	readonly TweenPosition[] containers = new TweenPosition[5];
	/// <summary>
	/// The photo plane falls back to this texture; the first test checks by reference that saving
	/// puts this very object back.
	/// </summary>
	readonly Texture2D initTex = new Texture2D(new byte[] { 0 });
	readonly GameObject share;

	/// <summary>The photo booth scene as the editor would build it; the camera faces the parts from z -10.</summary>
	public CompositionTests() {
		GameObject go = Build("CompController");
		booth = go.AddComponent<CompController1>();
		GameObject sensor = Build("sensor");
		SingleDTM dtm = sensor.AddComponent<SingleDTM>();
		dtm.mTrackableBehaviour = sensor.AddComponent<TrackableBehaviour>();
		dtm.mTrackableBehaviour.TrackableName = "booth";
		sensor.SetActive(true);
		booth.dtmSensor = sensor;
		booth.testPlane = new GameObject("testPlane").AddComponent<UITexture>();
		booth.initTex = initTex;
		for (int i = 0; i < 8; i++) {
			GameObject holder = new GameObject("holder" + i);
			parts[i] = new GameObject("part" + i);
			parts[i].tag = "BodyParts";
			parts[i].transform.parent = holder.transform;
			parts[i].AddComponent<Collider>();
			parts[i].AddComponent<Renderer>();
			parts[i].AddComponent<SetDefaultPosition>();
			boxes[i] = Box("box" + i, "Switch");
		}
		booth.faceButton = boxes[0]; booth.mouthButton = boxes[1]; booth.afroButton = boxes[2]; booth.eyesButton = boxes[3];
		booth.beardButton = boxes[4]; booth.mohicanButton = boxes[5]; booth.noseButton = boxes[6]; booth.tongueButton = boxes[7];
		booth.bodyParts = parts;
		booth.crosshairs = new GameObject[0];
		flip = booth.flipItemButton = Box("flip", "Flip");
		booth.cameraButton = Button("camera");
		booth.saveButton = Button("save");
		booth.binButton = Button("bin");
		booth.resetPartButton = Button("reset");
		booth.UIButtons = new[] { booth.cameraButton.gameObject, booth.saveButton.gameObject };
		booth.GarrarioLogo = new GameObject("logo");
		booth.GarrarioSite = new GameObject("site");
		for (int i = 0; i < 5; i++) {
			containers[i] = new GameObject("container" + i).AddComponent<TweenPosition>();
			containers[i].to = new Vector3(0f, 100f, 0f);
			// The tweens start disabled so the containers stay put until the controller turns them
			// on; after a photo each must reach y 100.
			containers[i].enabled = false;
		}
		booth.leftContainer = containers[0]; booth.bottomContainer = containers[1]; booth.binContainer = containers[2];
		booth.pictureContainer = containers[3]; booth.closeContainer = containers[4];
		booth.bodyCamera = new GameObject("bodyCamera").AddComponent<Camera>();
		booth.bodyCamera.transform.position = new Vector3(0f, 0f, -10f);
		booth.minScale = 1.5f;
		booth.maxScale = 2f;
		booth.factor = 0.01f;
		share = new GameObject("share");
		share.tag = "shareManager";
		share.AddComponent<ShareManager>();
		// Objects start active, so this call changes nothing; the frame after it runs once before
		// any test acts.
		go.SetActive(true);
		Engine.Frame(0.02f);
	}

	UICheckbox Box(string name, string function) {
		UICheckbox box = new GameObject(name).AddComponent<UICheckbox>();
		box.eventReceiver = booth.gameObject;
		box.functionName = function;
		return box;
	}

	static UIButton Button(string name) {
		UIButton button = new GameObject(name).AddComponent<UIButton>();
		button.gameObject.AddComponent<Collider>();
		// The button sits at x 50, well clear of the parts' unit boxes at the origin, so rays
		// aimed at the parts do not hit a button's box.
		button.transform.position = new Vector3(50f, 0f, 0f);
		return button;
	}

	void PhotoTaken() {
		booth.OnCameraButton();
		string photo = Path.Combine(folder, "photo.jpg");
		Directory.CreateDirectory(folder);
		File.WriteAllBytes(photo, new byte[] { 1, 2, 3 });
		EtceteraAndroidManager.PhotoTaken(photo);
	}

	/// <summary>
	/// The touch lasts exactly one frame; clearing it afterwards means the next frame sees no
	/// finger.
	/// </summary>
	static void Finger(TouchPhase phase, float dx) {
		Input.touches = new[] { new Touch { position = new Vector2(640f, 360f), deltaPosition = new Vector2(dx, 0f), phase = phase } };
		Engine.Frame(0.02f);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void APhotoTakesPartsThatAreDraggedThenIsSavedAndShared() {
		Assert.False(boxes[0].enabled || booth.saveButton.isEnabled);
		PhotoTaken();
		Run(2.2f);
		Assert.True(containers.All(c => c.transform.localPosition.y == 100f));
		Assert.True(boxes[0].enabled && booth.saveButton.isEnabled);
		Assert.Equal(new byte[] { 1, 2, 3 }, ((Texture2D)booth.testPlane.mainTexture).bytes);

		boxes[2].gameObject.SendMessage("OnClick");
		Assert.True(boxes[2].isChecked && parts[2].activeSelf);
		Finger(TouchPhase.Began, 0f);
		Finger(TouchPhase.Moved, 50f);
		Assert.Equal(0.22f, parts[2].transform.parent.position.x, 3);

		booth.OnSaveButton();
		Run(6f);
		Assert.Equal("Image Saved", EtceteraAndroid.alert[0]);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Screenshot.png")));
		// Single requires exactly one gallery picture. A same-named copy must also exist in the
		// save folder, and it is deleted so it does not outlast the test.
		string saved = Directory.GetFiles(EtceteraAndroid.galleryPath).Single();
		Assert.True(File.Exists("/sdcard/zaldedex2014/" + Path.GetFileName(saved)));
		File.Delete("/sdcard/zaldedex2014/" + Path.GetFileName(saved));
		Assert.Same(initTex, booth.testPlane.mainTexture);

		EtceteraAndroidManager.PressAlertButton("SHARE IT");
		Run(0.6f);
		Assert.EndsWith("Screenshot.png", share.GetComponent<ShareManager>().shared);
		booth.dtmSensor.SendMessage("StopDTM");
		Assert.Equal(1, PlayerPrefs.GetInt("boothShared"));
	}

	[Fact]
	public void DragPinchFlipBinResetAndDecline() {
		PhotoTaken();
		boxes[0].gameObject.SendMessage("OnClick");
		Transform holder = parts[0].transform.parent;
		// The holder goes to x -1 and the part to local x +1, so the part stays at world x 0 with
		// holder scale one. The drag must then bring the holder from -1 to -0.65, a step of 0.35.
		holder.position = new Vector3(-1f, 0f, 0f);
		parts[0].transform.localPosition = new Vector3(1f, 0f, 0f);
		Engine.Frame(0.02f);
		Finger(TouchPhase.Began, 0f);
		Finger(TouchPhase.Moved, 50f);
		Assert.Equal(-0.65f, holder.position.x, 3);

		// Pinch: two fingers 100 pixels apart each report a 10-pixel outward delta on each of
		// three frames, and the part's scale must come out at 1.2.
		for (int i = 0; i < 3; i++) {
			Input.touches = new[] {
				new Touch { position = new Vector2(100f, 100f), deltaPosition = new Vector2(-10f, 0f), phase = TouchPhase.Moved },
				new Touch { position = new Vector2(200f, 100f), deltaPosition = new Vector2(10f, 0f), phase = TouchPhase.Moved } };
			Engine.Frame(0.02f);
		}
		Input.touches = new Touch[0];
		Assert.Equal(1.2f, parts[0].transform.localScale.x, 3);
		booth.OnResetButton();
		Assert.Equal(Vector3.one, parts[0].transform.localScale);

		flip.gameObject.SendMessage("OnClick");
		Assert.Equal(new Vector2(1f, -1f), parts[0].renderer.material.mainTextureScale);
		flip.gameObject.SendMessage("OnClick");
		Assert.Equal(new Vector2(-1f, -1f), parts[0].renderer.material.mainTextureScale);

		booth.OnBinButton();
		Assert.False(parts[0].activeSelf || boxes[0].isChecked);

		boxes[5].gameObject.SendMessage("OnClick");
		booth.OnSaveButton();
		Run(6f);
		File.Delete("/sdcard/zaldedex2014/" + Path.GetFileName(Directory.GetFiles(EtceteraAndroid.galleryPath).Single()));
		// Declining leaves checkbox 5 unchecked and disabled and the bin button off, so the click
		// that follows cannot check it again.
		EtceteraAndroidManager.PressAlertButton("NO THANKS");
		Assert.False(boxes[5].isChecked || boxes[5].enabled || booth.binButton.isEnabled);
		boxes[5].gameObject.SendMessage("OnClick");
		Assert.False(boxes[5].isChecked);

		// A save that the gallery cannot take closes the saving dialog and says so.
		booth.OnSaveButton();
		string saving = "/sdcard/zaldedex2014";
		// Runs at most 300 frames of 0.02 s, six seconds, until a file appears in the saving
		// folder; deleting it then makes the gallery step fail.
		for (int i = 0; i < 300 && !(Directory.Exists(saving) && Directory.GetFiles(saving).Any()); i++) Engine.Frame(0.02f);
		foreach (string file in Directory.GetFiles(saving)) File.Delete(file);
		Engine.Frame(0.02f);
		Assert.Equal("Error", EtceteraAndroid.alert[0]);
		Assert.Null(EtceteraAndroid.progressDialog);
	}

	[Fact]
	public void CloseAndTheBackKeyStopTheSensorAndLeave() {
		// Closing leads to vuforiaInstantiator and sets the booth counter to 1. After the key is
		// deleted, Escape leads to the menu and counts 1 again, so each way out counts once.
		booth.gameObject.SendMessage("OnClose");
		Assert.Equal("vuforiaInstantiator", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("boothcounter"));

		PlayerPrefs.DeleteKey("boothcounter");
		Input.keys.Add(KeyCode.Escape);
		Engine.Frame(0.02f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("boothcounter"));
	}
}
