/*
 * Runs a stealth takedown from a child object of the player, using the parent for input, animation
 * and weapons. EnemyBack trigger objects that enter this collider are collected, and Update
 * selects the first one within PlayerSight degrees of the player's facing. When the player is
 * behind that target a UI button appears, and Space or PlayerToEnemyRaycast confirms the takedown
 * if a ray first hits layer 9 or 2. Update then walks the player in and snaps it onto the target,
 * starting a timed chain: PlayerAnimationEffect, EnemyAnimation 2.2 s later, DisableEnemyGun 0.3 s
 * after that, and ActiveWeapon 7 s after EnemyAnimation. DeactiveStealth cancels that chain and
 * resets the shared flags.
 */
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine;
using Pathfinding;

/// <summary>
/// Every transform.parent lookup here expects the parent to carry InputHandler, Animator,
/// WeaponManager and HandleShooting.
/// </summary>
public class StealthKill : MonoBehaviour
{
    private InputHandler inputHandler;

    /// <summary>
    /// True from a confirmed raycast until StealthFunc or DeactiveStealth clears it; while it is
    /// true Update moves the player onto the target and selects no new target.
    /// </summary>
    [HideInInspector]
    public bool Stealthkill;
    /// <summary>
    /// Raised together with Stealthkill and lowered by ActiveWeapon or DeactiveStealth.
    /// </summary>
    [HideInInspector]
    public bool CameraRot;
    /// <summary>
    /// True while the player is still walking in (distance over 0.4); it makes
    /// PlayerAnimationEffect run once on arrival and decides where CameraRotateFunc aims.
    /// </summary>
    private bool BeforeStealth;

    /// <summary>
    /// Assigned in Start, so another instance's Start would overwrite it.
    /// </summary>
    public static StealthKill Instance;
    /// <summary>
    /// Holds the selected EnemyBack trigger object, not a position; its parent is the enemy root.
    /// Null means nothing is selected.
    /// </summary>
    public GameObject EnemyPosition;
    /// <summary>
    /// Gates the approach block in Update; set on selection, cleared by EnemyAnimation and
    /// DeactiveStealth.
    /// </summary>
    [HideInInspector]
    public bool RunUpdate;

    Vector3 direction;
    /// <summary>
    /// Copy of EnemyPosition taken on arrival, read by EnemyFieldOfViewDisable.
    /// </summary>
    GameObject EnemyAddress;
    //number to detect player sight
    public float PlayerSight = 30f;

    private LayerMask layerMask;

    /// <summary>
    /// True while the player is held on the enemy; ActiveWeapon and DeactiveStealth clear it.
    /// </summary>
    [HideInInspector]
    public bool InputHandling;

    /// <summary>
    /// ActiveWeapon and DeactiveStealth set each of these active again.
    /// </summary>
    public GameObject[] DisableButtonsDuringStealthKill;
    /// <summary>
    /// EnemyFieldOfViewDisable deactivates each of these.
    /// </summary>
    public GameObject[] EnableGameObjectDuringStealthKill;

    /// <summary>
    /// EnemyBack objects currently inside the trigger that could be taken down, each held once.
    /// </summary>
    List<GameObject> EnemyStealthTarget = new List<GameObject>();

    /// <summary>
    /// Latch so the takedown button is switched on only once per selection.
    /// </summary>
    [HideInInspector]
    public bool ActiveStealthButton = true;

    private void Start()
    {
        Instance = this;
        // Cached from the parent; Update writes its vertical axis to walk the player forward.
        inputHandler = transform.parent.GetComponent<InputHandler>();
    }

