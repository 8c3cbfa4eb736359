/*
 * Drives a weapon-selection screen over five weapons, showing one entry of Weapon and of
 * WeaponInHand and pointing the left-hand IK target at the matching WeaponIk transform. The static
 * CounterForWeapon (0 to 4) is the shared position: Awake seeds it from level-completion flags in
 * PlayerPrefs, NextButton and PreviousButton step it with wraparound, WeaponInfo reads it each
 * frame to animate fill bars, and SelectButton turns it into a one-based WeaponSelectedIndex
 * before LoadLevelFunc leaves the screen. Every step goes through one WeaponNActive method, so the
 * three arrays need five elements and WeaponSelectionIK.Instance must be assigned first.
 */
using UnityEngine;

public class Button_Which_Show_Weapon_OneByOne : MonoBehaviour {


/// <summary>
/// Parallel arrays indexed by CounterForWeapon: element i of each belongs to the same weapon, so
/// reordering one array without the others shows mismatched models and IK targets.
/// </summary>
public GameObject[] Weapon;
public GameObject[] WeaponInHand;
public GameObject[] WeaponIk;
public GameObject Loading;
public GameObject PlayerWeaponHolder;
	/// <summary>
	/// Set to the same value as CounterForWeapon on every path here; being static, other scripts
	/// can read it without a reference to this component.
	/// </summary>
	public static int CarSelectedIndex ;
	/// <summary>
	/// Must carry a UI Text component; NextButton writes the required level into it and hides it
	/// again for unlocked weapons.
	/// </summary>
	public GameObject LockText;

	/// <summary>
	/// Static so WeaponInfo can read the current weapon without a reference; valid values are 0 to
	/// 4, one per weapon slot.
	/// </summary>
	public static int CounterForWeapon = 0;
	/// <summary>
	/// Resets the selection, then tests the unlock flags in ascending order; each matching test
	/// overwrites the previous one, so the last flag set wins. Example: Level2Completed and
	/// Level4Completed set to 1 but Level6Completed unset leaves counter 2 with weapon three shown.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so with no saved flags the screen stays on
	/// weapon one.
	/// </summary>
	void Awake () {


		LockText.gameObject.SetActive (false);
		CounterForWeapon = 0;




		if (CounterForWeapon == 0) {

				CarSelectedIndex = 0;
			Weapon1Active ();

		}
		if (PlayerPrefs.GetInt ("Level2Completed") == 1) {

			CounterForWeapon = 1;
			CarSelectedIndex = 1;

			Weapon2Active ();	
		} 
		if (PlayerPrefs.GetInt ("Level4Completed") == 1) {

			CounterForWeapon = 2;
			CarSelectedIndex = 2;
			Weapon3Active ();	
		} 
		if (PlayerPrefs.GetInt ("Level6Completed") == 1) {
		
			CounterForWeapon = 3;
			CarSelectedIndex = 3;

			Weapon4Active ();	
		} 
	
		// Any one of the three level flags being 1 is enough to unlock the fifth weapon.
		if (PlayerPrefs.GetInt ("Level8Completed") == 1 || PlayerPrefs.GetInt ("Level9Completed") == 1|| PlayerPrefs.GetInt ("Level10Completed") == 1) {
			
			CounterForWeapon = 4;
			CarSelectedIndex = 4;
			Weapon5Active ();	
		} 

	}

