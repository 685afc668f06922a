using UnityEngine;
using UnityEngine.UI;
using LitJson;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback button that opens the gold purchase; it has no state of its own.
/// </summary>
public class ClothChargeBtn : MonoBehaviour ,IPointerClickHandler,IPointerUpHandler,IPointerDownHandler{

	/// <summary>
	/// 出现的顺序
	/// </summary>
	public byte order;
	/// <summary>
	/// 动画播放
	/// </summary>
	public Animation _animation;


	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}

	/// <summary>
	/// Releasing restores the "Normal" clip, so press and release always come in pairs.
	/// </summary>
	public void OnPointerUp(PointerEventData eventData)
	{
		_animation.Play("Normal");
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		_animation.Play("Press");
	}
	public void OnPointerClick(PointerEventData eventData)
	{
		// Only a full click buys; a press dragged off the button just plays the animations.
		PlayerInfo.Instance.BuyGold();
	}

	public void Click()
	{
		

	}


}
