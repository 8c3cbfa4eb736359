/*
 * Sizes a GUIText font once at Start from the screen width, using a divisor chosen by GameObject
 * name: size = 18 × width / divisor / 100. For example, at 1920 pixels "Victory" (divisor 7) gets
 * (int)(18 × 2.74) = 49.
 */
using UnityEngine;

public class GUITextSize : MonoBehaviour 
{
	float				difference;

	void Start()
	{
		if(this.gameObject.name == "Loading Text")
		{
			difference = Screen.width / 8f / 100f;
			
			GetComponent<GUIText>().fontSize = (int)(18 * difference); 
		}
		else if(this.gameObject.name == "Victory")
		{
			difference = Screen.width / 7f / 100f;
			
			GetComponent<GUIText>().fontSize = (int)(18 * difference); 
		}
		else if(this.gameObject.name == "Exit_Text")
		{
			difference = Screen.width / 4f / 100f;
			
			GetComponent<GUIText>().fontSize = (int)(18 * difference); 
		}
		else if(this.gameObject.name == "HowToMove")
		{
			difference = Screen.width / 5f / 100f;
			
			GetComponent<GUIText>().fontSize = (int)(18 * difference); 
		}
		else
		{
			difference = Screen.width / 8f / 100f;
			GetComponent<GUIText>().fontSize = (int)(18 * difference); 
		}
	}
}
