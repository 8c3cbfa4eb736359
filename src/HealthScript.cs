/*
 * Awake resets the static HeartIndex to -1, stores this object's direct children in hierarchy
 * order in the three-slot static Hearts array, then logs each one.
 */
using UnityEngine;

public class HealthScript : MonoBehaviour {

	public static Transform[] Hearts;
													
	public static int			HeartIndex = -1;

	void Awake()
	{
		HeartIndex = -1;

		Hearts = new Transform[3];

		int j = 0;
		foreach(Transform item in this.transform)
		{
			Hearts[j]	= item; 
			j++;
		}

		int k = 0;
		foreach(Transform item in this.transform)
		{
			print (Hearts[k].transform.gameObject);
			k++;
		}
	}
}
