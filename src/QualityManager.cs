/*
 * Gives quality levels 0 and 1 their render pipelines at startup, restores the saved level, and
 * switches between the two while reporting the level's translated name.
 */
using UnityEngine;
using UnityEngine.Rendering;


public class QualityManager : Singleton<QualityManager>
{
    public RenderPipelineAsset normalQualityLevel;
    public string normalQualityLevelLocalizationPath;
    public RenderPipelineAsset highQualityLevel;
    public string highQualityLevelLocalizationPath;

    protected override void Awake()
    {
        base.Awake();

        // Each pipeline assignment applies to the level active at that moment, which is why the
        // level is set before each assignment.
        QualitySettings.SetQualityLevel(0);
        QualitySettings.renderPipeline = normalQualityLevel;

        QualitySettings.SetQualityLevel(1);
        QualitySettings.renderPipeline = highQualityLevel;

        // With nothing saved, mobile starts at level 0 and other platforms at level 1.
        if (Application.isMobilePlatform)
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityLevel", 0));
        }
        else
        {
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QualityLevel", 1));
        }
    }

    public void SwitchQualityLevel()
    {
        // (level + 1) % 2 switches between 0 and 1, and the result is saved for the next launch.
        QualitySettings.SetQualityLevel((QualitySettings.GetQualityLevel() + 1) % 2);

        PlayerPrefs.SetInt("QualityLevel", QualitySettings.GetQualityLevel());
    }

    public string GetCurrentTranslatedQualityLevel()
    {
        return I2.Loc.LocalizationManager.GetTranslation(QualitySettings.GetQualityLevel() == 0
            ? normalQualityLevelLocalizationPath
            : highQualityLevelLocalizationPath);
    }
}
