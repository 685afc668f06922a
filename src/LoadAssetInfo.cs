/// <summary>
/// Pairs a loader with its progress value.
/// </summary>
public class LoadAssetInfo
{
	public LoadAsset asset; //下载器
	public float progress; //进度
}
