using UnityEngine;

/// <summary>
/// One shared MonoBehaviour: the one in the scene, or else a new object named after the class,
/// kept across scene loads.
/// </summary>
public class MonoSingletion<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    GameObject obj = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
