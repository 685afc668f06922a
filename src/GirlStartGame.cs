using UnityEngine;
using UnityEngine.UI;
using LitJson;

/// <summary>
/// Profile view filled from GirlBaseInfo; GirlPosObj marks where the moving card stops.
/// </summary>
public class GirlStartGame : MonoBehaviour {

    /// <summary>
    /// 页面初始位置
    /// </summary>
    public GameObject GirlPosObj;
    /// <summary>
    /// 名字Text
    /// </summary>
    public Text _nameText;
    /// <summary>
    /// 三围Text
    /// </summary>
    public Text _sanweiText;
    /// <summary>
    /// 身高Text
    /// </summary>
    public Text _tallText;
    /// <summary>
    /// 年龄Text
    /// </summary>
    public Text _ageText;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// 设置女主基础信息
    /// </summary>
    /// <param name="GBI"></param>
    public void SetGirlBaseInfo(GirlBaseInfo GBI)
    {
        _nameText.text = GBI.strName;
        // The name is also stored globally for later screens.
        Commons.Instance.strGirleName = GBI.strName;
        _sanweiText.text = GBI.strSanwei;
        // A zero height or age means unknown and is shown as "??".
        if (GBI.byHeight == 0)
        {
            _tallText.text = "??";
        }
        else
        {
            _tallText.text = GBI.byHeight + "CM";
        }
        if (GBI.byAge == 0)
        {
            _ageText.text = "??";
        }
        else
        {
            _ageText.text = GBI.byAge.ToString();
        }
    }
}
