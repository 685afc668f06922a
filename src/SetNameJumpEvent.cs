/*
 * Placeholder component whose Start, Update and JumpOutOver bodies are empty.
 */
using UnityEngine;

public class SetNameJumpEvent : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void JumpOutOver()
    {
    }
}
