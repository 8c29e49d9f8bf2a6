/*
 * Drives touch scripts by setting Input.touches and running frames. Covered are a greeting on a
 * tapped model, dragging, pinch zoom, the screen-ratio resizer, resetting to a start position and
 * showing the crosshair. Finger sets one touch and runs one frame. Pinch moves two fingers apart
 * or together.
 */
using UnityEngine;
using Xunit;

public class TouchTests : Host {

	static void Finger(Vector2 position, Vector2 delta, TouchPhase phase) {
		Input.touches = new[] { new Touch { position = position, deltaPosition = delta, phase = phase } };
		Engine.Frame(0.02f);
	}

	/// <summary>
	/// Both greeting scripts play hello when the shortestwoman model is tapped, but only player
	/// plays the sound. A second tap at 0.5 s, within the 1 s clip, leaves the sound silent. Once
	/// the clip ends, idle plays, and hello's wrap mode is expected to read Loop.
	/// </summary>
	static void Greet<T>(bool withSound) where T : MonoBehaviour {
		Engine.Reset();
		GameObject camera = new GameObject("camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>().transform.position = new Vector3(0f, 0f, -10f);
		GameObject woman = new GameObject("woman");
		woman.tag = "shortestwoman";
		woman.AddComponent<Collider>();
		Animation clips = woman.AddComponent<Animation>();
		clips.AddClip(new AnimationClip { length = 1f }, "hello");
		clips.AddClip(new AnimationClip { length = 2f, wrapMode = WrapMode.Loop }, "idle");
		AudioSource sound = woman.AddComponent<AudioSource>();
		sound.clip = new AudioClip { length = 0.3f };
		if (withSound) woman.AddComponent<player>().helloSound = sound;
		else woman.AddComponent<playerNew>();

		Vector2 centre = new Vector2(640f, 360f);
		Finger(centre, new Vector2(), TouchPhase.Began);
		Assert.True(clips.IsPlaying("hello"));
		Assert.Equal(withSound, sound.isPlaying);
		Run(0.5f);
		Finger(centre, new Vector2(), TouchPhase.Began);
		Assert.False(sound.isPlaying);
		Input.touches = new Touch[0];
		Run(0.6f);
		Assert.True(clips.IsPlaying("idle"));
		Assert.Equal(WrapMode.Loop, clips["hello"].wrapMode);
	}

	[Fact]
	public void ATouchOnTheModelGreetsOnceUntilTheClipHasPlayed() {
		Greet<player>(true);
		Greet<playerNew>(false);
	}

	[Fact]
	public void FingersDragPinchAndTheScriptsResizeResetAndShowTheCrosshair() {
		DragItem drag = new GameObject("drag").AddComponent<DragItem>();
		drag.speed = 1f;
		DragItem mirrored = new GameObject("mirrored").AddComponent<DragItem>();
		mirrored.speed = 1f;
		mirrored.isMirrored = true;
		DragItem1 glide = new GameObject("glide").AddComponent<DragItem1>();
		glide.speed = 1f;
		// The moved delta of (10, 5) becomes a move of 0.2 and 0.1, the delta times speed 1 times
		// the 0.02 s frame. DragItem reverses x, and the mirrored one keeps it.
		Finger(new Vector2(100f, 100f), new Vector2(10f, 5f), TouchPhase.Moved);
		Assert.True(Vector3.Distance(drag.transform.position, new Vector3(-0.2f, 0.1f, 0f)) < 0.001f);
		Assert.True(Vector3.Distance(mirrored.transform.position, new Vector3(0.2f, 0.1f, 0f)) < 0.001f);
		// The two stationary frames do not move DragItem. DragItem1 ends at (0.2, 0.1) after them.
		Finger(new Vector2(100f, 100f), new Vector2(), TouchPhase.Stationary);
		Finger(new Vector2(100f, 100f), new Vector2(), TouchPhase.Stationary);
		Assert.True(Vector3.Distance(glide.transform.position, new Vector3(0.2f, 0.1f, 0f)) < 0.001f);
		Assert.Equal(-0.2f, drag.transform.position.x, 3);

		Input.touches = new Touch[0];
		ZoomPitch zoom = new GameObject("zoom").AddComponent<ZoomPitch>();
		zoom.factor = 0.01f;
		zoom.minScale = 1.5f;
		zoom.maxScale = 2f;
		for (int i = 0; i < 3; i++) Pinch(10f);
		Assert.Equal(1.2f, zoom.transform.localScale.x, 3);
		for (int i = 0; i < 5; i++) Pinch(-10f);
		Assert.Equal(0.8f, zoom.transform.localScale.x, 3);

		Input.touches = new Touch[0];
		resizer sized = new GameObject("sized").AddComponent<resizer>();
		GameObject part = new GameObject("part");
		part.transform.position = new Vector3(1f, 2f, 3f);
		part.AddComponent<SetDefaultPosition>();
		GameObject crosshair = new GameObject("crosshair");
		part.AddComponent<CrosshairBehaviour>().crosshair = crosshair;
		Engine.Frame(0.02f);
		// With Host's 1280 × 720 screen, x becomes width over height, y height over width, and z
		// 0.
		Assert.Equal(1280f / 720f, sized.transform.localScale.x, 3);
		Assert.Equal(720f / 1280f, sized.transform.localScale.y, 3);
		Assert.Equal(0f, sized.transform.localScale.z);

		// reset restores the position recorded when the part started, (1, 2, 3), and a unit scale.
		part.transform.position = new Vector3(5f, 5f, 5f);
		part.transform.localScale = new Vector3(2f, 2f, 2f);
		part.SendMessage("reset");
		Assert.Equal(new Vector3(1f, 2f, 3f), part.transform.position);
		Assert.Equal(Vector3.one, part.transform.localScale);
		part.SendMessage("ShowCrosshair", false);
		Assert.False(crosshair.activeSelf);
		part.SendMessage("ShowCrosshair", true);
		Assert.True(crosshair.activeSelf);
	}

	/// <summary>Two fingers moving apart (positive) or together by the given distance each.</summary>
	static void Pinch(float step) {
		Input.touches = new[] {
			new Touch { position = new Vector2(100f, 100f), deltaPosition = new Vector2(-step, 0f), phase = TouchPhase.Moved },
			new Touch { position = new Vector2(200f, 100f), deltaPosition = new Vector2(step, 0f), phase = TouchPhase.Moved } };
		Engine.Frame(0.02f);
	}
}
