/// <summary>
/// Panel a help entry jumps to (help.json "jump", kept in Commons.byChangePanel); 0 is no jump.
/// </summary>
public enum EnumChange : byte
{
    WXChange = 1,
    PYChange = 2,
    MIChange = 3,
    PhoneChange = 4,
    STChange = 5,
    WKChange = 6,
    NewsChange = 7,
    VipChange = 8,
}
