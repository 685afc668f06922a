/// <summary>
/// Main tutorial steps named by their step number (GuideCanvas.StepFuncN): CJP39 asks for the
/// friend-circle button, CJP48, CJP61 and CJP87 close every guide panel.
/// </summary>
public enum EnumGuide : byte
{
    CJP39 = 39,
    CJP48 = 48,
    CJP61 = 61,
    CJP87 = 87,
}
