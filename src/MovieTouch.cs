/*
 * On each Fire1 press, casts a ray from MovieCamera through the pointer and logs the name of the
 * first hit object if it is tagged Touch.
 */
using UnityEngine;

public class MovieTouch : MonoBehaviour
{

    public Camera MovieCamera;

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Ray ray = MovieCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform.tag == "Touch")
                {
                    Debug.Log(hit.transform.name);
                }
            }
        }
    }

}
