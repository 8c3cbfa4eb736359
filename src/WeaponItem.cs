using UnityEngine.UI;
using UnityEngine;

//Attach to model
public class WeaponItem : MonoBehaviour
{
    public string weaponId;

}
