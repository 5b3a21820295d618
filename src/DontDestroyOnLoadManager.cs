/// <summary>
/// Sits on the root of the persistent managers and keeps it across scene loads.
/// </summary>
public class DontDestroyOnLoadManager : Singleton<DontDestroyOnLoadManager>
{
    /// <summary>
    /// Set when leaving a level, so the main menu reopens on the level selection.
    /// </summary>
    public bool SkipToLevelSelection { get; set; }

    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
