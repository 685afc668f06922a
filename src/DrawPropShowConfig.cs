/// <summary>
/// Plain data row; every field except Video and KuID is stored as text.
/// </summary>
public class DrawPropShowConfig
{
    public string ID;
    public string CID;
    public string Name;
    public string Type;
    public string Icon;
    public string Level;
    public int Video;
    public int KuID;
}