    private void Update()
    {
        for (int i = 0; i < EnemyStealthTarget.Count; i++)
        {
            // Aims at the EnemyBack's parent. The ray cast on Space reuses this vector, pointed
            // again at the selected target below.
            direction = (EnemyStealthTarget[i].transform.parent.transform.position - transform.position);
            // Angle in degrees between the player root's forward and the target, 0 to 180; with
            // PlayerSight 30, an enemy 45 degrees off to the side is skipped.
            float Angle = Vector3.Angle(transform.parent.forward, direction.normalized);

            // Once EnemyPosition is set, later entries fail this test, so the first match in list
            // order wins, and the choice sticks even if the enemy leaves the cone.
            if (Angle < PlayerSight && EnemyPosition == null && Stealthkill == false)
            {
                EnemyPosition = EnemyStealthTarget[i];
                RunUpdate = true;
            }
        }

        if (RunUpdate && EnemyPosition != null)
        {
            direction = (EnemyPosition.transform.parent.transform.position - transform.position);
            Vector3 enemyToPlayer = transform.position - EnemyPosition.transform.position;
            Vector3 enemyForward = EnemyPosition.transform.TransformDirection(Vector3.forward);

            // A negative dot means the player is on the side opposite the EnemyBack's forward
            // axis. Example: forward (0,0,1) and the player 2 units along -z gives -2, so the
            // button shows; standing in front gives +2 and nothing happens.
            if (Vector3.Dot(enemyForward, enemyToPlayer) < 0)
            {
                // The latch is reopened by OnTriggerExit, RemoveKilledEnemeyFromTheList,
                // ActiveWeapon and DeactiveStealth.
                if (ActiveStealthButton == true)
                {
                    ButtonController.Instance.StealthKillObj.gameObject.SetActive(true);
                    ActiveStealthButton = false;
                }

                if (Input.GetKey(KeyCode.Space))
                {
                    Debug.DrawRay(transform.parent.transform.position, direction + new Vector3(0f, 0.2f, 0f), Color.black, 10f);
                    RaycastHit hit;
                    // Unlimited length, so whatever collider is hit first decides.
                    if (Physics.Raycast(transform.parent.transform.position, direction, out hit, Mathf.Infinity))
                    {
                        print(hit.transform.gameObject.layer);

                        // Any other layer being hit first leaves Stealthkill false, so the player
                        // stays put.
                        if (hit.transform.gameObject.layer == 9 || hit.transform.gameObject.layer == 2)
                        {
                            Stealthkill = true;
                            CameraRot = true;
                        }
                    }
                }
            }
            else
            { }

            if (Stealthkill == true)
            {
                float dist = Vector3.Distance(transform.position, EnemyPosition.transform.position);

                // Example: at 0.8 the player keeps walking and Strangle starts; at 0.3 the else
                // branch snaps it onto the target.
                if (dist > .4f)
                {
                    BeforeStealth = true;
                    // Feeding forward input while this child faces the EnemyBack makes the player
                    // walk toward it.
                    inputHandler.vertical = 1f;
                    transform.LookAt(EnemyPosition.transform.position);
                    print("Before Stealth");

                    // Play is called again each frame while the distance is between 0.4 and 1.
                    if (dist < 1f)
                    { PlayerAnimation(); }
                }
                else
                {
                    // Only an approach that began beyond 0.4 sets BeforeStealth, and clearing it
                    // next makes the effect fire once.
                    if (BeforeStealth == true)
                    {
                        PlayerAnimationEffect();
                    }
                    BeforeStealth = false;

                    InputHandling = true;
                    inputHandler.vertical = 0f;
                    // Puts the player root on the EnemyBack, then gives it the enemy root's
                    // rotation; the LookAt result is replaced by the following line.
                    transform.parent.transform.position = EnemyPosition.transform.position;
                    Vector3 enemyAngles = EnemyPosition.transform.parent.localEulerAngles;
                    transform.parent.LookAt(EnemyPosition.transform.position);
                    transform.parent.localEulerAngles = enemyAngles;

                    // This is queued again every frame the branch runs; the first call fires 3 s
                    // later, clears Stealthkill and ends the branch, and EnemyAnimation has
                    // already cleared RunUpdate by then.
                    Invoke("StealthFunc", 3f);
                }
            }
        }
    }

