/*
 * Exposes the DragCardsPanel whose Start ran most recently through a static Instance.
 */
using UnityEngine;

public class DragCardsPanel : MonoBehaviour
{
    static DragCardsPanel _instance;
    void Start()
    {
        _instance = this;
    }

    void Update()
    {

    }

    public static DragCardsPanel Instance
    {
        get
        {
            return _instance;
        }
    }
}
