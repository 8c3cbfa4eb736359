/*
 * Tests for HUD and helper scripts. Each test builds its own small scene under Build.Root, fills
 * in the fields the script reads, activates the root and steps the engine. Screen points are
 * worked out against the stub's fixed 800 × 600 screen. A new press needs a frame with the button
 * up in between, because the Input stub reports a press only when the button was not held at the
 * last EndFrame. Sounds and logs are read back from AudioSource.PlayedAtPoint and from standard
 * output, where the Debug stub writes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pathfinding;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : SceneTest
{
	[Fact]
	public void DialogueTypesAndSpeaksEachLineThenRestoresTheHud()
	{
		GameObject root = Build.Root("DialogueCanvas");
		GameObject hud = Build.Child(root, "HUD");
		GameObject miniMap = Build.Child(root, "MiniMapCanvas2D");
		miniMap.AddComponent<Canvas>();
		GameObject camera = Build.Child(root, "DialogueCamera");
		CameraPositioningAccordingToDialogue shots = camera.AddComponent<CameraPositioningAccordingToDialogue>();
		// Two camera shots; the second sits at (4, 2, 0), turned 90°, and is where the camera must
		// be after the first NextButton.
		shots.Positions = new[] { Build.Child(root, "Shot1").transform, Build.Child(root, "Shot2", new Vector3(4, 2, 0)).transform };
		shots.Positions[1].rotation = Quaternion.Euler(0, 90, 0);
		GameObject dialogue = Build.Child(Build.Child(root, "Panel"), "Dialogue");
		DialogueHandling lines = dialogue.AddComponent<DialogueHandling>();
		TypeWriterEffectScript writer = dialogue.AddComponent<TypeWriterEffectScript>();
		lines.Text = new[] { "Find the radio", "Then call for help now" };
		lines.TextObj = Build.Child<Text>(dialogue, "Text").gameObject;
		lines.ImageObj = Build.Child<Animation>(dialogue, "Image").gameObject;
		lines.HeadingObj = Build.Child<Animation>(dialogue, "Heading").gameObject;
		lines.NextButtonObj = Build.Child<Animation>(dialogue, "Next").gameObject;
		lines.NextButtonObj.AddComponent<Image>();
		lines.OkTexture = Build.Sprite("OK");
		lines.CameraObjPos = camera;
		// Both are switched off while the dialogue runs and back on at its end: the HUD through
		// its active flag, the minimap through its Canvas.
		lines.ObjectWhichYouWantToDisable = new[] { hud, miniMap };
		// Activating the root starts the dialogue, so the asserts just below need no step.
		root.SetActive(true);
		Text text = lines.TextObj.GetComponent<Text>();

		Assert.False(hud.activeSelf);
		Assert.False(miniMap.GetComponent<Canvas>().enabled);
		Assert.True(lines.ImageObj.GetComponent<Animation>().IsPlaying("ImageOn"));
		// The first line is spoken within 0.3 s, as recorded in the speech stub's Spoken list.
		Engine.Run(0.3f);
		Assert.Equal(new[] { "Find the radio" }, Crosstales.RTVoice.Speaker.Spoken);
		// The text is typed in gradually: "Find the" (8 characters) after 1.1 s, and the whole
		// line after 2.1 s.
		Engine.Run(0.8f);
		Assert.Equal("Find the", text.text);
		Engine.Run(1);
		Assert.Equal("Find the radio", text.text);

		// NextButton moves the camera to shot 2, plays ImageOff and speaks the second line at
		// once.
		lines.NextButton();
		Assert.Equal(shots.Positions[1].position, camera.transform.position);
		Assert.True(lines.ImageObj.GetComponent<Animation>().IsPlaying("ImageOff"));
		Assert.Equal("Then call for help now", Crosstales.RTVoice.Speaker.Spoken[1]);
		Engine.Run(1.1f);
		Assert.Equal("Then call", text.text);
		// On the last line the next button shows the OK sprite.
		Assert.Same(lines.OkTexture, lines.NextButtonObj.GetComponent<Image>().sprite);
		Engine.Run(2);
		Assert.Equal("Then call for help now", text.text);

		// A press on the last line hides the root and restores the HUD and the minimap.
		lines.NextButton();
		Assert.False(root.activeSelf);
		Assert.True(hud.activeSelf);
		Assert.True(miniMap.GetComponent<Canvas>().enabled);
	}

	/// <summary>
	/// Tagged MainCamera, the tag by which Unity's Camera.main finds a camera.
	/// </summary>
	static Camera MainCamera(GameObject root)
	{
		Camera camera = Build.Child<Camera>(root, "Main Camera");
		camera.gameObject.tag = "MainCamera";
		return camera;
	}

	[Fact]
	public void TheIndicatorMarksATargetOnScreenAndPinsOneOffScreenToTheNearestEdge()
	{
		GameObject root = Build.Root("Hud");
		MainCamera(root);
		GameObject target = Build.Child(root, "Target", new Vector3(0, 0, 10));
		Indicator indicator = root.AddComponent<Indicator>();
		indicator.OnScreenSprite = Build.Image(root, "OnScreen");
		indicator.OffScreenSprite = Build.Image(root, "OffScreen");
		indicator.objects = new List<GameObject> { target };
		root.SetActive(true);
		Engine.Step();
		Assert.True(indicator.OnScreenSprite.gameObject.activeSelf && !indicator.OffScreenSprite.gameObject.activeSelf);
		// Straight ahead at depth 10, the target lands on the screen centre (400, 300), with z
		// carrying the depth.
		Assert.Equal(new Vector3(400, 300, 10), indicator.OnScreenSprite.rectTransform.position);

		// At x 8.5 and depth 10 the target projects past the right edge. The off-screen sprite is
		// pinned at x 790, 10 px inside, at the target's height of 300 and z 0.
		target.transform.position = new Vector3(8.5f, 0, 10);
		Engine.Step();
		Assert.True(indicator.OffScreenSprite.gameObject.activeSelf);
		Assert.Equal(new Vector3(790, 300, 0), indicator.OffScreenSprite.rectTransform.position);

		// Past the top, y is pinned at 590. x stays where the point projects: 400 − 3 × 300 / (10
		// × tan 30°) ≈ 244 for a 60° vertical field of view. The sprite also turns 90°.
		target.transform.position = new Vector3(-3, 6.5f, 10);
		Engine.Step();
		Vector3 pinned = indicator.OffScreenSprite.rectTransform.position;
		Assert.Equal(590, pinned.y);
		Assert.Equal(244, pinned.x, 0);
		Assert.Equal(90, indicator.OffScreenSprite.rectTransform.eulerAngles.z, 1);

		// The same x behind the camera still gives x 244, so a target behind is pinned on its own
		// side, not the mirrored one.
		target.transform.position = new Vector3(-3, 0, -10);
		Engine.Step();
		Assert.Equal(244, indicator.OffScreenSprite.rectTransform.position.x, 0);
	}

	[Fact]
	public void TheArrowShowsOnlyForATargetInFrontButOutOfView()
	{
		GameObject root = Build.Root("Hud");
		MainCamera(root);
		ArrowTest arrow = Build.Child<Renderer>(root, "Arrow").gameObject.AddComponent<ArrowTest>();
		arrow.goTarget = Build.Child(root, "Target", new Vector3(0, 0, 10));
		root.SetActive(true);
		// A target straight ahead is in view, so the arrow stays hidden.
		Engine.Step();
		Assert.False(arrow.GetComponent<Renderer>().enabled);

		// At (20, 0, 10) the target is in front but out of view: the arrow shows, turned 270°
		// about z, at z 0.31.
		arrow.goTarget.transform.position = new Vector3(20, 0, 10);
		Engine.Step();
		Assert.True(arrow.GetComponent<Renderer>().enabled);
		Assert.Equal(270, arrow.transform.localEulerAngles.z, 1);
		Assert.Equal(0.31f, arrow.transform.position.z, 2);

		// Behind the camera the arrow is hidden again.
		arrow.goTarget.transform.position = new Vector3(20, 0, -10);
		Engine.Step();
		Assert.False(arrow.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void PainHudTurnsToTheShooterAndFlashesOnce()
	{
		GameObject root = Build.Root("Hud");
		PainHud pain = Build.Child<PainHud>(root, "PainHud");
		Renderer arrow = Build.Child<Renderer>(pain.gameObject, "Arrow");
		pain.Child = new[] { arrow.gameObject };
		root.SetActive(true);
		Engine.Step();
		// With no shooter set, the arrow's material alpha is 0.
		Assert.Equal(0, arrow.material.color.a);

		// A shooter at (10, 0, 0) sets the arrow's alpha to 255 within 0.2 s and turns the HUD to
		// yaw 90°, towards +x; 1 s later the alpha is back to 0.
		pain.targetTransform = Build.Child(root, "Shooter", new Vector3(10, 0, 0)).transform;
		Engine.Run(0.2f);
		Assert.Equal(255, arrow.material.color.a);
		Assert.Equal(90, pain.transform.eulerAngles.y, 0);
		Engine.Run(1);
		Assert.Equal(0, arrow.material.color.a);
	}

	[Fact]
	public void ScreenSizedTextPlatformControlsHeartsAndTimeScale()
	{
		GameObject root = Build.Root("Hud");
		string[] names = { "Loading Text", "Victory", "Exit_Text", "HowToMove", "Other" };
		foreach (string name in names) Build.Child<GUIText>(root, name).gameObject.AddComponent<GUITextSize>();
		PlatformController platform = root.AddComponent<PlatformController>();
		platform.MobileControles = new[] { Build.Child(root, "Joystick").transform };
		GameObject hearts = Build.Child(root, "Hearts");
		for (int i = 0; i < 3; i++) Build.Child(hearts, "Heart" + i);
		hearts.AddComponent<HealthScript>();
		TimeManager time = root.AddComponent<TimeManager>();
		time.myTimeScale = 0.5f;
		root.SetActive(true);
		Time.timeScale = 0.5f;
		Engine.Step();

		// The expected sizes follow the five names in child order; "Other", a name not singled
		// out, gets 18, the same as "Loading Text".
		Assert.Equal(new[] { 18, 20, 36, 28, 18 }, root.GetComponentsInChildren<GUIText>().Select(t => t.fontSize));
		// Mobile is never set, so the platform counts as desktop: the joystick is hidden and
		// MobileRef is false.
		Assert.False(platform.MobileControles[0].gameObject.activeSelf);
		Assert.False(PlatformController.MobileRef);
		// HealthScript.Hearts holds the Hearts children in their order.
		Assert.Equal("Heart2", HealthScript.Hearts[2].name);
		Assert.Same(time, TimeManager.GetInstance());
		// With both the manager's and Time's scale at 0.5, GetDelta gives 0.5 and GetFixDelta
		// gives 0.02, Time.fixedDeltaTime's starting value.
		Assert.Equal(0.5f, time.GetDelta());
		Assert.Equal(0.02f, time.GetFixDelta());
	}

	[Fact]
	public void ThePortraitJoystickAndSlidersMoveTheOverviewCamera()
	{
		GameObject root = Build.Root("Overview");
		GameObject camera = Build.Child(root, "Camera", new Vector3(0, 15, 0));
		FieldOfView.PlayerAddress = Build.Child(root, "Player", new Vector3(3, 0, 20)).transform;
		GUITexture portrait = Build.Child<GUITexture>(root, "Portrait");
		// An inset of 100 × 100 from (0, 0), which the click at (50, 50) below falls inside.
		portrait.pixelInset = new Rect(0, 0, 100, 100);
		portrait.gameObject.AddComponent<TouchOnPlayerPicture>().CameraOfPlayer = camera;
		VirtualJoystick stick = Build.Child<VirtualJoystick>(root, "Joystick");
		stick.transform.position = new Vector3(700, 100, 0);
		CameraMovement movement = camera.AddComponent<CameraMovement>();
		movement.VJ = stick;
		root.SetActive(true);

		Input.mousePosition = new Vector3(50, 50, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		// A click on the portrait brings the camera over the player at (3, 0, 20): x 3, height 15
		// kept, and z 10, ten units short of the player.
		Assert.Equal(new Vector3(3, 15, 10), camera.transform.position);
		// Released so that later presses start from up.
		Input.SetMouseButton(0, false);

		// A press 100 px right of the stick's centre at (700, 100) reads as full right, 1; one
		// step moves the camera from x 3 to x 4.
		stick.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(800, 100) });
		Engine.Step();
		Assert.Equal(1, stick.Horizontal());
		Assert.True(CameraMovement.CameraIsMoving);
		Assert.Equal(4, camera.transform.position.x, 3);
		// A drag to 25 px right and 25 px up reads 0.5 on each axis, so the step adds 0.5 to x and
		// 0.5 to the height.
		stick.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(725, 125) });
		Engine.Step();
		Assert.Equal(0.5f, stick.Vertical());
		Assert.True(CameraMovement.CameraIsMoving);
		// Letting go returns the axes to 0, so the last step adds nothing: (4, 15, 10) + (0.5,
		// 0.5, 0) = (4.5, 15.5, 10).
		stick.OnPointerUp(null);
		Engine.Step();
		Assert.Equal(0, stick.Horizontal());
		Assert.Equal(new Vector3(4.5f, 15.5f, 10), camera.transform.position);

		RotatingCamera rotating = camera.AddComponent<RotatingCamera>();
		// From yaw 0 and height 15, these calls leave the camera at yaw 90° and height 30.
		rotating.RotateCamera(90);
		rotating.ZoomIn_ZoomOut(30);
		Assert.Equal(90, camera.transform.eulerAngles.y, 1);
		Assert.Equal(30, camera.transform.position.y);
	}

	[Fact]
	public void AClickMarksAnEnemyToKillOrDropsTheMarkerOnTheGround()
	{
		// Music at 1 turns sound effects on; the click below checks that one was played.
		PlayerPrefs.SetInt("Music", 1);
		GameObject root = Build.Root("Field");
		Build.Sounds(root);
		Camera camera = MainCamera(root);
		camera.transform.position = new Vector3(0, 20, 0);
		// The camera hangs 20 above the origin looking straight down, so screen points map onto
		// the ground plane.
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		// A ground box whose top is at y 0.
		Build.Box(Build.Child(root, "Ground"), new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		GameObject enemy = Build.Child(root, "Enemy", new Vector3(3, 0, 0));
		enemy.tag = "Enemy";
		// The enemy's box is 2 high, and the first click aims at its top point, (3, 2, 0).
		Build.Box(enemy, new Vector3(0, 1, 0), new Vector3(1, 2, 1));
		GameObject marker = Build.Child(root, "Marker");
		marker.AddComponent<Renderer>();
		Build.Child<SpriteRenderer>(marker, "Sprite");
		Build.Child<Animator>(marker, "Ring");
		TargetPositionAccordintToMous select = marker.AddComponent<TargetPositionAccordintToMous>();
		root.SetActive(true);
		Engine.Step();

		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(3, 2, 0));
		Input.SetMouseButton(0, true);
		Engine.Step();
		// The hit enemy is retagged KillThisEnemy, the marker is parented to it and turned red,
		// and the kill-selection flag is set.
		Assert.Equal("KillThisEnemy", enemy.tag);
		Assert.Same(enemy.transform, marker.transform.parent);
		Assert.Equal(Color.red, marker.GetComponent<Renderer>().material.color);
		Assert.True(TargetPositionAccordintToMous.EnemyIsSelectedToKill);
		Assert.Contains(AudioSource.PlayedAtPoint, clip => clip.name == "Attack" || clip.name == "EnemySpotted");

		// Released and stepped so the next press counts as new.
		Input.SetMouseButton(0, false);
		Engine.Step();
		// A click on bare ground at (−5, 0, 4) unparents the marker, places it there 0.01 above
		// the ground and turns it yellow.
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(-5, 0, 4));
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Null(marker.transform.parent);
		Assert.Equal(-5, marker.transform.position.x, 1);
		Assert.Equal(0.01f, marker.transform.position.y, 3);
		Assert.Equal(Color.yellow, marker.GetComponent<Renderer>().material.color);
		Assert.False(TargetPositionAccordintToMous.EnemyIsSelectedToKill);
	}

	[Fact]
	public void SoundEffectsPlayOnlyWithMusicOnAndTheActionSoundRepeats()
	{
		// Music at 2 counts as off: the click sound is not played.
		PlayerPrefs.SetInt("Music", 2);
		GameObject root = Build.Root("Sounds");
		SoundEffectsHelper sounds = Build.Sounds(root);
		root.AddComponent<ActionSoundScript>();
		root.SetActive(true);
		sounds.ButtonClickSoundEffect();
		Assert.Empty(AudioSource.PlayedAtPoint);

		PlayerPrefs.SetInt("Music", 1);
		// With music on, the action sound first plays between 4.9 and 5.1 s, and only once more in
		// the following 15 s.
		Engine.Run(4.9f);
		Assert.Empty(AudioSource.PlayedAtPoint);
		Engine.Run(0.2f);
		Assert.Equal(new[] { sounds.ActionSound }, AudioSource.PlayedAtPoint);
		Engine.Run(15);
		Assert.Equal(2, AudioSource.PlayedAtPoint.Count);
	}

	[Fact]
	public void BloodAndArrowsSpawnWhereTheyAreAsked()
	{
		GameObject root = Build.Root("Effects");
		GameObject blood = Build.Root("Blood");
		Build.Child(blood, "Drops");
		ParticleScript particles = root.AddComponent<ParticleScript>();
		particles.BloodEffect = blood;
		GameObject bow = Build.Child(root, "Bow", new Vector3(1, 1, 1));
		bow.transform.rotation = Quaternion.Euler(0, 45, 0);
		WeaponScript weapon = bow.AddComponent<WeaponScript>();
		weapon.Arrow = Build.Root("Arrow");
		root.SetActive(true);

		// Blood requested at (2, 0, 3) appears 2 higher, at (2, 2, 3), with its Drops child copied
		// along.
		ParticleScript.Instance.BloodEffectMethod(new Vector3(2, 0, 3));
		// The arrow takes the bow's position and its 45° yaw.
		weapon.RealeaseArrow();
		GameObject[] spawned = GameObject.FindGameObjectsWithTag("Untagged");
		GameObject copy = spawned.Single(g => g.name == "Blood(Clone)");
		Assert.Equal(new Vector3(2, 2, 3), copy.transform.position);
		Assert.Equal(1, copy.transform.childCount);
		GameObject arrow = spawned.Single(g => g.name == "Arrow(Clone)");
		Assert.Equal(bow.transform.position, arrow.transform.position);
		Assert.Equal(45, arrow.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void TyresFollowTheirModelAndMaterialsTakeTheirOwnTexture()
	{
		GameObject root = Build.Root("Vehicle");
		GameObject model = Build.Child(root, "ModelTyre", new Vector3(0, 2, 0));
		model.transform.rotation = Quaternion.Euler(30, 0, 0);
		TyreRotation car = Build.Child<TyreRotation>(root, "CarTyre");
		car.Tyre = model;
		TyreRotation truck = Build.Child(root, "TruckTyre", new Vector3(5, 0, 5)).AddComponent<TyreRotation>();
		truck.Tyre = model;
		truck.Truck = true;
		Material shared = new Material { name = "Paint" };
		Renderer body = Build.Child<Renderer>(root, "Body");
		body.sharedMaterial = shared;
		Build.Child<Renderer>(root, "Door").sharedMaterial = shared;
		ChangeTextureThroughScript paint = body.gameObject.AddComponent<ChangeTextureThroughScript>();
		paint.MainTex = new Texture { name = "Camouflage" };
		root.SetActive(true);
		Engine.Step();

		// The car tyre copies the model's 30° tilt. The truck tyre also takes the model's height
		// of 2 but keeps its own x and z of 5.
		Assert.Equal(30, car.transform.eulerAngles.x, 1);
		Assert.Equal(new Vector3(5, 2, 5), truck.transform.position);
		Assert.Equal(30, truck.transform.eulerAngles.x, 1);
		// Renderer.material gives the body its own material, so the texture lands there; the
		// shared Paint material, also on the door, gets none.
		Assert.Same(paint.MainTex, body.material.GetTexture("_MainTex"));
		Assert.Null(shared.GetTexture("_MainTex"));
	}

	[Fact]
	public void AnimatorHelpersHoldTheEnemysLeftHandAndAStatesFlag()
	{
		GameObject root = Build.Root("Enemy");
		Animator animator = root.AddComponent<Animator>();
		// Sets Crouch to true when its state starts and, with resetOnExit, clears it on leaving.
		EnableBool_AnimBehavior crouch = new EnableBool_AnimBehavior { boolName = "Crouch", status = true, resetOnExit = true };
		animator.AddState("Idle");
		animator.AddState("Crouched", crouch, 1);
		EnemyLefthandIk hand = root.AddComponent<EnemyLefthandIk>();
		hand.leftHandIkTarget = Build.Child(root, "Grip", new Vector3(0.2f, 1.3f, 0.5f)).transform;
		root.SetActive(true);
		Engine.Step();
		Assert.Equal(new Vector3(0.2f, 1.3f, 0.5f), animator.GetIKPosition(AvatarIKGoal.LeftHand));
		// The IK script puts the left hand at the grip with full weight.
		Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.LeftHand));

		animator.Play("Crouched");
		Assert.True(animator.GetBool("Crouch"));
		// 1.1 s after Crouched is played, the animator is back in Idle with Crouch cleared.
		Engine.Run(1.1f);
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
		Assert.False(animator.GetBool("Crouch"));
	}

	[Fact]
	public void AnEnemyAlongsideAComradeUpdatesTheGraphOncePerFiveSeconds()
	{
		GameObject root = Build.Root("Level");
		root.AddComponent<AstarPath>();
		// A box 40 long on layer 9, running 0.8 to the side of the enemy's path, so the enemy
		// stays alongside comrades all the way to its goal at z 40.
		GameObject comrades = Build.Child(root, "Comrades", new Vector3(0.8f, 0, 20));
		comrades.layer = 9;
		Build.Box(comrades, new Vector3(0, 1, 0), new Vector3(1, 2, 40));
		GameObject enemy = Build.Child(root, "Enemy");
		enemy.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		enemy.AddComponent<EnemyCollision>();
		enemy.AddComponent<MineBotAI>().target = Build.Child(root, "Goal", new Vector3(0, 0, 40)).transform;
		root.SetActive(true);

		// The first graph update comes within 1 s, with bounds of size (1, 2, 1). None follows by
		// 4.9 s and a second comes by 5.2 s, so updates come once per 5 s.
		Engine.Run(1);
		Assert.Single(AstarPath.active.UpdatedBounds);
		Assert.Equal(new Vector3(1, 2, 1), AstarPath.active.UpdatedBounds[0].size);
		Engine.Run(3.9f);
		Assert.Single(AstarPath.active.UpdatedBounds);
		Engine.Run(0.3f);
		Assert.Equal(2, AstarPath.active.UpdatedBounds.Count);
	}

	[Fact]
	public void ThePlayersKillRangeReportsEnemiesInsideIt()
	{
		GameObject root = Build.Root("Level");
		PlayerRangeToKill range = Build.Child<PlayerRangeToKill>(root, "Player");
		range.viewRadius = 5;
		// Bit 9 of the mask, the layer the enemy is put on below.
		range.targetMask = 1 << 9;
		GameObject enemy = Build.Child(root, "Enemy", new Vector3(0, 0, 8));
		enemy.tag = "Enemy";
		enemy.layer = 9;
		Build.Box(enemy, Vector3.zero, Vector3.one);
		// The Debug stub writes to Console, so standard output is captured to read the range
		// message.
		StringWriter console = new StringWriter();
		System.Console.SetOut(console);
		root.SetActive(true);
		Engine.Run(0.5f);
		// At 8 units, outside the radius of 5, nothing is logged; moved to 4, the message appears.
		Assert.DoesNotContain("bingoo", console.ToString());
		enemy.transform.position = new Vector3(0, 0, 4);
		Engine.Run(0.2f);
		// Standard output is restored before asserting, so later output does not go to the
		// StringWriter.
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("bingoo Enemy in range", console.ToString());
	}
}
