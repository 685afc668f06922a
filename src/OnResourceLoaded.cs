/// <summary>
/// Called when a resource has loaded: the asset (or instance for a GameObject; null when missing)
/// and the arguments given with the request.
/// </summary>
public delegate void OnResourceLoaded(UnityEngine.Object o, OnResourceLoadedArgs args);
