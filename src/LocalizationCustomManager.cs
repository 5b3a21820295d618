/// <summary>
/// Sets I2 Localization's current language to the given name.
/// </summary>
public class LocalizationCustomManager : Singleton<LocalizationCustomManager>
{
    public void ChangeLanguage(string new_language)
    {
        I2.Loc.LocalizationManager.CurrentLanguage = new_language;
    }
}
