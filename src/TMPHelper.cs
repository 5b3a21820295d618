using TMPro;

/// <summary>
/// Helper API TMP to display specific values
/// </summary>
public static class TMPHelper
{
    public static void SetSignedTextValue(TMP_Text tmp, int value)
    {
        // Zero is shown as "+0".
        tmp.text = value >= 0 ? $"+{value}" : $"{value}";
    }
}
