/*
 * Drives the snake scene through the trackable handler, Controller, triggers and animation clips.
 * It also covers the look-and-follow scripts, the attack and venom triggers, and the clickable
 * lid. MainCamera places a tagged camera at z -10. Clips adds named clips from flat triples, and
 * Touch sends one began touch for a single frame and then lifts it. Trigger entries and exits are
 * driven by moving the collider tagged CameraTarget.
 */
using UnityEngine;
using Xunit;

public class SnakeTests : Host {

	static GameObject MainCamera() {
		GameObject camera = new GameObject("ARCamera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(0f, 0f, -10f);
		return camera;
	}

	/// <summary>
	/// clips is read in steps of three: name, length as float, wrap mode. A count that is not a
	/// multiple of three ends in an index error.
	/// </summary>
	static Animation Clips(GameObject go, params object[] clips) {
		Animation animation = go.AddComponent<Animation>();
		for (int i = 0; i < clips.Length; i += 3)
			animation.AddClip(new AnimationClip { length = (float)clips[i + 1], wrapMode = (WrapMode)clips[i + 2] }, (string)clips[i]);
		return animation;
	}

	static void Touch() {
		Input.touches = new[] { new Touch { position = new Vector2(100f, 100f), phase = TouchPhase.Began } };
		Engine.Frame(0.02f);
		Input.touches = new Touch[0];
	}

	[Fact]
	public void TheSnakeOpensAttacksFlaresAndResetsWithTheTarget() {
		MainCamera();
		GameObject target = Build("ImageTarget");
		TrackableBehaviour trackable = target.AddComponent<TrackableBehaviour>();
		trackable.TrackableName = "snake";
		GameObject snake = new GameObject("snake");
		snake.transform.parent = target.transform;
		snake.AddComponent<Renderer>();
		// The clip lengths set the timing the waits below rely on: snakeOpen 1 s, attack, flareIn
		// and flareOut 0.5 s each.
		Animation clips = Clips(snake, "basketIdle", 2f, WrapMode.Loop, "snakeOpen", 1f, WrapMode.Once, "idle_alt", 2f, WrapMode.Loop,
			"attack", 0.5f, WrapMode.Once, "flareIn", 0.5f, WrapMode.Once, "flareLoop", 1f, WrapMode.Loop, "flareOut", 0.5f, WrapMode.Once,
			"C4D Animation Take", 1f, WrapMode.Once);
		GameObject model = new GameObject("snakeModel");
		HeadLookController headLook = model.AddComponent<HeadLookController>();
		headLook.enabled = false;
		Controller controller = snake.AddComponent<Controller>();
		controller.animationController = snake.transform;
		controller.snakeModel = model;
		GameObject music = new GameObject("music");
		music.AddComponent<AudioSource>().clip = new AudioClip { length = 120f };
		CustomTrackableEventHandler handler = target.AddComponent<CustomTrackableEventHandler>();
		handler.controller = snake.transform;
		handler.backgroundAudioClip = music.transform;
		GameObject flare = new GameObject("flareTrigger");
		// The flare trigger sits at z -3, the attack trigger at z -6 and the front collider at
		// (1.5, 0, -6). The camera target starts at z -8, farther out than all three.
		flare.transform.position = new Vector3(0f, 0f, -3f);
		Collider flareZone = flare.AddComponent<Collider>();
		flareZone.isTrigger = true;
		flare.AddComponent<FlareTrigger>().controller = snake.transform;
		GameObject cameraTarget = new GameObject("cameraTarget");
		cameraTarget.tag = "CameraTarget";
		cameraTarget.AddComponent<Collider>();
		cameraTarget.transform.position = new Vector3(0f, 0f, -8f);
		GameObject attackZone = new GameObject("attackTrigger");
		attackZone.transform.position = new Vector3(0f, 0f, -6f);
		attackZone.AddComponent<Collider>().isTrigger = true;
		attackZone.AddComponent<SnakeAttackTrigger>().AnimationController = snake;
		GameObject front = new GameObject("frontCollider");
		front.tag = "FrontCollider";
		front.transform.position = new Vector3(1.5f, 0f, -6f);
		front.AddComponent<Collider>().isTrigger = true;
		SnakeAttackBehaviour frontAttack = front.AddComponent<SnakeAttackBehaviour>();
		frontAttack.AnimationController = snake;
		frontAttack.venomImage = new GameObject("venom");
		frontAttack.venomImage.AddComponent<Renderer>();
		// An earlier run's figures: the handler's start hides the snake but keeps them.
		PlayerPrefs.SetInt("snakecounter", 2);
		target.SetActive(true);
		Engine.Frame(0.02f);

		// Tracking starts the background music and the basketIdle clip.
		trackable.ChangeStatus(TrackableBehaviour.Status.TRACKED);
		Engine.Frame(0.02f);
		Assert.True(music.audio.isPlaying && clips.IsPlaying("basketIdle"));

		// The first touch opens the basket and keeps head look off until snakeOpen's 1 s has
		// passed.
		Touch();
		Assert.True(clips.IsPlaying("snakeOpen") && !headLook.enabled);
		Run(1.1f);
		Assert.True(clips.IsPlaying("idle_alt") && !clips.IsPlaying("basketIdle") && headLook.enabled);

		// From idle_alt a touch attacks.
		Touch();
		Assert.True(clips.IsPlaying("attack"));
		// A finger kept on the screen attacks once.
		Input.touches = new[] { new Touch { position = new Vector2(100f, 100f), phase = TouchPhase.Stationary } };
		// The held finger lasts 0.6 s, longer than the 0.5 s attack, and brings no second attack.
		Run(0.6f);
		Input.touches = new Touch[0];
		Assert.True(clips.IsPlaying("idle_alt") && !clips.IsPlaying("attack"));

		// At z -3.5 the camera target enters the flare trigger.
		cameraTarget.transform.position = new Vector3(0f, 0f, -3.5f);
		Engine.Frame(0.02f);
		Assert.True(clips.IsPlaying("flareIn"));
		// Staying in the flare trigger loops the flare once idle_alt has faded out; leaving it flares out.
		Run(1.5f);
		Assert.True(clips.IsPlaying("flareLoop") && !clips.IsPlaying("idle_alt") && !clips.IsPlaying("flareIn"));
		// Moving back to z -8 leaves the trigger and plays flareOut.
		cameraTarget.transform.position = new Vector3(0f, 0f, -8f);
		Engine.Frame(0.02f);
		Assert.True(clips.IsPlaying("flareOut"));
		Run(0.6f);
		Assert.True(clips.IsPlaying("idle_alt") && !clips.IsPlaying("flareOut") && !clips.IsPlaying("flareLoop"));
		// Attacks still work after the flare sequence.
		Touch();
		Assert.True(clips.IsPlaying("attack"));
		Run(0.6f);

		// The attack trigger and the front collider each queue idle_alt behind the attack.
		cameraTarget.transform.position = new Vector3(0.75f, 0f, -6f);
		// At x 0.75 the camera target sits halfway between the attack trigger at x 0 and the front
		// collider at x 1.5. The front collider also shows the venom image.
		Engine.Frame(0.02f);
		Assert.True(clips.IsPlaying("attack") && frontAttack.venomImage.activeSelf);

		// Losing the target plays C4D Animation Take, stops the music and head look, and hides the
		// snake. It also adds one to the stored counter, 2 to 3, kept since the handler's start.
		trackable.ChangeStatus(TrackableBehaviour.Status.NOT_FOUND);
		Assert.True(clips.IsPlaying("C4D Animation Take") && !music.audio.isPlaying && !headLook.enabled && !snake.renderer.isVisible);
		Assert.Equal(3, PlayerPrefs.GetInt("snakecounter"));
		// Within 1.6 s, longer than the 1 s loss clip, the basket idles again.
		Run(1.6f);
		Assert.True(clips.IsPlaying("basketIdle") && !clips.IsPlaying("idle_alt"));
	}

	[Fact]
	public void TheLookAndFollowScriptsTurnAndMoveEveryFrame() {
		// The target at x 20 lies straight along +x from the objects created at the origin.
		GameObject target = new GameObject("target");
		target.transform.position = new Vector3(20f, 0f, 0f);
		GameObject camera = MainCamera();

		ModelRotate model = new GameObject("model").AddComponent<ModelRotate>();
		model.target = target.transform;
		SnakeController snake = new GameObject("snake").AddComponent<SnakeController>();
		snake.target = target.transform;
		SmoothLookAt smooth = new GameObject("smooth").AddComponent<SmoothLookAt>();
		smooth.target = target.transform;
		SmoothLookAt direct = new GameObject("direct").AddComponent<SmoothLookAt>();
		direct.target = target.transform;
		direct.smooth = false;
		SnakeWiggler wiggler = new GameObject("wiggler").AddComponent<SnakeWiggler>();
		wiggler.transform.position = new Vector3(50f, 3f, 4f);
		wiggler.amount = 1f;
		JawRotation jaw = new GameObject("jaw").AddComponent<JawRotation>();
		jaw.theCamera = target.transform;
		FollowCamera follow = new GameObject("follow").AddComponent<FollowCamera>();
		follow.mcamera = camera.GetComponent<Camera>();
		// 25 times the 0.02 s frame gives the half step per frame. After three frames, follow has
		// covered 1 - 1/8 = 7/8 of the way from the origin to the camera's (0, 0, -10) raised by
		// posY 2, which is the expected (0, 1.75, -8.75).
		follow.smooth = 25;
		follow.posY = 2f;
		Input.axes["Mouse X"] = 0.7f;

		Run(0.06f);
		Vector3 right = new Vector3(1f, 0f, 0f);
		// ModelRotate and SnakeController face the target outright, and SnakeController records +x
		// as its direction.
		Assert.True(Vector3.Distance(model.transform.rotation * Vector3.forward, right) < 0.001f);
		Assert.True(Vector3.Distance(snake.transform.rotation * Vector3.forward, right) < 0.001f);
		Assert.Equal(1f, snake.currentDirection.x);
		// The smoothed one has turned only partway: further than 0.1 from +x, but nearer to it
		// than its starting forward, which is √2 away.
		float turned = Vector3.Distance(smooth.transform.rotation * Vector3.forward, right);
		Assert.True(turned > 0.1f && turned < Vector3.Distance(Vector3.forward, right));
		// With smoothing off, the object's back points at the target.
		Assert.True(Vector3.Distance(direct.transform.rotation * -Vector3.forward, right) < 0.001f);
		// With amount 1, the wiggler's Y and Z end at 0 while X stays 50.
		Assert.Equal(new Vector3(50f, 0f, 0f), wiggler.transform.position);
		// The jaw's up axis ends at (0, 0.866, 0.5), tilted 30° from vertical toward +z.
		Assert.True(Vector3.Distance(jaw.transform.rotation * Vector3.up, new Vector3(0f, 0.866f, 0.5f)) < 0.001f);
		// Half the way to the camera's position plus the offset each frame.
		Assert.True(Vector3.Distance(follow.transform.position, new Vector3(0f, 1.75f, -8.75f)) < 0.001f);
	}

	[Fact]
	public void TheAttackAndVenomTriggersReactOnlyToTheirTags() {
		GameObject animated = new GameObject("snake");
		Animation clips = Clips(animated, "idle_alt", 2f, WrapMode.Loop, "attack", 0.5f, WrapMode.Once, "basketIdle", 2f, WrapMode.Loop);
		GameObject other = new GameObject("other");
		Collider camera = new GameObject("cameraTarget").AddComponent<Collider>();
		camera.tag = "CameraTarget";
		SnakeAttackTrigger trigger = new GameObject("attackTrigger").AddComponent<SnakeAttackTrigger>();
		trigger.AnimationController = animated;

		// The attack trigger ignores the camera target while basketIdle plays, and reacts only
		// once idle_alt plays.
		clips.Play("basketIdle");
		trigger.gameObject.SendMessage("OnTriggerEnter", camera);
		Assert.False(clips.IsPlaying("attack"));
		clips.Play("idle_alt");
		trigger.gameObject.SendMessage("OnTriggerEnter", camera);
		Assert.True(clips.IsPlaying("attack"));

		GameObject venom = new GameObject("venom");
		venom.AddComponent<Renderer>();
		GameObject front = Build("front");
		front.tag = "FrontCollider";
		SnakeAttackBehaviour behaviour = front.AddComponent<SnakeAttackBehaviour>();
		behaviour.AnimationController = animated;
		behaviour.venomImage = venom;
		// One frame runs the front collider's start before the entry is sent.
		front.SetActive(true);
		Engine.Frame(0.02f);
		clips.Play("basketIdle");
		// The front collider attacks even from basketIdle and shows the venom image, which is
		// hidden again after the 0.5 s attack.
		front.SendMessage("OnTriggerEnter", camera);
		Assert.True(venom.activeSelf && clips.IsPlaying("attack"));
		Run(0.5f);
		Assert.False(venom.activeSelf);

		GameObject flash = new GameObject("flash");
		TweenAlpha tween = flash.AddComponent<TweenAlpha>();
		tween.from = 0f;
		tween.to = 1f;
		tween.duration = 0.2f;
		GameObject lite = Build("lite");
		lite.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
		lite.AddComponent<LiteVenomTrigger>().venomTexture = tween;
		lite.SetActive(true);
		// The venom trigger ignores the camera target and reacts only to a collider tagged snake.
		lite.SendMessage("OnTriggerEnter", camera);
		Assert.False(lite.audio.isPlaying);
		other.tag = "snake";
		lite.SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
		// The 0.2 s alpha tween has reached 1 by 0.3 s, the sound plays, and within another second
		// the alpha is back at 0.
		Run(0.3f);
		Assert.Equal(1f, tween.alpha);
		Assert.True(lite.audio.isPlaying);
		Run(1f);
		Assert.Equal(0f, tween.alpha);
	}

	[Fact]
	public void ClickableOpensTheBasketOnlyWhenTaggedClickable() {
		MainCamera();
		GameObject basket = new GameObject("basket");
		Animation clips = Clips(basket, "snakeOpen", 1f, WrapMode.Once);
		GameObject lid = new GameObject("lid");
		lid.transform.parent = basket.transform;
		lid.AddComponent<Collider>();
		lid.AddComponent<Clickable>();

		// The touch at the centre is kept across frames. Nothing opens while the lid is untagged,
		// and once it is tagged clickable the next frame plays snakeOpen on its parent.
		Input.touches = new[] { new Touch { position = new Vector2(640f, 360f), phase = TouchPhase.Began } };
		Engine.Frame(0.02f);
		Assert.False(clips.IsPlaying("snakeOpen"));
		lid.tag = "clickable";
		Engine.Frame(0.02f);
		Assert.True(clips.IsPlaying("snakeOpen"));
	}
}
