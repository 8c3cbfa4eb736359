/*
 * Static instance set in Awake, so the last one loaded wins. BloodEffectMethod spawns the
 * BloodEffect prefab unrotated, two units above the given point.
 */
using UnityEngine;

public class ParticleScript : MonoBehaviour {

	public static ParticleScript Instance;

	public	GameObject	BloodEffect;

	void Awake()
	{	
		Instance = this;
	}

	public	void BloodEffectMethod(Vector3 position)
	{
		position.y +=2f;
		instantiate(BloodEffect, position);
	}

	void instantiate (GameObject prefab, Vector3 position)
	{
		Instantiate (prefab, position, Quaternion.identity);
	}
}
