using LitJson;

namespace JsonConfig
{
    /// <summary>
    /// Reads the game's JSON configuration files into typed objects.
    /// </summary>
    public static class ConfigFile
    {
        public static T JsonDeserialize<T>(string text)
        {
            return JsonMapper.ToObject<T>(text);
        }
    }
}
