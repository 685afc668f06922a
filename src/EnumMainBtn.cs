/// <summary>
/// Main-screen button ids kept in MainBtnsCtr.listAniBtn, in the order of MainBtnsCtr.ComputeTip's
/// switch.
/// </summary>
public enum EnumMainBtn : byte
{
    WX = 0,
    PY = 1,
    MI = 2,
    Phone = 3,
    WK = 4,
    ST = 5,
    Data = 6,
    Bag = 7,
}
