using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One day cell of the calendar. CalendarNumbers numbers the cells of the month (weekend columns and the days of
/// the neighbouring months in their own colours) and marks the special days; a tap on a special day shows its
/// description on the panel.
/// </summary>
public class CalendarNumber : MonoBehaviour, IPointerClickHandler
{
	public CalendarNumbers CalendarNumbersScript;

	public Text _numberText;

	//特殊日子
	public GameObject SpObj;
	public Text _spNameText;
	public RawImage _spImg;

	public Color NormalColor = Color.black;
	public Color SunColor = Color.red;
	public Color OtherColor = Color.gray;

	private string strDescribe;

	public void SetNumber(int number)
	{
		SetText(number, NormalColor);
	}

	public void SetSunNumber(int number)
	{
		SetText(number, SunColor);
	}

	public void SetOtherNumber(int number)
	{
		SetText(number, OtherColor);
	}

	public IEnumerator SetSpDay(string name, string img, string des, byte type)
	{
		strDescribe = des;
		_spNameText.text = name;
		SpObj.SetActive(true);

		bool bLoaded = false;
		UIResourceLoadMgr.LoadAsset_Texture(img, new OptionalSingleParams(delegate { bLoaded = true; }), _spImg);
		while (!bLoaded)
		{
			yield return null;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (strDescribe == null)
		{
			return;
		}
		CalendarNumbersScript._witchNumber = this;
		CalendarPanel.Instance._describeText.text = strDescribe;
	}

	private void SetText(int number, Color color)
	{
		_numberText.text = number.ToString();
		_numberText.color = color;
	}
}