    /// <summary>
    /// Runs the same check as the Space branch for callers outside Update. It uses direction from
    /// the last Update, so without a selection it aims at the last list entry.
    /// </summary>
    public void PlayerToEnemyRaycast()
    {
        Debug.DrawRay(transform.parent.transform.position, direction + new Vector3(0f, 0.2f, 0f), Color.black, 10f);
        RaycastHit hit;
        if (Physics.Raycast(transform.parent.transform.position, direction, out hit, Mathf.Infinity))
        {
            print(hit.transform.gameObject.layer);

            if (hit.transform.gameObject.layer == 9 || hit.transform.gameObject.layer == 2)
            {
                Stealthkill = true;
                CameraRot = true;
            }
        }
    }
    /// <summary>
    /// Only EnemyBack objects still flagged EnemyCanStealth are collected, and Contains keeps each
    /// one listed once.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.GetComponent<EnemyBack>())
        {
            if (col.gameObject.GetComponent<EnemyBack>().EnemyCanStealth == true)
            {
                if (!EnemyStealthTarget.Contains(col.gameObject))
                { EnemyStealthTarget.Add(col.gameObject); }
            }
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.GetComponent<EnemyBack>())
        {
            // An entry whose EnemyCanStealth is already false, as during a takedown, is not
            // removed here; ActiveWeapon removes it.
            if (EnemyStealthTarget.Contains(col.gameObject) && col.gameObject.GetComponent<EnemyBack>().EnemyCanStealth == true)
            {
                if (EnemyPosition == col.gameObject)
                {
                    EnemyPosition = null;
                    ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
                }

                EnemyStealthTarget.Remove(col.gameObject);

                ActiveStealthButton = true;
            }
        }
    }

    /// <summary>
    /// Takes an enemy root, finds its child named EnemyBack and drops it from the list and the
    /// selection, as OnTriggerExit does, then destroys it whether or not it was listed.
    /// </summary>
    public void RemoveKilledEnemeyFromTheList(GameObject col)
    {
        print(col.gameObject.name);
        for (int i = 0; i < col.transform.childCount; i++)
        {
            if (col.transform.GetChild(i).gameObject.name == "EnemyBack")
            {
                col = col.transform.GetChild(i).gameObject;
                if (EnemyStealthTarget.Contains(col.gameObject))
                {
                    if (EnemyPosition == col.gameObject)
                    {
                        EnemyPosition = null;
                        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
                    }

                    EnemyStealthTarget.Remove(col.gameObject);

                    ActiveStealthButton = true;
                }
                Destroy(col.gameObject);
            }
        }
    }
    /// <summary>
    /// While walking in, the camera looks at the EnemyBack itself; after arrival it looks at the
    /// EnemyBack's first child.
    /// </summary>
    public void CameraRotateFunc()
    {
        if (EnemyPosition)
        {
            if (BeforeStealth == true)
            {
                FreeCameraLook.instance.transform.LookAt(Instance.EnemyPosition.transform);
            }
            else
            {
                FreeCameraLook.instance.transform.LookAt(Instance.EnemyPosition.transform.GetChild(0));
            }
        }
    }

    private void PlayerAnimation()
    {
        transform.parent.GetComponent<Animator>().Play("Strangle");
    }

    private void PlayerAnimationEffect()
    {
        // Stored before the enemy's parts are destroyed so EnemyFieldOfViewDisable can still reach
        // this enemy.
        EnemyAddress = EnemyPosition;
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(false);
        transform.parent.GetComponent<Animator>().Play("Strangle");
        // A patrolling enemy is switched to idle and its PathFollow disabled so it stays put
        // during the strangle.
        if (EnemyPosition.transform.parent.GetComponent<PathFollow>().Movement == true)
        {
            EnemyPosition.transform.parent.GetComponentInChildren<Animation>().Play("idle");
            EnemyPosition.transform.parent.GetComponent<PathFollow>().enabled = false;
        }

        // Gives the player's Strangle 2.2 s to play before the enemy reacts.
        Invoke("EnemyAnimation", 2.2f);
    }

    private void EnemyAnimation()
    {
        // The AI components are removed only when AlertOtherEnemy is present, so the enemy can no
        // longer alert others or path.
        if (EnemyPosition.transform.parent.GetComponent<AlertOtherEnemy>() != null)
        {
            Destroy(EnemyPosition.transform.parent.GetComponent<AlertOtherEnemy>());
            Destroy(EnemyPosition.transform.parent.GetComponent<MineBotAI>());
            Destroy(EnemyPosition.transform.parent.GetComponent<FunnelModifier>());
            Destroy(EnemyPosition.transform.parent.GetComponent<Seeker>());
        }
        if (EnemyPosition.GetComponent<EnemyBack>())
        { Invoke("DisableEnemyGun", 0.3f); }
        // With this false, OnTriggerExit leaves the entry alone and ActiveWeapon recognises it as
        // the finished target.
        EnemyPosition.GetComponent<EnemyBack>().EnemyCanStealth = false;
        EnemyPosition.transform.parent.GetComponent<EnemyHealth>().HealthBar.transform.parent.gameObject.SetActive(false);
        // Stops the approach block in Update while the enemy's animation plays.
        RunUpdate = false;
        EnemyPosition.transform.parent.GetComponentInChildren<Animation>().Play("being_strangled");
        Invoke("ActiveWeapon", 7f);
    }

    private void ActiveWeapon()
    {
        ActiveStealthButton = true;
        CameraRot = false;
        // Null when RemoveKilledEnemeyFromTheList cleared the selection; then only the weapon
        // model is restored.
        if (EnemyPosition != null)
        {
            transform.parent.GetComponent<HandleShooting>().StealthKillFunc(EnemyPosition.transform.parent.gameObject);
            for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
            { Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true); }

            // Stops after the first match because Remove changes the list being walked.
            for (int i = 0; i < EnemyStealthTarget.Count; i++)
            {
                if (EnemyPosition == EnemyStealthTarget[i].gameObject && EnemyPosition.GetComponent<EnemyBack>().EnemyCanStealth == false)
                {
                    EnemyPosition.GetComponent<EnemyBack>().EnemyCanStealth = false;
                    Destroy(EnemyPosition.GetComponent<EnemyBack>());
                    EnemyStealthTarget.Remove(EnemyPosition.gameObject);
                    EnemyFieldOfViewDisable();
                    // Once destroyed, EnemyPosition compares equal to null, which lets Update
                    // select the next target.
                    Destroy(EnemyPosition.gameObject);

                    break;
                }
            }
            InputHandling = false;
            ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        }
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Aborts a takedown and hands the player's input back. The delayed field-of-view removal acts
    /// on EnemyAddress, the enemy reached, not on a target selected after the abort.
    /// </summary>
    public void DeactiveStealth()
    {
        ActiveStealthButton = true;
        // Cancels the pending chain so no later step acts on an enemy after the selection is
        // cleared.
        CancelInvoke("PlayerAnimation");
        CancelInvoke("EnemyAnimation");
        CancelInvoke("ActiveWeapon");
        CancelInvoke("DisableEnemyGun");
        InputHandling = false;
        transform.parent.GetComponent<Animator>().Play("Locomotion Rifle");
        for (int i = 0; i < Instance.DisableButtonsDuringStealthKill.Length; i++)
        { Instance.DisableButtonsDuringStealthKill[i].gameObject.SetActive(true); }

        Invoke("EnemyFieldOfViewDisable", 2f);

        ButtonController.Instance.StealthKillObj.gameObject.SetActive(false);
        transform.parent.GetComponent<WeaponManager>().ReturnCurrentWeapon().weaponModel.gameObject.SetActive(true);
        CameraRot = false;
        Stealthkill = false;
        RunUpdate = false;
        // With the selection cleared, Update may pick any enemy in the cone on the next frame.
        EnemyPosition = null;
    }

    private void EnemyFieldOfViewDisable()
    {
        // EnemyAddress is set on arrival and comes first, so after an abort at the enemy a target
        // selected since is left alone.
        if (EnemyAddress)
        {
            Destroy(EnemyAddress.transform.parent.GetComponent<FieldOfView>());
        }
        else if (EnemyPosition)
        {
            Destroy(EnemyPosition.transform.parent.GetComponent<FieldOfView>());
        }
        // Runs after the enemy branch above, even when neither enemy reference is set.
        for (int i = 0; i < EnableGameObjectDuringStealthKill.Length; i++)
        { EnableGameObjectDuringStealthKill[i].gameObject.SetActive(false); }
    }

    /// <summary>
    /// Detaches the enemy's gun from its hierarchy and gives it a Rigidbody and a BoxCollider so it
    /// falls as a loose physics object, then removes it after 10 s.
    /// </summary>
    private void DisableEnemyGun()
    {
        GameObject gun = EnemyPosition.GetComponent<EnemyBack>().Gun;
        gun.transform.parent = null;
        gun.AddComponent<Rigidbody>();
        gun.AddComponent<BoxCollider>();
        Destroy(gun, 10);
    }
    /// <summary>
    /// Ends the arrival branch in Update; pending duplicate calls only set the flag false again.
    /// </summary>
    private void StealthFunc()
    {
        Stealthkill = false;
    }
}
