/// <summary>
/// Data record that ties an integer ID to a story dialog name, a voice, a head image, a role ID and
/// a voice group.
/// </summary>
public class StoryEvent
{
    public int    ID;
    public string StoryDialogName;
    public string VioceBgm;
    public string StoryDialog_HeadImg;
    public string StoryDialog_RoleID;
    public string VoiceGroup;
}
