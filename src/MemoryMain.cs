/*
 * Creates one MemoryMZSelect button per girl under ContentObj, naming each from BaseInfo.json by
 * index, then calls MemoryPanel.JumpOut once every button exists. Compare refreshes each button's
 * counters and dictionaries; JumpIn and JumpOut toggle the girl-select background.
 */
using System.Collections;
using UnityEngine;

public class MemoryMain : MonoBehaviour {
    public GameObject ContentObj;

    public MemoryMZSelect[] arr_MMZS;

    // Use this for initialization
    void Start() {
        StartCoroutine(CreateGirls());
    }

    // Update is called once per frame
    void Update () {
		
	}

    public IEnumerator CreateGirls()
    {
        yield return StartCoroutine(IECreateGirls());
        MemoryPanel.Instance.JumpOut();
    }

    public IEnumerator IECreateGirls()
    {
        string path = string.Format("{0}BaseInfo/BaseInfo.json", ManagerScript.Instance.AssetsPath);
        WWW content = new WWW(path);

        yield return content;

        LitJson.JsonData jsonCont = LitJson.JsonMapper.ToObject(content.text);

        // The girl count comes from m_GirlInfo, so BaseInfo.json needs at least that many entries.
        arr_MMZS = new MemoryMZSelect[GameMain.m_GirlInfo.Count];

        for (int i = 0; i < GameMain.m_GirlInfo.Count; i++)
        {
            GameObject clone = Instantiate(Resources.Load("Memory/MemoryGirl")) as GameObject;
            
            // Yielding a plain object waits one frame before the clone is parented.
            yield return clone;

            clone.transform.SetParent(ContentObj.transform);

            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;

            arr_MMZS[i] = clone.GetComponent<MemoryMZSelect>();

            // SetGirl is started without waiting, so JumpOut can run before the girls' JSON and
            // icons have loaded.
            StartCoroutine( arr_MMZS[i].SetGirl(jsonCont[i]["name"].ToString(), (byte)i));
        }
    }

    public void Compare()
    {
        for (int i = 0; i < arr_MMZS.Length; i++)
        {
            arr_MMZS[i].UpdateLock();
            arr_MMZS[i].CompareValue();
            arr_MMZS[i].SetUnlockAgain();
        }


    }

    public void JumpIn()
    {
        MemoryPanel.Instance.GirlSelectBackObj.SetActive(false);
    }

    public void JumpOut()
    {
        MemoryPanel.Instance.GirlSelectBackObj.SetActive(true);
    }


}
