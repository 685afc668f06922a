/*
 * Closes the memory panel: it shows the main UI unless MainBtnsCtr reports bIsGuildChange, calls
 * Commons.MemoryCollect, then deactivates the panel, which triggers MemoryPanel.OnDisable.
 */
using UnityEngine;

public class MemoryReturnEvent : MonoBehaviour {

    #region 本地――非静态――变量
    #endregion

    #region 共有――非静态――变量

    #endregion

    #region 本地――非静态――方法

    #endregion

    #region 共有――非静态――方法
		
		void Start()
    {
    
    }

    void Update()
    {

    }

    public void Click()
    {
	  	if(!MainBtnsCtr.Instance.bIsGuildChange)
      {
          GameMain.Instance.ShowUI();
      }
      Commons.Instance.MemoryCollect();
      MemoryPanel.Instance.gameObject.SetActive(false);
    }

    public void JumpOver()
    {
      
    }
    #endregion

}
