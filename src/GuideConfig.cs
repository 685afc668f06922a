/// <summary>
/// One step of a config-driven guide: the voice to play, the path of the object to highlight
/// (empty: the whole screen advances the guide), the hint text and its position as the JSON array
/// "[x,y,scale]".
/// </summary>
public class GuideConfig
{
    public string VoiceName;
    public string ObjPath;
    public string Des;
    public string DesPos;
}
