/// <summary>
/// One line of MapPrefab2Ab.txt: the asset bundle that holds a prefab.
/// </summary>
public class MapPrefab2AbBean
{
    public string prefabName;
    public string abName;
}
