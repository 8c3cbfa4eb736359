/*
 * Holds a Gun reference and an EnemyCanStealth flag, which is true by default.
 */
using UnityEngine;

public class EnemyBack : MonoBehaviour {

	public GameObject Gun;

	public bool EnemyCanStealth = true;

}
