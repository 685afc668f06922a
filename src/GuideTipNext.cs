using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
// ReSharper disable once CheckNamespace
public class GuideTipNext : MonoBehaviour,IPointerClickHandler 
{
	#region private字段
	/// <summary>
	/// Used as a set: a tap here advances the guide only on steps 5, 6 and 23.
	/// </summary>
	private readonly Dictionary<byte, byte> Dic_Can = new Dictionary<byte, byte>();
	#endregion
	// Use this for initialization
	void Start () 
	{
		Dic_Can.Add(5,5);
		Dic_Can.Add(6,6);
		Dic_Can.Add(23,23);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// Clicks on any other step, or before Start fills the set, are ignored.
		if(!Dic_Can.ContainsKey(Commons.Instance.byGuideStep))
		{
			return;
		}
		Commons.Instance.GuideCanvasScript.NextStep();
	}
}
