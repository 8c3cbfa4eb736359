using UnityEngine;

/// <summary>
/// The dialogue camera: each line of dialogue after the first moves it to its next position.
/// </summary>
public class CameraPositioningAccordingToDialogue : MonoBehaviour {

	public Transform[] Positions;

	int Index;

	public void NextPosition () {
		Index++;
		transform.position = Positions [Index].position;
		transform.rotation = Positions [Index].rotation;
	}
}
