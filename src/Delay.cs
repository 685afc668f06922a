/*
 * Hides this object's children when enabled, shows them after delayTime seconds, and then destroys
 * the object after destroyTime seconds if that value is positive.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    bool func;
    public float delayTime = 1.0f;
    public float destroyTime = 0.0f;

    void OnEnable()
    {

        if (!func)
        {
            // Invoke finds the method by its string name, so renaming DelayFunc or destroyFunc
            // silently stops it from running.
            Invoke("DelayFunc", delayTime);
            SetActiveChildren(false);
        }
        else
        {
            func = false;
        }


    }

    void OnDisable()
    {
        // Cancels a pending show or destroy, so enabling the object again restarts the delay from
        // zero.
        CancelInvoke();
        func = false;
    }

    void DelayFunc()
    {
        func = true;
        SetActiveChildren(true);
        if (destroyTime > 0)
        {
            Invoke("destroyFunc", destroyTime);
        }
    }

    void destroyFunc()
    {
        UnityEngine.Object.Destroy(gameObject);
    }



    void SetActiveChildren(bool activeBool)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(activeBool);
        }

    }
}
