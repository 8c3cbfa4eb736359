// Stand-ins for CnControls' input manager (the stand-in Input's buttons), Crosstales RTVoice's
// Speaker (records and logs the text instead of speaking it) and the minimap's bl_MiniMapItem (an
// icon that removes its object).
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static bool GetButtonDown(string name) => Input.GetButtonDown(name);
		public static bool GetButtonUp(string name) => Input.GetButtonUp(name);
	}
}

namespace Crosstales.RTVoice
{
	public static class Speaker
	{
		public static readonly List<string> Spoken = new List<string>();

		public static void Speak(string text, AudioSource source)
		{
			Spoken.Add(text);
			Debug.Log("Speaker: " + text);
		}
	}
}

public class bl_MiniMapItem : MonoBehaviour
{
	public void DestroyItem(bool immediate) => Destroy(gameObject);
}
