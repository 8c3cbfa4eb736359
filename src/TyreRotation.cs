using UnityEngine;

public class TyreRotation : MonoBehaviour 
{
    public GameObject Tyre; //Character model tyre
    public bool Truck; //when the player is truck tyres will consider under other conditions
    public bool Bike;
    Vector3 Temp;

    void Update()
    {
        // Copies the model tyre's rotation every frame.
        if (Truck == false)
        { transform.rotation = Tyre.transform.rotation;}
        else //for truck the tyres will consider a little bit different conditions
        {
            // Trucks also follow the tyre's height while keeping their own x and z.
            Temp = transform.position;
            Temp.y = Tyre.transform.position.y;
            transform.position = Temp;
            transform.rotation = Tyre.transform.rotation;
        }
    }
}
