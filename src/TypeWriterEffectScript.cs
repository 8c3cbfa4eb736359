using UnityEngine;
using Crosstales.RTVoice;

public class TypeWriterEffectScript : MonoBehaviour 
{
    public string fullText ="The text you want shown on screen with typewriter effect.";
    public string textShownOnScreen;
    public float wordsPerSecond = 2;
    private float timeElapsed = 0;
    DialogueHandling dialogueHandling;
    [HideInInspector]
    public bool Erasebool;
    public AudioSource audioSource;
    string[] SingleWord;
    int CounterForSpeak;
	
	/// <summary>
	/// WriteText and Erase need a DialogueHandling on this object.
	/// </summary>
	void Start()
	{
        if (GetComponent<DialogueHandling>())
        { dialogueHandling = GetComponent<DialogueHandling>(); }
	}

    public void WriteText()
    {
        timeElapsed += Time.deltaTime;
        // Words shown grow with time. Example: after 1.5 s at 2 words per second, 3 words show.
        dialogueHandling.TextObj.GetComponent<UnityEngine.UI.Text>().text = GetWords(fullText, (int)(timeElapsed * wordsPerSecond));
    }
    public void Erase()
    {
        Erasebool = false;
        timeElapsed = 0;
        dialogueHandling.TextObj.GetComponent<UnityEngine.UI.Text>().text = string.Empty;
    }

    public void StringForSpeaking()
    {
        Speaker.Speak(fullText, audioSource);
    }

    /// <summary>
    /// Returns text up to the wordCount-th space. "a b c" with 2 gives "a b", and 0 gives an empty
    /// string.
    /// </summary>
    string GetWords(string text, int wordCount)
    {
        int wordsLeft = wordCount;

        for (int i = 0; i < text.Length; i++) //main loop
        {
            if (text[i] == ' ') //if number of words reach to space
            {
                wordsLeft--; // this is doing the main work because of this it is showing the words one by one
            }

            if (wordsLeft <= 0)
            {
                return text.Substring(0, i);
            }
        }

        // Clears only once the whole text shows and erasing was requested.
        if (Erasebool == true) //starting the erase function when the whole String is typed
            Erase();

        return text;
    }
}
