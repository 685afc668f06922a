/*
 * Fills a grid of child CalendarNumber cells with the current in-game month for the selected girl.
 * Start collects the cells in hierarchy order and then starts the GetMonthDay coroutine.
 * GetMonthDay loads a per-girl calendar JSON, adds up month lengths to find which month holds the
 * girl's Day, and stores that month and the day within it. TheTime then writes this month's
 * numbers, the overflow days from the neighbouring months and the special-event days, and asks
 * CalendarPanel to play its JumpOut animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class CalendarNumbers : MonoBehaviour {
	public List<CalendarNumber> List_CN=new List<CalendarNumber>();
	/// <summary>
	/// Day number within the month found by GetMonthDay, counted from 1.
	/// </summary>
	public int iToday;

	[HideInInspector]
	public CalendarNumber _witchNumber;
	
	//特殊事件JSON
	private CalendarSp[] Arr_CSP;

	//月份顺序
	private byte byMonthOrder;
	/// <summary>
	/// The month entry that contains the girl's current Day; TheTime reads "month", "dCount",
	/// "sDay", "bDay" and "sp" from it.
	/// </summary>
	private JsonData MonthJson;

	// Use this for initialization
	void Start () 
	{
		// Cell order comes from the child hierarchy, so index i is grid position i, counted seven
		// to a row.
		CalendarNumber[] numberArr=gameObject.GetComponentsInChildren<CalendarNumber>();
		for(int i=0;i<numberArr.Length;i++)
		{
			List_CN.Add(numberArr[i]);
		}
		StartCoroutine(GetMonthDay());
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	//获取当前月的天数
	public IEnumerator GetMonthDay()
	{
		// The file index is 1001 plus the girl order, so order 2 loads calendar_1003.json.
		string path=string.Format("{0}Calendar/calendar_{1}.json",ManagerScript.Instance.AssetsPath,1001+Commons.Instance.byGirlOrder);

		WWW Index=new WWW(path);

		yield return Index;

		JsonData Content=JsonMapper.ToObject(Index.text);

		int countDay=0;

		// Running totals pick the month: with dCount 31 then 28 and Day 40, the first month
		// reaches 31 (below 40) and the second reaches 59, so the second month is chosen and
		// iToday is 40 − 31 = 9.
		for(int i=0;i<Content.Count;i++)
		{
			countDay+=(int)Content[i]["dCount"];

			if(GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day<=countDay)
			{
				MonthJson=Content[i];

				int countDay2=countDay-(int)Content[i]["dCount"];

				iToday=GameMain.m_GirlInfo[Commons.Instance.byGirlOrder].Day-countDay2;

				break;
			}

		}

		TheTime();
	}


	private void TheTime()
	{
		CalendarPanel.Instance._monthText.text=MonthJson["month"].ToString();

		int iCount=(int)MonthJson["dCount"];

		byte sDay=(byte)(int)MonthJson["sDay"];

		//正数日期赋值
		int number=1;
		// sDay is the grid index of day 1. Cells whose column i%7 is 0 or 6 get the weekend style.
		// This loop numbers every cell to the end of the grid, and the next-month loop below
		// overwrites the cells past the month's end, so the two loops must keep this order.
		for(int i=sDay;i<List_CN.Count;i++)
		{
			if(i%7==0||i%7==6)
			{
				List_CN[i].SetSunNumber(number);
			}
			else
			{
				List_CN[i].SetNumber(number);
			}
			
			number++;
		}


		//赋值上个月日期
		number=(byte)(int)MonthJson["bDay"];
		// Walks back from the cell before day 1, counting down from bDay, so the previous month's
		// last days fill the leading cells.
		for(int i=sDay-1;i>=0;i--)
		{
			List_CN[i].SetOtherNumber(number);
			number--;
		}

		//赋值下个月日期
		number=1;
		// The cells after the last day, at index sDay+dCount and beyond, restart at 1.
		for(int i=sDay+iCount;i<List_CN.Count;i++)
		{
			List_CN[i].SetOtherNumber(number);
			number++;
		}


		//特殊赋
		JsonData spJson=(JsonData)MonthJson["sp"];
		// Each "day" in "sp" counts from 1, so its cell is sDay + day − 1; a day of 1 with sDay 3
		// marks cell 3.
		for(int i=0;i<spJson.Count;i++)
		{
			StartCoroutine(List_CN[sDay+((int)spJson[i]["day"]-1)].SetSpDay(spJson[i]["name"].ToString(),spJson[i]["img"].ToString(),spJson[i]["des"].ToString(),(byte)(int)spJson[i]["type"]));
		}

		CalendarPanel.Instance.JumpOut();
	}
}
