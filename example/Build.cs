using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What Unity's editor does for a scene: objects made inactive, the inspector's fields set, then
/// activated, so that each script wakes with its fields in place. Art is a named placeholder.
/// </summary>
public static class Build
{
	/// <summary>A scene root, inactive until the host activates it.</summary>
	public static GameObject Root(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3), bool active = true)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent.transform;
		g.transform.localPosition = localPosition;
		g.transform.localRotation = Quaternion.identity;
		g.SetActive(active);
		return g;
	}

	public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component =>
		Child(parent, name, Vector3.zero, active).AddComponent<T>();

	public static Image Image(GameObject parent, string name, Sprite sprite = null, bool active = true)
	{
		Image image = Child<Image>(parent, name, active);
		image.sprite = sprite;
		return image;
	}

	public static Sprite Sprite(string name) => new Sprite { name = name };

	public static Sprite[] Sprites(string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites[i] = Sprite(name + (i + 1));
		return sprites;
	}

	public static AudioClip Clip(string name) => new AudioClip { name = name };

	public static BoxCollider Box(GameObject g, Vector3 center, Vector3 size, bool trigger = false)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// The settings panel: SettingScript's toggles and SensitivityScript's sliders. It stays active
	/// and slides in and out, so both wake with the scene.
	/// </summary>
	public static SettingScript Settings(GameObject parent, GameObject fireButton)
	{
		GameObject panel = Child(parent, "SettingPanel");
		panel.AddComponent<Animation>();
		SettingScript settings = panel.AddComponent<SettingScript>();
		settings.SoundButton = Child<Toggle>(panel, "Sound").gameObject;
		settings.MusicButton = Child<Toggle>(panel, "Music").gameObject;
		settings.AutoTargetButton = Child<Toggle>(panel, "AutoTarget").gameObject;
		settings.TwoShoot = Child<Toggle>(panel, "TwoShoot").gameObject;
		settings.FireButton = fireButton;
		SensitivityScript sensitivity = panel.AddComponent<SensitivityScript>();
		sensitivity.AimObj = Child<Slider>(panel, "AimSensitivity").gameObject;
		sensitivity.CamObj = Child<Slider>(panel, "CameraSensitivity").gameObject;
		return settings;
	}

	/// <summary>The sound helper every menu and level holds, one clip per effect.</summary>
	public static SoundEffectsHelper Sounds(GameObject parent)
	{
		SoundEffectsHelper sounds = Child<SoundEffectsHelper>(parent, "SoundEffects");
		sounds.ButtonClick = Clip("ButtonClick");
		sounds.PlayerDieSound = Clip("PlayerDie");
		sounds.Victory = Clip("Victory");
		sounds.ActionSound = Clip("Action");
		sounds.Attack = Clip("Attack");
		sounds.EnemySpotted = Clip("EnemySpotted");
		return sounds;
	}
}
