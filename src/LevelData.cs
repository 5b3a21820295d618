/// <summary>
/// Bundles a level's asset, its localized name and intro, and its ordered steps, as assembled by
/// Level_ScriptableObject.GetLevelData. Only the asset field stays writable after construction.
/// </summary>
public class LevelData
{
    public Level_ScriptableObject LevelScriptableObject;
    public string Name { get; private set; }
    public string Intro { get; private set; }
    public LevelStepData[] Steps { get; private set; }

    public LevelData(
        Level_ScriptableObject level_scriptable_object,
        string name,
        string intro,
        LevelStepData[] steps
    )
    {
        LevelScriptableObject = level_scriptable_object;
        Name = name;
        Intro = intro;
        Steps = steps;
    }
}
