/// <summary>
/// A panel to load ahead: its resource path and the name it is registered and shown under.
/// </summary>
public class LoadBeforehandVo
{
    public string path;
    public string name;

    public LoadBeforehandVo(string path, string name)
    {
        this.path = path;
        this.name = name;
    }
}
