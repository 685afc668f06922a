/// <summary>
/// Data record for one story dialog line, holding a role and action, an integer type, a title and
/// text, a next ID, and settings such as time, cost, voice and background image, mostly kept as
/// strings.
/// </summary>
public class StoryDialog
{
    public int    ID                       ;
    public string RoleID                   ;
    public string RoleAction               ;
    public int    Dtype                    ;
    public string Title                    ;
    public string Dialog                   ;
    public string NextID                   ;
    public string Time                     ;
    public string Change                   ;
    public string PowerSection             ;
    public string IsPower                  ;
    public string Liking                   ;
    public string Cost                     ;
    public string IsTwitter                ;
    public string VoiceName                ;
    public string BGImg                        ;
}
