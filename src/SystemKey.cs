/// <summary>
/// Main-screen button ids in MainBtnsCtr.listAniBtn used by the chat and work buttons; the same
/// numbers as EnumMainBtn.WX and EnumMainBtn.WK.
/// </summary>
public enum SystemKey : byte
{
    TALK_BUTTON = 0,
    WORK_BUTTON = 4,
}
