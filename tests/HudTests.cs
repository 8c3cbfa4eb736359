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
		lines.ObjectWhichYouWantToDisable = new[] { hud, miniMap };
		root.SetActive(true);
		Text text = lines.TextObj.GetComponent<Text>();

		Assert.False(hud.activeSelf);
		Assert.False(miniMap.GetComponent<Canvas>().enabled);
		Assert.True(lines.ImageObj.GetComponent<Animation>().IsPlaying("ImageOn"));
		Engine.Run(0.3f);
		Assert.Equal(new[] { "Find the radio" }, Crosstales.RTVoice.Speaker.Spoken);
		Engine.Run(0.8f);
		Assert.Equal("Find the", text.text);
		Engine.Run(1);
		Assert.Equal("Find the radio", text.text);

		lines.NextButton();
		Assert.Equal(shots.Positions[1].position, camera.transform.position);
		Assert.True(lines.ImageObj.GetComponent<Animation>().IsPlaying("ImageOff"));
		Assert.Equal("Then call for help now", Crosstales.RTVoice.Speaker.Spoken[1]);
		Engine.Run(1.1f);
		Assert.Equal("Then call", text.text);
		Assert.Same(lines.OkTexture, lines.NextButtonObj.GetComponent<Image>().sprite);
		Engine.Run(2);
		Assert.Equal("Then call for help now", text.text);

		lines.NextButton();
		Assert.False(root.activeSelf);
		Assert.True(hud.activeSelf);
		Assert.True(miniMap.GetComponent<Canvas>().enabled);
	}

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
		Assert.Equal(new Vector3(400, 300, 10), indicator.OnScreenSprite.rectTransform.position);

		target.transform.position = new Vector3(8.5f, 0, 10);
		Engine.Step();
		Assert.True(indicator.OffScreenSprite.gameObject.activeSelf);
		Assert.Equal(new Vector3(790, 300, 0), indicator.OffScreenSprite.rectTransform.position);

		target.transform.position = new Vector3(-3, 6.5f, 10);
		Engine.Step();
		Vector3 pinned = indicator.OffScreenSprite.rectTransform.position;
		Assert.Equal(590, pinned.y);
		Assert.Equal(244, pinned.x, 0);
		Assert.Equal(90, indicator.OffScreenSprite.rectTransform.eulerAngles.z, 1);
	}

	[Fact]
	public void TheArrowShowsOnlyForATargetInFrontButOutOfView()
	{
		GameObject root = Build.Root("Hud");
		MainCamera(root);
		ArrowTest arrow = Build.Child<Renderer>(root, "Arrow").gameObject.AddComponent<ArrowTest>();
		arrow.goTarget = Build.Child(root, "Target", new Vector3(0, 0, 10));
		root.SetActive(true);
		Engine.Step();
		Assert.False(arrow.GetComponent<Renderer>().enabled);

		arrow.goTarget.transform.position = new Vector3(20, 0, 10);
		Engine.Step();
		Assert.True(arrow.GetComponent<Renderer>().enabled);
		Assert.Equal(270, arrow.transform.localEulerAngles.z, 1);
		Assert.Equal(0.31f, arrow.transform.position.z, 2);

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
		Assert.Equal(0, arrow.material.color.a);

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

		Assert.Equal(new[] { 18, 20, 36, 28, 18 }, root.GetComponentsInChildren<GUIText>().Select(t => t.fontSize));
		Assert.False(platform.MobileControles[0].gameObject.activeSelf);
		Assert.False(PlatformController.MobileRef);
		Assert.Equal("Heart2", HealthScript.Hearts[2].name);
		Assert.Same(time, TimeManager.GetInstance());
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
		Assert.Equal(new Vector3(3, 15, 10), camera.transform.position);
		Input.SetMouseButton(0, false);

		stick.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(800, 100) });
		Engine.Step();
		Assert.Equal(1, stick.Horizontal());
		Assert.False(CameraMovement.CameraIsMoving);
		Assert.Equal(4, camera.transform.position.x, 3);
		stick.OnDrag(new UnityEngine.EventSystems.PointerEventData { position = new Vector2(725, 125) });
		Engine.Step();
		Assert.Equal(0.5f, stick.Vertical());
		Assert.True(CameraMovement.CameraIsMoving);
		stick.OnPointerUp(null);
		Engine.Step();
		Assert.Equal(0, stick.Horizontal());
		Assert.Equal(new Vector3(4.5f, 15.5f, 10), camera.transform.position);

		RotatingCamera rotating = camera.AddComponent<RotatingCamera>();
		rotating.RotateCamera(90);
		rotating.ZoomIn_ZoomOut(30);
		Assert.Equal(90, camera.transform.eulerAngles.y, 1);
		Assert.Equal(30, camera.transform.position.y);
	}

	[Fact]
	public void AClickMarksAnEnemyToKillOrDropsTheMarkerOnTheGround()
	{
		PlayerPrefs.SetInt("Music", 1);
		GameObject root = Build.Root("Field");
		Build.Sounds(root);
		Camera camera = MainCamera(root);
		camera.transform.position = new Vector3(0, 20, 0);
		camera.transform.rotation = Quaternion.Euler(90, 0, 0);
		Build.Box(Build.Child(root, "Ground"), new Vector3(0, -0.5f, 0), new Vector3(100, 1, 100));
		GameObject enemy = Build.Child(root, "Enemy", new Vector3(3, 0, 0));
		enemy.tag = "Enemy";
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
		Assert.Equal("KillThisEnemy", enemy.tag);
		Assert.Same(enemy.transform, marker.transform.parent);
		Assert.Equal(Color.red, marker.GetComponent<Renderer>().material.color);
		Assert.True(TargetPositionAccordintToMous.EnemyIsSelectedToKill);
		Assert.Contains(AudioSource.PlayedAtPoint, clip => clip.name == "Attack" || clip.name == "EnemySpotted");

		Input.SetMouseButton(0, false);
		Engine.Step();
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(-5, 0, 4));
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Null(marker.transform.parent);
		Assert.Equal(-5, marker.transform.position.x, 1);
		Assert.Equal(0.01f, marker.transform.position.y, 3);
		Assert.Equal(Color.yellow, marker.GetComponent<Renderer>().material.color);
		Assert.False(TargetPositionAccordintToMous.EnemyIsSelectedToKill);
	}
}