	/// <summary>
	/// Confirms the current weapon only if its unlock flag is set; for a locked weapon nothing
	/// happens, with no sound or message. Weapon one needs no flag.
	/// </summary>
	public void SelectButton(){

		if(CounterForWeapon==0)
		{

			// The stored index is one-based: counter 0 saves 1, and counter 4 saves 5.
			PlayerPrefs.SetInt("WeaponSelectedIndex",1);
			LoadLevelFunc ();	
		}

		else if(CounterForWeapon==1)
		{

			if (PlayerPrefs.GetInt ("Level2Completed") == 1) {
				PlayerPrefs.SetInt("WeaponSelectedIndex",2);
				LoadLevelFunc ();	
			} 

		}
	else if(CounterForWeapon==2)
		{
			if (PlayerPrefs.GetInt ("Level4Completed") == 1) {
				PlayerPrefs.SetInt("WeaponSelectedIndex",3);
				LoadLevelFunc ();	
		} 



		}
		else if(CounterForWeapon==3)
		{
			if (PlayerPrefs.GetInt ("Level6Completed") == 1) {
				PlayerPrefs.SetInt("WeaponSelectedIndex",4);
				LoadLevelFunc ();	
			}
		

		}
		else if(CounterForWeapon==4)
		{
			if (PlayerPrefs.GetInt ("Level8Completed") == 1 || PlayerPrefs.GetInt ("Level9Completed") == 1|| PlayerPrefs.GetInt ("Level10Completed") == 1) {
				PlayerPrefs.SetInt("WeaponSelectedIndex",5);
				LoadLevelFunc ();	
			} 
		

		}


	}
	/// <summary>
	/// Steps forward with wraparound, shows the new weapon and, for weapons two to five, shows
	/// LockText with the required level when the matching flag is missing.
	/// </summary>
	public void NextButton()
	{
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		// Clearing both latches lets WeaponInfo's bars move in either direction toward the new
		// weapon's values; while either stays set, bars cannot move the other way.
		WeaponInfo.Up = false;
		WeaponInfo.Down = false;
		// Wraps 4 back to 0, so pressing Next five times returns to the starting weapon.
		if (CounterForWeapon < 4)
			CounterForWeapon++;
		else
			CounterForWeapon = 0;


		if (CounterForWeapon == 0) {

			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 0;
			Weapon1Active ();
			LockText.gameObject.SetActive (false);
		}

		else if(CounterForWeapon==1)
		{


			LockText.gameObject.SetActive (false);

			CarSelectedIndex = 1;
			Weapon2Active ();

			// The label says level 3 because the unlock flag is Level2Completed; the same
			// off-by-one pattern applies to levels 5, 7 and 9 below.
			if (PlayerPrefs.GetInt ("Level2Completed")!= 1) {
				LockText.gameObject.SetActive (true);
				LockText.GetComponent <UnityEngine.UI.Text>().text = "UNLOCK AT LEVEL 3"	;
	
			} 
			else
			{
				LockText.gameObject.SetActive (false);

			}

		}
		else if(CounterForWeapon==2)
		{

			LockText.gameObject.SetActive (false);
			CarSelectedIndex =2;
			Weapon3Active ();
			if (PlayerPrefs.GetInt ("Level4Completed") !=  1) {
				LockText.gameObject.SetActive (true);
				LockText.GetComponent <UnityEngine.UI.Text>().text = "UNLOCK AT LEVEL 5"	;
				
			}
			else
			{
				LockText.gameObject.SetActive (false);
				
			}
		}
		else if(CounterForWeapon==3)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 3;
			Weapon4Active ();
			if (PlayerPrefs.GetInt ("Level6Completed") != 1) {
				LockText.gameObject.SetActive (true);
				LockText.GetComponent <UnityEngine.UI.Text>().text = "UNLOCK AT LEVEL 7"	;
				
			}
			else
			{
				LockText.gameObject.SetActive (false);
				
			}

		}
		else if(CounterForWeapon==4)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 4;
			Weapon5Active ();
			// The same test as Awake and SelectButton: levels 8, 9 or 10 unlock weapon five.
			if (PlayerPrefs.GetInt ("Level8Completed") != 1 && PlayerPrefs.GetInt ("Level9Completed") != 1 && PlayerPrefs.GetInt ("Level10Completed") != 1) {
				LockText.gameObject.SetActive (true);
				LockText.GetComponent <UnityEngine.UI.Text>().text = "UNLOCK AT LEVEL 9"	;
				
			}
			else
			{
				LockText.gameObject.SetActive (false);
				
			}
		}
	}

	/// <summary>
	/// Steps backward with wraparound, 0 going to 4, shows the new weapon, and clears the same bar
	/// latches as NextButton.
	/// </summary>
	public void PreviousButton(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();
		WeaponInfo.Up = false;
		WeaponInfo.Down = false;
		if (CounterForWeapon > 0)
			CounterForWeapon--;
		else
			CounterForWeapon = 4;
		
		if (CounterForWeapon == 0) {
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 0;
			Weapon1Active ();	
		}

		else if(CounterForWeapon==1)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 1;
			Weapon2Active ();	
	
		}

		else if(CounterForWeapon==2)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 2;
			Weapon3Active ();	
				
		}
		else if(CounterForWeapon==3)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 3;
			Weapon4Active ();	
			
		}
		else if(CounterForWeapon==4)
		{
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 4;
			Weapon5Active ();	
			
		}


		else {
			LockText.gameObject.SetActive (false);
			CarSelectedIndex = 0;
			Weapon1Active ();	
			
		}
	}



	/// <summary>
	/// Leaves the selection screen: hides the holder and all weapon models, shows Loading, and
	/// hides the WeaponSelection panel before branching on FirstTime. It needs
	/// CanvasPanelHandler.Instance and SoundEffectsHelper.Instance to be assigned.
	/// </summary>
	void LoadLevelFunc(){


		PlayerWeaponHolder.gameObject.SetActive (false);
		SoundEffectsHelper.Instance.ButtonClickSoundEffect ();	
		Weapon [0].gameObject.transform.gameObject.SetActive (false);
			Weapon [1].gameObject.transform.gameObject.SetActive (false);
			Weapon [2].gameObject.transform.gameObject.SetActive (false);
			Weapon [3].gameObject.transform.gameObject.SetActive (false);
		Weapon [4].gameObject.transform.gameObject.SetActive (false);


		WeaponInHand [0].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [1].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [2].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [3].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [4].gameObject.transform.gameObject.SetActive (false);
		Loading.gameObject.SetActive (true);

		CanvasPanelHandler.Instance.WeaponSelection.gameObject.SetActive(false);
		// A FirstTime value of 0, which GetInt also returns when the key was never saved, opens
		// the DifficultyLevel panel instead of loading; any other value loads the scene named
		// Level straight away.
		if (PlayerPrefs.GetInt ("FirstTime") == 0) {

			CanvasPanelHandler.Instance.DifficultyLevel.gameObject.SetActive (true);
		} else {
				print("ELSEEEEEEEE");
			Loading.gameObject.SetActive(true);
			Application.LoadLevel("Level");
		}
	}

	/// <summary>
	/// Each WeaponNActive method activates element N-1 of Weapon and WeaponInHand, deactivates the
	/// other four of each, and hands WeaponIk[N-1] to the IK component; an array shorter than five
	/// throws IndexOutOfRangeException.
	/// </summary>
	void Weapon1Active (){
		Weapon [0].gameObject.transform.gameObject.SetActive (true);

		Weapon [1].gameObject.transform.gameObject.SetActive (false);
		Weapon [2].gameObject.transform.gameObject.SetActive (false);
		Weapon [3].gameObject.transform.gameObject.SetActive (false);
		Weapon [4].gameObject.transform.gameObject.SetActive (false);


		WeaponInHand [0].gameObject.transform.gameObject.SetActive (true);

		WeaponInHand [1].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [2].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [3].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [4].gameObject.transform.gameObject.SetActive (false);
		// WeaponSelectionIK reads this transform in OnAnimatorIK, so the left hand follows the new
		// weapon from the next IK pass.
		WeaponSelectionIK.Instance.leftHandIkTarget = WeaponIk [0].gameObject.transform;

	}
	void Weapon2Active (){
		Weapon [1].gameObject.transform.gameObject.SetActive (true);

		Weapon [0].gameObject.transform.gameObject.SetActive (false);
		Weapon [2].gameObject.transform.gameObject.SetActive (false);
		Weapon [3].gameObject.transform.gameObject.SetActive (false);
		Weapon [4].gameObject.transform.gameObject.SetActive (false);



		WeaponInHand [1].gameObject.transform.gameObject.SetActive (true);

		WeaponInHand [0].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [2].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [3].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [4].gameObject.transform.gameObject.SetActive (false);
		WeaponSelectionIK.Instance.leftHandIkTarget = WeaponIk [1].gameObject.transform;
	}
	void Weapon3Active (){
		Weapon [2].gameObject.transform.gameObject.SetActive (true);

		Weapon [1].gameObject.transform.gameObject.SetActive (false);
		Weapon [0].gameObject.transform.gameObject.SetActive (false);
		Weapon [3].gameObject.transform.gameObject.SetActive (false);
		Weapon [4].gameObject.transform.gameObject.SetActive (false);


		WeaponInHand [2].gameObject.transform.gameObject.SetActive (true);

		WeaponInHand [1].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [0].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [3].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [4].gameObject.transform.gameObject.SetActive (false);

		WeaponSelectionIK.Instance.leftHandIkTarget = WeaponIk [2].gameObject.transform;
	}
	void Weapon4Active (){
		Weapon [3].gameObject.transform.gameObject.SetActive (true);

		Weapon [2].gameObject.transform.gameObject.SetActive (false);
		Weapon [1].gameObject.transform.gameObject.SetActive (false);
		Weapon [0].gameObject.transform.gameObject.SetActive (false);
		Weapon [4].gameObject.transform.gameObject.SetActive (false);


		WeaponInHand [3].gameObject.transform.gameObject.SetActive (true);

		WeaponInHand [2].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [1].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [0].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [4].gameObject.transform.gameObject.SetActive (false);
		WeaponSelectionIK.Instance.leftHandIkTarget = WeaponIk [3].gameObject.transform;
	}
	void Weapon5Active (){
		Weapon [4].gameObject.transform.gameObject.SetActive (true);

		Weapon [2].gameObject.transform.gameObject.SetActive (false);
		Weapon [1].gameObject.transform.gameObject.SetActive (false);
		Weapon [0].gameObject.transform.gameObject.SetActive (false);
		Weapon [3].gameObject.transform.gameObject.SetActive (false);


		WeaponInHand [4].gameObject.transform.gameObject.SetActive (true);

		WeaponInHand [2].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [1].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [0].gameObject.transform.gameObject.SetActive (false);
		WeaponInHand [3].gameObject.transform.gameObject.SetActive (false);
		WeaponSelectionIK.Instance.leftHandIkTarget = WeaponIk [4].gameObject.transform;
	}
}
