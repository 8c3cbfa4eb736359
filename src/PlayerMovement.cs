using UnityEngine;

/// <summary>
/// Moves the player over the ground relative to the camera, at walkSpeed in walk mode and runSpeed
/// otherwise, turned the way it moves, or toward the look point while it aims.
/// </summary>
public class PlayerMovement : MonoBehaviour {

	public float runSpeed = 6;
	public float walkSpeed = 2;

	StateManager states;
	InputHandler inputHandler;

	void Start () {
		states = GetComponent<StateManager> ();
		inputHandler = GetComponent<InputHandler> ();
	}

	void Update () {
		Vector3 forward = Camera.main.transform.forward;
		Vector3 right = Camera.main.transform.right;
		forward.y = 0;
		right.y = 0;

		Vector3 direction = forward.normalized * inputHandler.vertical + right.normalized * inputHandler.horizontal;
		if (direction.magnitude > 1)
			direction = direction.normalized;

		float speed = states.walk ? walkSpeed : runSpeed;
		transform.position += direction * speed * Time.deltaTime;

		// While aiming the body faces the look point, as the shots leave from the weapon it holds.
		if (states.aiming) {
			Vector3 aim = states.lookHitPosition - transform.position;
			aim.y = 0;
			if (aim.magnitude > 0)
				transform.rotation = Quaternion.LookRotation (aim);
		} else if (direction.magnitude > 0)
			transform.rotation = Quaternion.LookRotation (direction);
	}
}
