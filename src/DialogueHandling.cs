/*
 * Runs a sequence of dialogue lines on one panel, typed out by the TypeWriterEffectScript on the
 * same object. Awake hides the listed objects, shows the panel and queues the first line, and
 * Update then drives the typing each frame. Each NextButton call erases the text, advances
 * Counter, moves the camera and feeds in the next line. Once the lines run out, the panel's
 * grandparent is hidden and the listed objects come back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueHandling : MonoBehaviour {

    public GameObject ImageObj;
    public GameObject TextObj;
    public GameObject NextButtonObj;
    public GameObject HeadingObj;
    public GameObject CameraObjPos;
    public string[] Text;
    /// <summary>
    /// Index into Text of the line being shown. NextButton increments it before checking the bound,
    /// so with three lines the third press takes it to 3 and closes the dialogue.
    /// </summary>
    [HideInInspector]
    public int Counter;
    TypeWriterEffectScript typeWriter;
    public GameObject[] ObjectWhichYouWantToDisable;
    public Sprite OkTexture;
    bool Write = true;

  
	void Awake () {
        for (int j=0;j<ObjectWhichYouWantToDisable.Length;j++)
        {
            // The object with this name stays active and only has its Canvas switched off;
            // NextButton restores both cases the same way.
            if (ObjectWhichYouWantToDisable[j].gameObject.name == "MiniMapCanvas2D")
                ObjectWhichYouWantToDisable[j].GetComponent<Canvas>().enabled = false;
            else
                ObjectWhichYouWantToDisable[j].gameObject.SetActive(false);
        }
        OnAnimation();
        typeWriter = GetComponent<TypeWriterEffectScript>();
        typeWriter.fullText = Text[Counter];
        // Update types only while Erasebool is set, so the first line needs it too.
        typeWriter.Erasebool = true;
        Invoke("Init_TypeWriter", 0.3f);
    }
    void Start()
    {
        
    }

    void Init_TypeWriter()
    {
       typeWriter.StringForSpeaking();
    }
	// Update is called once per frame
	void Update () {
        if (Write && typeWriter!=null && typeWriter.Erasebool)
            typeWriter.WriteText();
    }

    public void NextButton()
    {
        typeWriter.Erase();
        Counter++;
        if (Counter < Text.Length)
        {
            CameraObjPos.GetComponent<CameraPositioningAccordingToDialogue>().NextPosition();
            OffAnimation();
            Invoke("OnAnimation", 1f);
            typeWriter.fullText = Text[Counter];
            typeWriter.StringForSpeaking();
        }
        else
        {
            transform.parent.transform.parent.gameObject.SetActive(false);
            for (int j = 0; j < ObjectWhichYouWantToDisable.Length; j++)
            {
                if (ObjectWhichYouWantToDisable[j].gameObject.name == "MiniMapCanvas2D")
                    ObjectWhichYouWantToDisable[j].GetComponent<Canvas>().enabled = true;
                else
                    ObjectWhichYouWantToDisable[j].gameObject.SetActive(true);
            }
        }

        // With three lines this fires when Counter becomes 2, so the button shows OkTexture for
        // the last line.
        if (Counter == Text.Length-1)
            Invoke("ChangeTexture", 1f);
    }
    void ChangeTexture()
    {
        NextButtonObj.GetComponent<Image>().sprite = OkTexture;
    }
    public void OnAnimation()
    {
        ImageObj.GetComponent<Animation>().Play("ImageOn");
        NextButtonObj.GetComponent<Animation>().Play("NextOn");
        HeadingObj.GetComponent<Animation>().Play("HeadingOn");
    }
    public void OffAnimation()
    {
        if (Counter >0)
            typeWriter.Erasebool = true;
        typeWriter.fullText = string.Empty;
        ImageObj.GetComponent<Animation>().Play("ImageOff");
        NextButtonObj.GetComponent<Animation>().Play("NextOff");
        HeadingObj.GetComponent<Animation>().Play("HeadingOff");
    }
}
