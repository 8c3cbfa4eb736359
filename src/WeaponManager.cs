/*
 * Manages the player's weapons: Weapons lists every weapon reference, and AvailableWeapons the
 * carried ones, which Init builds from a fixed default plus a choice saved in PlayerPrefs.
 * SwitchWeapon takes an index into AvailableWeapons, resolves the matching entry of Weapons by ID,
 * sets a camera offset and calls SwitchWeaponWithTargetWeapon. That method does the real swap: it
 * hides the old model and shows its holster, then copies the new weapon's IK targets, stats and
 * ammo into IKHandler, HandleShooting and the audio source, and refreshes the ammo text and weapon
 * icon. Init caches the components that everything else uses, so it must run first. Tick is not a
 * Unity message, so it polls input only when another component calls it; counter, weaponIndex and
 * the switchWeapon latch are shared between its input paths.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;

public class WeaponManager : MonoBehaviour
{
    public int maxWeapons = 2;
    /// <summary>
    /// The carried set; counter and, after any SwitchWeapon, weaponIndex are indexes into this
    /// list.
    /// </summary>
    public List<WeaponReferenceBase> AvailableWeapons = new List<WeaponReferenceBase>();
    /// <summary>
    /// Every weapon the character holds; a weapon's position here decides its camera offset and
    /// Init's defaults.
    /// </summary>
    public List<WeaponReferenceBase> Weapons = new List<WeaponReferenceBase>();

    public bool startUnarmed;
    /// <summary>
    /// Inside Init it first holds an index into Weapons, then SwitchWeapon replaces it with an
    /// index into AvailableWeapons.
    /// </summary>
    public int weaponIndex;

    WeaponReferenceBase currentWeapon; //This script will be handling the weapon switch
    IKHandler ikHandler;
    HandleShooting handleShooting;
    CharacterAudioManager audioManager;
    [HideInInspector]
    public StateManager states;
    public WeaponReferenceBase unarmed; //weapon reference Base script under melee attack will attached to it

    /// <summary>
    /// Latch that blocks the Q / Switch path after one change until SwitchButton reopens it.
    /// </summary>
    bool switchWeapon = true;
    [HideInInspector]
    public int counter; //using counter for going throught the weapons one by one to switch them
                        //we can also use our four buttons to switch weapon one by one, but using this method we can also add more weapons to the player

    public GameObject CanvasWeaponText;
    /// <summary>
    /// Its children are weapon icons named by weaponID; only the current one is kept active.
    /// </summary>
    public GameObject CanvasWeaponImage;
    /// <summary>
    /// Holds the FreeCameraLook whose OffSetQuat SwitchWeapon sets for each weapon.
    /// </summary>
    public GameObject CameraHolderForWeaponOffset;
    int IndexforUpdateCanvasData;

    public void Init()
    {
        ikHandler = GetComponent<IKHandler>();
        handleShooting = GetComponent<HandleShooting>();
        audioManager = GetComponent<CharacterAudioManager>();

        states = GetComponent<StateManager>();

        // Weapons[3] is always appended first, then at most one more weapon picked by the saved
        // selection.
        weaponIndex = 3;
        AvailableWeapons.Add(Weapons[weaponIndex]);//Add MG-42's reference as default
        // GetInt returns 0 for a missing key, and 0 or any value above 5 appends nothing. Saved
        // values 1 to 5 map to Weapons indexes 1, 5, 0, 4 and 2, so a saved 2 yields the two
        // entries Weapons[3] and Weapons[5].
        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 1)
        {
            weaponIndex = 1;
            AvailableWeapons.Add(Weapons[weaponIndex]);//Add AK-47's reference as default
        }

        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 2)
        {
            weaponIndex = 5;
            AvailableWeapons.Add(Weapons[weaponIndex]);//Add M16's reference as default
        }

        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 3)
        {
            weaponIndex = 0;
            AvailableWeapons.Add(Weapons[weaponIndex]);//Add COLT's reference as default
        }

        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 4)
        {
            weaponIndex = 4;
            AvailableWeapons.Add(Weapons[weaponIndex]);//Add Shotgun's reference as default
        }

        if (PlayerPrefs.GetInt("WeaponSelectedIndex") == 5)
        {
            weaponIndex = 2;
            AvailableWeapons.Add(Weapons[weaponIndex]);//Add UMP's reference as default
        }

        // Hides every model and holster so only what the switches below turn on is visible.
        CloseAllWeapons();
        // weaponIndex is a Weapons index here, so SwitchWeapon resets a value past the end to 0;
        // the call after it always leaves AvailableWeapons[0] current with weaponIndex 0.
        SwitchWeapon(weaponIndex);
        SwitchWeapon(0);

        // Marks the unarmed reference as melee with animation type 10 before it can be equipped.
        unarmed.animType = 10; //attach melee weapon to the default character
        unarmed.meeleWeapon = true;
        if (startUnarmed)
        { SwitchWeaponWithTargetWeapon(unarmed); } //Attaching that reference to the default character

        // Shows the holster of each carried weapon other than the one in hand.
        for (int i = 0; i < AvailableWeapons.Count; i++)
        {
            if (AvailableWeapons[i].weaponID != ReturnCurrentWeapon().weaponID)
            {
                if (AvailableWeapons[i].holsterWeapon != null)
                { AvailableWeapons[i].holsterWeapon.SetActive(true); }
            }
        }
    }

    public void Tick()
    {
        if (Input.GetKeyUp(KeyCode.Q) || CnControls.CnInputManager.GetButtonDown("Switch"))
        {
            // The latch reopens 0.2 s after the Switch button or Q is released. See SwitchButton.
            if (switchWeapon == true)
            {
                // Steps forward and wraps; with two weapons counter goes 0, 1, 0.
                if (counter < AvailableWeapons.Count - 1)
                { counter++; }
                else
                { counter = 0; }
                // Stops any shot in progress so the old weapon's shooting state does not carry
                // over.
                states.actualShooting = false;
                handleShooting.modelAnim.SetBool("Shoot", false);

                WeaponChangeAnimation();
                SwitchWeapon(counter);
                switchWeapon = false;
            }
        }

        //********PC Control********
        if (ButtonController.NextWeapon == true)
        {
            // The static flag is consumed even when the latch is closed, so a press made during
            // the delay is dropped; this path does not close the latch.
            ButtonController.NextWeapon = false;
            if (switchWeapon == true)
            {
                if (counter < AvailableWeapons.Count - 1)
                { counter++; }
                else
                { counter = 0; }

                print("Switch Weapon\n Counter: " + counter);

                WeaponChangeAnimation();
                SwitchWeapon(counter);
            }
        }
        else if (ButtonController.PrevWeapon == true)
        {
            ButtonController.PrevWeapon = false;
            if (switchWeapon == true)
            {
                // Steps back and wraps from 0 to the last index.
                if (counter > 0)
                { counter--; }
                else
                { counter = AvailableWeapons.Count - 1; }

                print("Switch Weapon\n Counter: " + counter);
                WeaponChangeAnimation();
                SwitchWeapon(counter);
            }
        }
        //*********PC Control*************

        if (CnControls.CnInputManager.GetButtonUp("Switch") || Input.GetKeyUp(KeyCode.Q))
        {
            // A Q release also triggers the switch above in the same frame, so the latch closes
            // and reopens 0.2 s later.
            Invoke("SwitchButton", 0.2f);
        }

        if (Input.GetKeyDown(KeyCode.H))
        {
            // H toggles between the unarmed reference and AvailableWeapons[weaponIndex], the last
            // weapon chosen through SwitchWeapon.
            if (states.meleeWeapon == false)
            {
                SwitchWeaponWithTargetWeapon(unarmed);
                states.meleeWeapon = true;
            }
            else //Melee weapon is active
            {
                SwitchWeaponWithTargetWeapon(AvailableWeapons[weaponIndex]);
                states.meleeWeapon = false;
            }
        }
    }

    /// <summary>
    /// Linear search of Weapons by ID; the first match wins and null is returned when none matches.
    /// </summary>
    public WeaponReferenceBase ReturnWeaponWithID(string weaponID)
    {
        WeaponReferenceBase retVal = null;

        for (int i = 0; i < Weapons.Count; i++)
        {
            if (string.Equals(Weapons[i].weaponID, weaponID))
            {
                retVal = Weapons[i];
                break;
            }
        }
        return retVal;
    }

    public WeaponReferenceBase ReturnCurrentWeapon()
    {
        return currentWeapon;
    }

    public void SwitchWeapon(int desiredIndex)
    {
        // Only values past the end are reset to 0, and weaponIndex is reset with them.
        if (desiredIndex > AvailableWeapons.Count - 1)
        {
            desiredIndex = 0;
            weaponIndex = 0;
        }

        //get actual reference for current weapon to sync with
        WeaponReferenceBase tw = ReturnWeaponWithID(AvailableWeapons[desiredIndex].weaponID);

        print("Current Weapon ID: " + tw.weaponID);

        SwitchWeaponWithTargetWeapon(tw);
        weaponIndex = desiredIndex;
        // The position in Weapons, not in AvailableWeapons, picks the camera offset below.
        int weaponSlot = Weapons.IndexOf(tw);

        // Offsets are keyed by the weapon's place in Weapons. The Shotgun, 4, leaves the previous
        // offset unchanged.
        if (weaponSlot == 0)
        {
            print("1-Colt");
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.x = .02f;
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.y = -.2f;
        }
        else if (weaponSlot == 1)
        {
            print("2-AK-47");
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.x = .02f;
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.y = -.04f;
        }
        else if (weaponSlot == 2)
        {
            print("3-UMP");
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.x = .01f;
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.y = -.04f;
        }
        else if (weaponSlot == 3)
        {
            print("4-MG-42");
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.x = .02f;
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.y = -.2f;
        }
        else if (weaponSlot == 4)
        {
            print("5-Shotgun");
        }
        else if (weaponSlot == 5)
        {
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.x = .02f;
            CameraHolderForWeaponOffset.GetComponent<FreeCameraLook>().OffSetQuat.y = -.04f;
            print("6-M16");
        }
        CanvasWeaponText.GetComponent<UnityEngine.UI.Text>().text = states.weaponManager.ReturnCurrentWeapon().weaponStats.curBullets + "/" + states.weaponManager.ReturnCurrentWeapon().carryingAmmo; //Updating Text of Bullets on Screen
    }

    //Updating Text on Canvas each time when the players is playing with the weapon
    public void UpdateCanvasBullets()
    {
        // Reapplies the current weapon so HandleShooting and the text are refreshed from its
        // reference values.
        SwitchWeaponWithTargetWeapon(ReturnWeaponWithID(AvailableWeapons[weaponIndex].weaponID));
        CanvasWeaponText.GetComponent<UnityEngine.UI.Text>().text = states.weaponManager.ReturnCurrentWeapon().weaponStats.curBullets + "/" + states.weaponManager.ReturnCurrentWeapon().carryingAmmo; //Updating Text of Bullets on Screen
    }

    /// <summary>
    /// Invoked 0.2 s after the switch input is released to allow the next switch.
    /// </summary>
    void SwitchButton()
    {
        switchWeapon = true;
    }

    public void SwitchWeaponWithTargetWeapon(WeaponReferenceBase targetWeapon) //IKHAndlers also using this instance for updating the values as per assigned reference base
    {
        // On the first call there is no previous weapon to hide or holster.
        if (currentWeapon != null)
        {
            if (currentWeapon.weaponModel != null)
            {
                currentWeapon.weaponModel.SetActive(false);
                currentWeapon.ikHolder.SetActive(false);
            }

            for (int i = 0; i < AvailableWeapons.Count; i++)
            {
                // The holster is shown only for a weapon that is carried, so leaving the unarmed
                // reference shows nothing.
                if (AvailableWeapons[i].weaponID == currentWeapon.weaponID)
                {
                    if (currentWeapon.holsterWeapon != null)
                    { currentWeapon.holsterWeapon.SetActive(true); }
                }
            }
        }

        ikHandler.rightHandIkTarget = targetWeapon.rightHandTarget;
        ikHandler.leftHandIkTarget = targetWeapon.leftHandTarget;

        // Missing targets are set to null rather than left alone, so the previous weapon's targets
        // do not linger.
        if (targetWeapon.lookTarget)
        {
            ikHandler.overrideLookTarget = targetWeapon.lookTarget;
        }
        else
        {
            ikHandler.overrideLookTarget = null;
        }
        if (targetWeapon.modelAnimator)
        {
            handleShooting.modelAnim = targetWeapon.modelAnimator;
        }
        else
        {
            handleShooting.modelAnim = null;
        }

        // LEFT ELBOW TARGET
        if (targetWeapon.leftElbowTarget)
        {
            ikHandler.leftElbowTarget = targetWeapon.leftElbowTarget;
        }
        else
        {
            ikHandler.leftElbowTarget = null;
        }

        // RIGHT ELBOW TARGET
        if (targetWeapon.rightElbowTarget)
        {
            ikHandler.rightElbowTarget = targetWeapon.rightElbowTarget;
        }
        else
        {
            ikHandler.rightElbowTarget = null;
        }
        ikHandler.LHIK_dis_notAiming = targetWeapon.dis_LHIK_notAiming;
        // Weapons flagged this way start with no left-hand IK weight.
        if (targetWeapon.dis_LHIK_notAiming)
        {
            ikHandler.leftHandIKweight = 0;
        }
        // END REF

        handleShooting.fireRate = targetWeapon.weaponStats.fireRate;

        // Without an ikHolder, weaponAnim keeps the previous weapon's Animator.
        if (targetWeapon.ikHolder != null)
        {
            handleShooting.weaponAnim = targetWeapon.ikHolder.GetComponent<Animator>();
        }

        handleShooting.bulletSpawnPoint = targetWeapon.bulletSpawner;
        // Ammo and magazine size are copied from the reference, overwriting HandleShooting's
        // values.
        handleShooting.curBullets = targetWeapon.weaponStats.curBullets;
        handleShooting.magazineBullets = targetWeapon.weaponStats.maxBullets;

        handleShooting.caseSpawn = targetWeapon.casingSpawner; //bullet case spawner
        handleShooting.muzzle = targetWeapon.muzzle; //This references will be stored for playing muzzle effect
        audioManager.gunSounds.clip = targetWeapon.weaponStats.shootSound;

        handleShooting.carryingAmmo = targetWeapon.carryingAmmo;


        if (targetWeapon.weaponModel)
        {
            targetWeapon.weaponModel.SetActive(true);
        }

        if (targetWeapon.ikHolder)
        {
            targetWeapon.ikHolder.SetActive(true);
        }

        // The weapon in hand is not also shown holstered.
        if (targetWeapon.holsterWeapon)
            targetWeapon.holsterWeapon.SetActive(false);

        states.weaponAnimType = targetWeapon.animType;
        states.meleeWeapon = targetWeapon.meeleWeapon;


        // Set before the text update, which reads the current weapon back through
        // states.weaponManager.
        currentWeapon = targetWeapon;

        CanvasWeaponText.GetComponent<UnityEngine.UI.Text>().text = states.weaponManager.ReturnCurrentWeapon().weaponStats.curBullets + "/" + states.weaponManager.ReturnCurrentWeapon().carryingAmmo; //Updating Text of Bullets on Screen

        for (int i = 0; i < CanvasWeaponImage.transform.childCount; i++)
        {
            if (CanvasWeaponImage.transform.GetChild(i).gameObject.name == states.weaponManager.ReturnCurrentWeapon().weaponID)
            {
                CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                CanvasWeaponImage.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Only entries with a model are touched, and their ikHolder is expected to exist as well.
    /// </summary>
    void CloseAllWeapons()
    {
        for (int i = 0; i < Weapons.Count; i++)
        {
            if (Weapons[i].weaponModel)
            {
                Weapons[i].weaponModel.SetActive(false);
                Weapons[i].ikHolder.SetActive(false);
                if (Weapons[i].holsterWeapon)
                { Weapons[i].holsterWeapon.SetActive(false); }
            }
        }
    }
    void DisableChildAnimator()
    {
    }

    /// <summary>
    /// Plays DrawWeapon only when an Animator sits on this same object.
    /// </summary>
    void WeaponChangeAnimation()
    {
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().Play("DrawWeapon");

    }

    /// <summary>
    /// Hides the holstered copy of the weapon in hand, if it is carried and has one.
    /// </summary>
    public void CurrentHolsterWeaponDeactive()
    {
        for (int i = 0; i < AvailableWeapons.Count; i++)
        {
            if (AvailableWeapons[i].weaponID == ReturnCurrentWeapon().weaponID)
            {
                if (AvailableWeapons[i].holsterWeapon != null)
                { AvailableWeapons[i].holsterWeapon.SetActive(false); }
            }
        }
    }
}

/// <summary>
/// Serializable so Unity stores and edits these values inline on each weapon reference.
/// </summary>
[System.Serializable]
public class WeaponStats
{
    public int curBullets; //number which will minus from magzine size (player max fire limit)
    public int maxBullets; //magzine size (player max fire limit)
    /// <summary>
    /// Copied into HandleShooting.fireRate on every switch.
    /// </summary>
    public float fireRate;
    /// <summary>
    /// Assigned to the character's gun AudioSource when this weapon is equipped.
    /// </summary>
    public AudioClip shootSound;
}
