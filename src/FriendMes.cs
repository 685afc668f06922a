using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One contact row on the first chat panel: which girl it opens, her head icon, and the press
/// animation played while the row is held.
/// </summary>
public class FriendMes : MonoBehaviour {

    public byte byWitchWoman;
    public RawImage _headIcon;
    public Animation _animation;

    public void PressAni()
    {
        _animation.Play("Press");
    }

    public void NormalAni()
    {
        _animation.Play("Normal");
    }
}
