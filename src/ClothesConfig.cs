/// <summary>
/// Plain data row with public fields and no behavior; nothing here checks the values.
/// </summary>
public class ClothesConfig
{
    public int DressID;
    public string DressImgName;
    public string DressHeadPos;
}
