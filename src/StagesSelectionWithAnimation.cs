/*
 * Runs a stage picker in which two image buttons take turns as the visible, centered card. On each
 * Previous or Next press, the button that is off center gets the target stage's sprite, number
 * sprite and lock state, and then Animation clips slide the two buttons past each other. The
 * static Counter holds the selected stage index. Start seeds it from the PlayerPrefs completion
 * flags and sets which arrows are visible. FirstButtonAtCenter must still name the currently
 * centered button when LevelButtonHandling runs, so each press updates it only afterwards.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

/// <summary>
/// Each stage button needs an Image and an Animation component holding the clips CenterToLeft,
/// RightToCenter, CenterToRight and LeftToCenter. Child 0 holds the stage number Image, and child 1
/// is the lock overlay, which is shown when the stage is locked.
/// </summary>
public class StagesSelectionWithAnimation : MonoBehaviour {

	public GameObject FirstButton;
	public GameObject SecondButton;
	/// <summary>
	/// Indexed by Counter. Its Length fixes the last index Next can reach, and StagesNumberTextures
	/// is read at the same index, so it needs at least as many entries.
	/// </summary>
	public Sprite[] StagesTextures;
	public Sprite[] StagesNumberTextures;
	public GameObject PreviousButton;
	public GameObject NextButton;
	/// <summary>
	/// True while FirstButton is the centered card, and it picks which button plays which clip.
	/// Every press flips it together with FirstButtonAtCenter, so the two always end a press with
	/// the same value.
	/// </summary>
	private bool Formation = true;
	private bool FirstButtonAtCenter = true;
    /// <summary>
    /// Static, so it is shared by every instance and kept across scene loads. Start overwrites it,
    /// though, so an earlier selection is not restored.
    /// </summary>
    public static int Counter = 0;
    public Sprite S;

    // Use this for initialization
    void Start () {

        // Must run before the arrow checks below because it is what sets Counter.
        StartFocusOnLevelNewlyActivated();

        // Index 0 has no earlier stage, so Previous is hidden.
        if (Counter == 0)
        {
            PreviousButton.gameObject.SetActive(false);
            NextButton.gameObject.SetActive(true);
        }

        // Both checks can fire. With one texture, Counter 0 first hides Previous, then this branch
        // hides Next and shows Previous again, so Previous ends up visible. When neither check
        // fires, the arrows keep the state they have in the scene.
        if (Counter == StagesTextures.Length-1)
        {
            NextButton.gameObject.SetActive(false);
            PreviousButton.gameObject.SetActive(true);
        }
    }

    public void PreviousButtonFunc(){
		// Fades both arrows out for one second while the cards slide.
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		DeactiveButton ();
		Counter--;

		// Anything below 1 is clamped to 0. Going from 1 to 0 lands on the first stage, so
		// Previous is hidden there.
		if (Counter < 1) {
            Counter = 0;
            PreviousButton.gameObject.SetActive (false);
			NextButton.gameObject.SetActive (true);
		}
		else {		
			PreviousButton.gameObject.SetActive (true);
			NextButton.gameObject.SetActive (true);
		}

		// Called before the Formation block flips FirstButtonAtCenter. The new stage therefore
		// goes onto the button that is off center, which is the one about to slide in.
		LevelButtonHandling (Counter);

		// Going back, the incoming card enters from the right and the centered card leaves to the
		// left. Which button plays which clip depends on Formation.
		if (Formation) {
            FirstButtonAtCenter = false;
			FirstButton.GetComponent<Animation> ().Play ("CenterToLeft");
			SecondButton.GetComponent<Animation> ().Play ("RightToCenter");
			Formation = false;
		} 
		else {
            FirstButtonAtCenter = true;
            SecondButton.GetComponent<Animation> ().Play ("CenterToLeft");
			FirstButton.GetComponent<Animation> ().Play ("RightToCenter");
			Formation = true;
		}
	}

	public void NextButtonFunc(){
		SoundEffectsHelper.Instance.ButtonClickSoundEffect();
		DeactiveButton ();
		Counter++;

		// Example with 10 textures: Counter 8 becomes 9, which is at least 9, so it stays 9 and
		// Next is hidden. Any overshoot is also pulled back to the last index.
		if (Counter >= StagesTextures.Length-1) {
            Counter = StagesTextures.Length-1;
			NextButton.gameObject.SetActive (false);
			PreviousButton.gameObject.SetActive (true);
		}
		else {
			NextButton.gameObject.SetActive (true);
			PreviousButton.gameObject.SetActive (true);
		}

		// Writes the new index to the Unity console.
		print (Counter);
		LevelButtonHandling (Counter);

		// Mirror of PreviousButtonFunc: the incoming card enters from the left and the centered
		// card leaves to the right.
		if (!Formation) {
            FirstButtonAtCenter = true;
            SecondButton.GetComponent<Animation> ().Play ("CenterToRight");
			FirstButton.GetComponent<Animation> ().Play ("LeftToCenter");
			Formation = true;
		} 
		else {
            FirstButtonAtCenter = false;
            FirstButton.GetComponent<Animation> ().Play ("CenterToRight");
			SecondButton.GetComponent<Animation> ().Play ("LeftToCenter");
			Formation = false;
		}
	}

    /// <summary>
    /// Sets the lock overlay first, then the stage and number sprites. All three go onto the button
    /// that FirstButtonAtCenter marks as not centered.
    /// </summary>
    private void LevelButtonHandling(int counter){

        LockUnlockHandling(counter);

        if (FirstButtonAtCenter)
        {
            SecondButton.GetComponent<Image>().sprite = StagesTextures[counter];
            SecondButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[counter];
        }
        else
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[counter];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[counter];
        }
    }

    /// <summary>
    /// Index 0 is always unlocked. Index k from 1 to 9 is unlocked only when PlayerPrefs key
    /// "Level{k}Completed" is 1, and a missing key reads as 0, so that stage stays locked. Example:
    /// counter 3 with Level3Completed set to 1 hides the overlay. For an index above 9 no branch
    /// matches, and the overlay keeps whatever state it last had.
    /// </summary>
    private void LockUnlockHandling(int counter)
    {
        if (counter == 0)
        {
            if (FirstButtonAtCenter)
                SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
            else
                FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
        }
        else if (counter == 1)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level1Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level1Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 2)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level2Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level2Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 3)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level3Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level3Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 4)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level4Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level4Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 5)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level5Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level5Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 6)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level6Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level6Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 7)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level7Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level7Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 8)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level8Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level8Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
        else if (counter == 9)
        {
            if (FirstButtonAtCenter)
            {
                if (PlayerPrefs.GetInt("Level9Completed") == 1)
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    SecondButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("Level9Completed") == 1)
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
                else
                    FirstButton.transform.GetChild(1).transform.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Shows on FirstButton the highest index whose completion flag is 1. The flags are checked in
    /// rising order and each match overwrites the last, so gaps are ignored: with Level1 and Level3
    /// set but Level2 not, Counter ends at 3. Any set flag up to Level9 indexes both sprite arrays,
    /// so they need an entry at that index.
    /// </summary>
    private void StartFocusOnLevelNewlyActivated()
    {
        FirstButton.GetComponent<Image>().sprite = StagesTextures[0];
        FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[0];
        // The lock overlay is hidden here once and not touched by the later branches. Every index
        // this method can pick is either 0 or one whose flag is set, so that index counts as
        // unlocked.
        FirstButton.transform.GetChild(1).transform.gameObject.SetActive(false);
        Counter = 0;

        if (PlayerPrefs.GetInt("Level1Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[1];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[1];
            Counter = 1;
        }

        if (PlayerPrefs.GetInt("Level2Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[2];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[2];
            Counter = 2;
        }

        if (PlayerPrefs.GetInt("Level3Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[3];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[3];
            Counter = 3;
        }

        if (PlayerPrefs.GetInt("Level4Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[4];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[4];
            Counter = 4;
        }

        if (PlayerPrefs.GetInt("Level5Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[5];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[5];
            Counter = 5;
        }

        if (PlayerPrefs.GetInt("Level6Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[6];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[6];
            Counter = 6;
        }

        if (PlayerPrefs.GetInt("Level7Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[7];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[7];
            Counter = 7;
        }

        if (PlayerPrefs.GetInt("Level8Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[8];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[8];
            Counter = 8;
        }

        if (PlayerPrefs.GetInt("Level9Completed") == 1)
        {
            FirstButton.GetComponent<Image>().sprite = StagesTextures[9];
            FirstButton.transform.GetChild(0).GetComponent<Image>().sprite = StagesNumberTextures[9];
            Counter = 9;
        }
    }

    private void ActiveButton(){
		// Called by name through Invoke from DeactiveButton one second after a press. Both arrows
		// receive PreviousButton's colour with full alpha, so NextButton takes on PreviousButton's
		// RGB as well.
		Color col = PreviousButton.GetComponent<Image> ().color;
		col.a = 1f;
		PreviousButton.GetComponent<Image> ().color = col;
		NextButton.GetComponent<Image> ().color = col;
	}

	private void DeactiveButton(){
		// Only alpha is changed, to 0, so the arrows turn invisible while keeping PreviousButton's
		// RGB. Both stay active GameObjects.
		Color col = PreviousButton.GetComponent<Image> ().color;
		col.a = 0f;
		PreviousButton.GetComponent<Image> ().color = col;
		NextButton.GetComponent<Image> ().color = col;
		// The string must match the method name for the restore to happen. Each press schedules
		// its own call: presses at 0 s and 0.5 s restore alpha at 1 s and again at 1.5 s.
		Invoke ("ActiveButton", 1f);
	}

}
