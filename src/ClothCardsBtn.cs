/*
 * Card button that asks the server for the voucher data and opens the draw page with it. When that
 * page hides, the button restores the street background and refreshes the clothing page and its
 * counters.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using LitJson;
using PribeZa.UI;

public class ClothCardsBtn : MonoBehaviour, IPointerClickHandler,IPointerDownHandler,IPointerUpHandler {
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		
	}
	
	public void OnPointerClick(PointerEventData eventData)
	{
		// On success the street background is hidden and the draw page is shown with the reply's
		// "data"; the error callback does nothing.
		NetLinkerManager.Http_Get_Bytes_Sign("dessert/voucher",new DELE_VOID_JsonData((jd)=>{
			JsonData json=jd;
			
			UIStreetMainPage.OpenBackGround(false);
			
			TTUIPage.ShowPage<UIDrawMainPage>(json["data"]);
			
			// Runs when the draw page hides. The counters refreshed depend on byWtichPanel: when
			// it is 1, the current girl's piece and NPC unlock counts are reloaded; otherwise the
			// overall count is reloaded.
			TTUIPage.GetPage<UIDrawMainPage>().mHindCall=(o)=>{ 
				UIStreetMainPage.OpenBackGround(true);
				TTUIPage.GetPage<UIClothMainPage>().Refresh();
				
				if(ClothPanel.Instance.byWtichPanel==1)
				{
					ClothPanel.Instance.ClothChangeScript.GetPeaceCount();
					ClothPanel.Instance.ClothChangeScript.GetNPCUnLock();
				}
				else
				{
					ClothPanel.Instance.ClothUSScript.GetAllCount();
				}
			};
		}),new DELE_VOID_STRING((err)=>{
		}),5);
	}
}
