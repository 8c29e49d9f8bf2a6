// The host's part for the app's opening, as the phone and the engine would play it: each scene's
// objects built as the editor would, frames run at the pace of real time, and the user's touches
// and the tracker's sightings handed in. The behaviour is all src/'s.
using System;
using System.Threading;
using UnityEngine;

public static class Example {

	/// <summary>
	/// Runs frames of 0.02 s, each followed by a 20 ms sleep so engine time keeps pace with the
	/// wall clock that web requests run on. The condition is checked before every frame, so a wait
	/// that is already met runs no frame; otherwise it stops after about the given seconds of game
	/// time, e.g. 0.5 gives about 25 frames.
	/// </summary>
	static void Frames(float seconds, Func<bool> until = null) {
		for (float t = 0f; t < seconds && (until == null || !until()); t += 0.02f) {
			Engine.Frame(0.02f);
			Thread.Sleep(20);
		}
	}

	/// <summary>
	/// Holds one beginning touch at the middle of the default 1280 by 720 screen for a single
	/// frame. In that frame the engine casts a ray from the main camera and sends OnMouseDown to
	/// the collider it hits. The touches are cleared afterwards because they stay until replaced,
	/// and a lasting Began touch would count again every frame.
	/// </summary>
	static void Touch() {
		Input.touches = new[] { new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Began } };
		Frames(0.02f);
		Input.touches = new Touch[0];
	}

	public static void Main() {
		Console.WriteLine("== launch");
		GameObject launch = new GameObject("CountryDetection");
		// The object is inactive while the component is added and its fields filled, so the fields
		// already hold their values when it is switched on, as the editor's saved values would.
		launch.SetActive(false);
		CountryDetection detection = launch.AddComponent<CountryDetection>();
		detection.autoStart = true;
		detection.sceneToLoad = "statistics";
		launch.SetActive(true);
		// Waits up to 15 s for the level name to become statistics. Loading a level also destroys
		// every root object at the end of that frame, this launch object among them.
		Frames(15f, () => Application.loadedLevelName == "statistics");

		Console.WriteLine("== statistics");
		GameObject statistics = new GameObject("DMController");
		statistics.SetActive(false);
		DMController dm = statistics.AddComponent<DMController>();
		dm.imageTargets = new[] { "snake" };
		dm.addScoreURL = "http://127.0.0.1:5080/addscore?";
		dm.appName = "AR App";
		statistics.SetActive(true);
		// The statistics scene is left the same way, by waiting for the menu level.
		Frames(15f, () => Application.loadedLevelName == "menu");
		Frames(0.02f);

		Console.WriteLine("== snake camera scene");
		GameObject camera = new GameObject("ARCamera");
		// The tag lets Camera.main find this camera, and the touch raycast starts from it.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		GameObject target = new GameObject("ImageTarget");
		target.SetActive(false);
		TrackableBehaviour trackable = target.AddComponent<TrackableBehaviour>();
		trackable.TrackableName = "snake";
		GameObject snake = new GameObject("snake");
		snake.transform.parent = target.transform;
		snake.AddComponent<Renderer>();
		Animation clips = snake.AddComponent<Animation>();
		// Looping clips play until they are stopped or faded out; the clips added below stop after
		// one second, their length.
		foreach (string clip in new[] { "basketIdle", "idle_alt", "flareLoop" })
			clips.AddClip(new AnimationClip { length = 2f, wrapMode = WrapMode.Loop }, clip);
		foreach (string clip in new[] { "snakeOpen", "attack", "flareIn", "flareOut", "C4D Animation Take" })
			clips.AddClip(new AnimationClip { length = 1f }, clip);
		GameObject model = new GameObject("snakeModel");
		model.AddComponent<HeadLookController>().enabled = false;
		Controller controller = snake.AddComponent<Controller>();
		controller.animationController = snake.transform;
		controller.snakeModel = model;
		GameObject music = new GameObject("music");
		music.AddComponent<AudioSource>().clip = new AudioClip { length = 180f };
		CustomTrackableEventHandler handler = target.AddComponent<CustomTrackableEventHandler>();
		handler.controller = snake.transform;
		handler.backgroundAudioClip = music.transform;
		target.SetActive(true);
		Frames(0.5f);

		// The tracker reports the target as found, half a second after the scene was switched on.
		trackable.ChangeStatus(TrackableBehaviour.Status.TRACKED);
		Frames(0.5f);
		Touch();
		// Read right after the touch frame, while a one-second clip started by the touch would
		// still be playing.
		Console.WriteLine("snake: " + (clips.IsPlaying("snakeOpen") ? "the basket opens" : "the basket stays shut"));
		// 1.2 s outlasts the one-second clips, so the next touch finds them finished.
		Frames(1.2f);
		Touch();
		Console.WriteLine("snake: " + (clips.IsPlaying("attack") ? "attack" : "no attack"));
		Frames(1.2f);
		trackable.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Frames(0.5f);
		// Quitting only sends OnApplicationQuit to each object; the objects stay and the program
		// goes on to print the prefs.
		Application.Quit();

		Console.WriteLine("== prefs left");
		// Read back from the prefs file, which lasts across runs. A key that was never set prints
		// as an empty string, and the numbers below print as 0.
		foreach (string key in new[] { "CountryCode", "CountryName", "IPADDRESS" })
			Console.WriteLine(key + " = " + PlayerPrefs.GetString(key));
		Console.WriteLine("snakecounter = " + PlayerPrefs.GetInt("snakecounter"));
		Console.WriteLine("snaketimer = " + PlayerPrefs.GetFloat("snaketimer"));
		Console.WriteLine("snakeShared = " + PlayerPrefs.GetInt("snakeShared"));
	}
}
