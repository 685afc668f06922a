/// <summary>
/// Data record that maps an integer ID to a voice name and an integer type.
/// </summary>
public class VoiceConfig
{
    public int          ID           ;
    public string       VoiceName    ;
    public int          Type         ;
}
