using UnityEngine;
using UnityEngine.UI;
public class StudyRewardPanel : MonoBehaviour
{
    public Text _getValueText;
    public Text _workTimeText;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Both strings are shown exactly as passed; callers format them.
    /// </summary>
    public void SetText(string value,string time)
    {
        _getValueText.text = value;
        _workTimeText.text = time;
    }
}
