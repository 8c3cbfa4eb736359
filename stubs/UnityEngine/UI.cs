// Stand-in for Unity's UI (UnityEngine.UI: Image, Text, Slider, Toggle, Canvas), its pointer events
// (UnityEngine.EventSystems) and the UnityEngine.SocialPlatforms namespace. Widgets keep the values
// the scripts and the host set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public Transform rectTransform => transform;
	}

	public class Image : Graphic
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Canvas : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform { }
}
