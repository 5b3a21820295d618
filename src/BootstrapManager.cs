using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the persistent root: opens the main menu at start and loads levels into the game
/// scene. Its coroutines survive the scene loads they trigger.
/// </summary>
public class BootstrapManager : Singleton<BootstrapManager>
{
    public delegate void LoadLevelStartedHandler();

    public delegate void LoadLevelFinalizedHandler(LevelData level_data);

    [field: SerializeField, Tooltip("The scene holding the main menu")]
    private string MainMenuSceneName { get; set; }

    [field: SerializeField, Tooltip("The scene in which levels are played")]
    private string GameSceneName { get; set; }

    public event LoadLevelStartedHandler LoadLevelStarted;

    public event LoadLevelFinalizedHandler LoadLevelFinalized;

    private void Start()
    {
        SceneManager.LoadScene(MainMenuSceneName);
    }

    public void LoadLevel(Level_ScriptableObject level)
    {
        StartCoroutine(LoadLevelCoroutine(level));
    }

    private IEnumerator LoadLevelCoroutine(Level_ScriptableObject level)
    {
        LoadLevelStarted?.Invoke();

        float transition_duration = TransitionManager.Instance.TransitionDurationComputed;
        yield return new WaitForSeconds(transition_duration);

        // The loading screen is fully shown before the game scene loads behind it.
        TransitionManager.Instance.FadeToLoadingScreen(transition_duration);
        yield return new WaitForSeconds(transition_duration);
        SceneManager.LoadScene(GameSceneName);

        // One frame lets the game scene's Awake and Start run, where its managers subscribe.
        yield return null;

        LevelData level_data = level.GetLevelData();
        TransitionManager.Instance.FadeFromLoadingScreen(transition_duration);

        LoadLevelFinalized?.Invoke(level_data);
    }

    public void ReloadGame()
    {
        DontDestroyOnLoadManager.Instance.SkipToLevelSelection = true;
        SceneManager.LoadScene(MainMenuSceneName);
    }
}
