using UnityEngine;
using UnityEngine.EventSystems;

public class CreateScreenHeart : MonoBehaviour, IPointerClickHandler {
  public Transform theParent;
  // Use this for initialization
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// Every click on this object spawns one heart under theParent and plays the touch sound.
  /// </summary>
  public void OnPointerClick(PointerEventData eventData) {
    Commons.Instance.CreateHeart(theParent);
    MainAudioSources.Instance.PlayEffectSound2(eButtons.touch);
  }
}
