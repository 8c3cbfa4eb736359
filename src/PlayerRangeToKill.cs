/*
 * Every 0.2 seconds after Start, finds colliders in targetMask within viewRadius and logs a
 * message for each one tagged Enemy; it changes no state.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerRangeToKill : MonoBehaviour {

	public float							viewRadius;

	public	LayerMask 						targetMask;

	void Start()
	{
		StartCoroutine ("EnemyInsideRadiusDelay", 0.2f);
	}
	
	 System.Collections.IEnumerator EnemyInsideRadiusDelay(float delay)
	{
		while(true)
		{
			yield return new WaitForSeconds(delay);

			EnemyInsideRadius();
		}
	}
	void EnemyInsideRadius()
	{
		Collider[] targetsInViewRadius = Physics.OverlapSphere (transform.position, viewRadius, targetMask);
		
		for(int i = 0; i < targetsInViewRadius.Length; i++)
		{
		Transform target = targetsInViewRadius[i].transform;

			if(target.gameObject.tag == "Enemy")
			{
				print ("bingoo Enemy in range");
			}
		}
	}

}
