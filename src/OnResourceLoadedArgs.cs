/// <summary>
/// Arguments handed back unchanged to an OnResourceLoaded callback.
/// </summary>
public class OnResourceLoadedArgs
{
}
