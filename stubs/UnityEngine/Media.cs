// Stand-in for Unity's rendering, animation and audio components (UnityEngine: Camera, Renderer,
// SpriteRenderer, Material, Texture, Sprite, RenderSettings, GUIText, GUITexture, Animation, Animator,
// StateMachineBehaviour, AudioClip, AudioSource, AudioListener, ParticleSystem). Nothing is drawn or
// heard: they keep the state the scripts set, the camera projects, and the Animator runs its states.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A perspective camera; Camera.main is the enabled one tagged MainCamera.</summary>
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;

		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		float Aspect => (float)Screen.width / Screen.height;
		float TanHalf => (float)System.Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(l.x / (l.z * TanHalf * Aspect) * 0.5f + 0.5f, l.y / (l.z * TanHalf) * 0.5f + 0.5f, l.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v) => transform.position + transform.rotation *
			new Vector3((v.x - 0.5f) * 2 * TanHalf * Aspect * v.z, (v.y - 0.5f) * 2 * TanHalf * v.z, v.z);

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		/// <summary>
		/// The ray starts at the camera's position, while Unity's ScreenPointToRay starts it on the
		/// near clip plane.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position,
			ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, 1)) - transform.position);
	}

	public class Texture : Object { }

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; textures = new Dictionary<string, Texture>(source.textures); }
		public void SetTexture(string name, Texture texture) => textures[name] = texture;
		public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool ownMaterial;

		/// <summary>The renderer's own copy of its material, made on first use.</summary>
		public Material material
		{
			get
			{
				if (!ownMaterial) sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
				ownMaterial = true;
				return sharedMaterial;
			}
		}

		/// <summary>In Camera.main's view.</summary>
		public bool isVisible
		{
			get
			{
				// Only Camera.main and the transform's position count here, while Unity's
				// isVisible is true when the renderer's bounds are seen by any camera.
				Camera cam = Camera.main;
				if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
				Vector3 v = cam.WorldToViewportPoint(transform.position);
				return v.z > cam.nearClipPlane && v.z < cam.farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	/// <summary>Placed at its transform's viewport position plus pixelInset, in pixels.</summary>
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition) => new Rect(transform.position.x * Screen.width + pixelInset.x,
			transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
	}

	/// <summary>Legacy animation: the clip last played or blended is the one playing.</summary>
	public class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Any name plays, Play always returns true and Blend ignores targetWeight; Unity's Play
		/// returns false for a missing clip, and Unity's Blend keeps other clips playing.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public void Blend(string animation, float targetWeight) => playing = animation;
		public bool IsPlaying(string name) => playing == name;
	}

	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }

	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) => state == name;
	}

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	/// <summary>Parameters, one layer of states and the IK goals the scripts set. The host adds the
	/// states that carry behaviours or a length; the first added is the default state, to which a
	/// state returns when its length runs out. Play of any other name enters a plain state.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		readonly Dictionary<string, (float length, List<StateMachineBehaviour> behaviours)> states =
			new Dictionary<string, (float, List<StateMachineBehaviour>)>();
		readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
		readonly Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
		string defaultState, current;
		float stateTime;

		public void AddState(string name, StateMachineBehaviour behaviour = null, float length = 0)
		{
			if (!states.ContainsKey(name)) states[name] = (length, new List<StateMachineBehaviour>());
			if (behaviour != null) states[name].behaviours.Add(behaviour);
			if (defaultState == null) defaultState = current = name;
		}

		AnimatorStateInfo Info => new AnimatorStateInfo { state = current };
		List<StateMachineBehaviour> Behaviours(string state) =>
			state != null && states.TryGetValue(state, out var s) ? s.behaviours.ToList() : new List<StateMachineBehaviour>();

		public void Play(string stateName)
		{
			foreach (StateMachineBehaviour b in Behaviours(current)) b.OnStateExit(this, Info, 0);
			current = stateName;
			stateTime = 0;
			foreach (StateMachineBehaviour b in Behaviours(current)) b.OnStateEnter(this, Info, 0);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info;

		internal void Tick()
		{
			foreach (StateMachineBehaviour b in Behaviours(current)) b.OnStateUpdate(this, Info, 0);
			stateTime += Time.deltaTime;
			if (current != null && states.TryGetValue(current, out var s) && s.length > 0 && stateTime >= s.length) Play(defaultState);
		}

		public void SetBool(string name, bool value) => parameters[name] = value;
		/// <summary>
		/// Any parameter name can be set here, and an unset one reads as false or 0, whereas Unity
		/// warns for names its controller does not define.
		/// </summary>
		public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
		public void SetFloat(string name, float value) => parameters[name] = value;
		public float GetFloat(string name) => parameters.TryGetValue(name, out object v) ? (float)v : 0;

		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikWeights[goal] = value;
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position) => ikPositions[goal] = position;
		/// <summary>
		/// These rotation, hint and look-at setters store nothing; Unity applies them during the IK
		/// pass.
		/// </summary>
		public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }
		public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation) { }
		public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { }
		public void SetIKHintPosition(AvatarIKHint hint, Vector3 position) { }
		public void SetLookAtWeight(float weight) { }
		public void SetLookAtPosition(Vector3 position) { }
		public Vector3 GetIKPosition(AvatarIKGoal goal) => ikPositions.TryGetValue(goal, out Vector3 v) ? v : Vector3.zero;
		public float GetIKPositionWeight(AvatarIKGoal goal) => ikWeights.TryGetValue(goal, out float w) ? w : 0;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		/// <summary>The clips PlayClipAtPoint was asked to play, in order.</summary>
		public static readonly List<AudioClip> PlayedAtPoint = new List<AudioClip>();
		public AudioClip clip;
		public float spatialBlend;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true after Play, even with no clip, while Unity's turns false when the
		/// clip ends.
		/// </summary>
		public void Play() => isPlaying = true;
		/// <summary>
		/// Only records the clip; Unity creates a temporary object with an AudioSource at the
		/// position and plays it there.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) => PlayedAtPoint.Add(clip);
	}

	public class AudioListener : Behaviour { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}
}
