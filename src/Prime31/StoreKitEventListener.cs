/*
 * An empty Unity component that declares no handlers or state of its own.
 */
using UnityEngine;


namespace Prime31
{
    public class StoreKitEventListener : MonoBehaviour
    {
    }
}
