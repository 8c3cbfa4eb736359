using UnityEngine.UI;
using UnityEngine;


public class TimeManager : MonoBehaviour 
{
	public static TimeManager instance; //Making this class Singleton

    private float myDelta; //this deltaTime will be attached to the object of which the timeScale have to be changed 
    								// example: ball bouning slowly on ground when the player press space and shoots the bullet

    private float myFixedDelta;

	//setting the default to 1 in case the visual scripting didn't set it
	public float myTimeScale = 1.0f;

	/// <summary>
	/// Overrides any Inspector value on start.
	/// </summary>
	void Start()
	{
		myTimeScale = 1.0f;
	}

	void Update()
	{
		// This is a scale, not seconds: timeScale 1 and myTimeScale 0.5 give 0.5.
		myDelta = Time.timeScale * myTimeScale;
	}

	void FixedUpdate()
	{
		// Example: fixedDeltaTime 0.02 with myTimeScale 0.5 gives 0.01.
		myFixedDelta = Time.fixedDeltaTime * myTimeScale;
	}

	public float GetDelta()
	{
		return myDelta;
	}

	public float GetFixDelta()
	{
		return myFixedDelta;
	}

	public static TimeManager GetInstance() 
	{
		return instance;
	}
	void Awake() //Just making this class Singleton
	{
		// The last instance to wake becomes the shared one.
		instance = this;
    }
}
