/*
 * Relays the Entity base's render and logic update hooks to two static events, so code that is not
 * an Entity can subscribe to per-frame and fixed-step ticks. GetInstance returns null until
 * PreInit has run.
 */
using UnityEngine;
using Utility;

public class MonoBehaviourForSCO : Entity
{
    private static MonoBehaviourForSCO instance;
    public delegate void VoidUpdate();
    public static event VoidUpdate DoUpdate;
    public static event VoidUpdate DoFixedUpdate;
    public static MonoBehaviourForSCO GetInstance()
    {
        return instance;
    }

    protected override void PreInit()
    {
        instance = this;
    }

    protected override void RenderUpdate()
    {
        // Raising an event that has no subscribers would throw, hence the null checks here and in
        // LogicUpdate.
        if (DoUpdate != null)
        {
            DoUpdate();
        }
    }

    protected override void LogicUpdate()
    {
        if (DoFixedUpdate != null)
        {
            DoFixedUpdate();
        }
    }

}
