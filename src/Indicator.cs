/*
 * Each frame, projects every listed object to screen space. It shows one shared on-screen marker
 * over the object, or one shared off-screen marker pinned near the nearest screen edge. Both
 * markers are moved for each object in list order, so with several objects the last one processed
 * decides their final state. PlaceOffscreen relies on screenCenter, which is computed once when
 * the component is created.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Indicator : MonoBehaviour {


    public Image OnScreenSprite;
    public Image OffScreenSprite;
    public List<GameObject> objects;
    public Vector3 objectPoolPos;
    private Vector3 screenCenter = new Vector3(Screen.width, Screen.height, 0) * 0.5f;



    void Start()
    {
        for (int x = 0; x < objects.Count; x++)
        {
            
        }
    }
    void Update()
    {
        PlaceIndicators();
    }
    void PlaceIndicators()
    {
        foreach (GameObject target in objects)
        {
            Vector3 screenpos = Camera.main.WorldToScreenPoint(target.transform.position);

            // An object counts as visible only when it is in front of the camera (z > 0) and
            // strictly inside the screen rectangle, so a point exactly on an edge goes to the
            // off-screen branch.
            if (screenpos.z > 0 &&
               screenpos.x < Screen.width && screenpos.x > 0 &&
                  screenpos.y < Screen.height && screenpos.y > 0)
            {

                OnScreenSprite.gameObject.SetActive(true);
                OffScreenSprite.gameObject.SetActive(false);
                OnScreenSprite.rectTransform.position = screenpos;

            }
            else
            {
                
                OnScreenSprite.gameObject.SetActive(false);
                OffScreenSprite.gameObject.SetActive(true);
                PlaceOffscreen(screenpos);
            }

        }
    }
    void PlaceOffscreen(Vector3 screenpos)
    {
        float xpos = screenpos.x;
        float ypos = screenpos.y;

        // Pixels kept between the off-screen marker and the screen edge.
        float EdgeBuffer = 10;

        // The position is centred, so the edge tests below compare it with half the screen on
        // each side, while xpos and ypos keep the uncentred values.
        screenpos -= screenCenter;

        // Behind the camera the projection is mirrored, so it is flipped to point the right way,
        // and so are xpos and ypos.
        if (screenpos.z < 0)
        {
            screenpos *= -1;
            xpos = screenCenter.x + screenpos.x;
            ypos = screenCenter.y + screenpos.y;
        }

        // On a 1920x1080 screen, x = 2000 centres to 1040, which is past 960, so the marker goes
        // to x = 1910 with 0° rotation. The left case uses -180°.
        if (screenpos.x > Screen.width / 2)
        {
            float angle = 0;
            OffScreenSprite.rectTransform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);

            print("Right");
            xpos = Screen.width - EdgeBuffer;

        }else if (screenpos.x < -Screen.width / 2)
        {
            float angle = -Mathf.PI;
            OffScreenSprite.rectTransform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            print("Left");
            xpos = EdgeBuffer;


        }
        // The vertical tests run after the horizontal ones, so in a corner the up (90°) or down
        // (-90°) rotation replaces the side rotation while both coordinates are clamped.
        if (screenpos.y > Screen.height / 2)
        {
            print("Top");
            float angle = Mathf.PI/2;
            OffScreenSprite.rectTransform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);

            ypos = Screen.height - EdgeBuffer;

        } else if (screenpos.y < -Screen.height / 2)
        {
            print("Down");
            float angle = -Mathf.PI/2;
            OffScreenSprite.rectTransform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            ypos = EdgeBuffer;
         
        }



        // An axis that is not past an edge keeps its raw or flipped screen coordinate.
        OffScreenSprite.rectTransform.position = new Vector3(xpos, ypos, 0);


    }



}
