/// <summary>
/// Data record per role ID with a name and string fields for icon, image and sound.
/// </summary>
public class RoleDressAttr
{
    public int RoleID;
    public string Name;
    public string MainHeadIcon;
    public string Girlimg;
    public string LDtx;
    public string Sound;
}
