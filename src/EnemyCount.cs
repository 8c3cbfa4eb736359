/*
 * Shows the kill-all-enemies objective panel for 2 s and checks the listed objective objects. If
 * all of them are active in the hierarchy, it calls GameCompleteFunc 2 s later.
 */
using UnityEngine;

public class EnemyCount : MonoBehaviour {

	public int Counter;
	public GameObject ObjectiveKillAllEnemies;
	public static EnemyCount Instance;

	public bool KillAllEnemies;
	public GameObject[] AllObjectivesCompletes;

	// Use this for initialization
	void Start () {
		Instance = this;

		// Counts only direct children, read once at Start. For example, five child objects give
		// Counter = 5.
		Counter = transform.childCount;
	}


	public void ActiveObjectivePanel()
	{
		ObjectiveKillAllEnemies.transform.GetChild (0).gameObject.SetActive (true);
		ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive (true);
		Invoke ("DeactiveObjectivePanel",2f);
		// Completion is only checked when the panel is shown.
		LevelCompleteOrNot ();
	}

	void DeactiveObjectivePanel()
	{
		ObjectiveKillAllEnemies.transform.parent.parent.gameObject.SetActive (false);
	}

	public void LevelCompleteOrNot()
	{
		if (IsObjectivesComplete ()) {
			Invoke ("LevelComplete", 2f);
		}
	}

	bool IsObjectivesComplete()
	{

		// An empty array skips the loop and counts as complete.
		for(int i=0;i<AllObjectivesCompletes.Length;i++)
			{
				if (AllObjectivesCompletes [i].gameObject.activeInHierarchy == false)
				{
					print ("SOME ACTIVE");
					return false;

				}
			}
		

	
	return true;
}

	void LevelComplete()
	{
		GameOverAndCompleteHandler.Instance.GameCompleteFunc ();
	}
}
