/*
 * On wake, copies the inspector flags into static fields, then shows every mobile control when
 * Mobile is true or hides them all otherwise.
 */
using UnityEngine;

public class PlatformController : MonoBehaviour
{
	public bool Mobile;
	public bool Pc;

	public static bool MobileRef;
	public static bool PcRef;

	public Transform[] MobileControles;
    void  Awake()
    {
		MobileRef = Mobile;
		PcRef = Pc;


		if (!Mobile) {
			
			for (int i = 0; i < MobileControles.Length; i++) {
				MobileControles [i].gameObject.SetActive (false);
			}

		} else if (Mobile) {

			for (int i = 0; i < MobileControles.Length; i++) {
				MobileControles [i].gameObject.SetActive (true);
			}
		}

    }
}
