/// <summary>
/// Two plain records: per-girl values, and a street place holding one StreetEvent and an is_refresh
/// value.
/// </summary>
public class StreetGirlInfo
{
    public int girlid;
    public int felling;
    public int fellingfull;
    public int day;
}

//一个街道地点
public class StreetPlaces
{
    public int id;
    public string name;
    public StreetEvent street_event;
    public int is_refresh;

}
