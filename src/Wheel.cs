/*
 * Turns the wheel by -0.1 degrees about z each physics step and counter-rotates every cabin to
 * keep it upright.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public Transform[] Cabins;

    void FixedUpdate()
    {
        transform.Rotate(new Vector3(0, 0, -0.1f));
        for (int i = 0; i < Cabins.Length; i++)
        {
            // Each cabin gets local angles equal to the negative of the wheel's world angles,
            // which cancels the wheel's turn.
            Cabins[i].localEulerAngles = -transform.eulerAngles;
        }
    }
}
