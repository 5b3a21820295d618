/*
 * Serializable pair of a TMP text and an I2 term path. It fills the text with the translation of
 * that path plus a gender and number suffix, and a missing translation becomes an empty string in
 * every method.
 */
using System;
using I2.Loc;
using TMPro;

[Serializable]
public class LocalizedTMP
{
	public TMP_Text text;
	public string localizationPath;

	public void UpdateText(GenderAndNumber gender_and_number = GenderAndNumber.None)
	{
		text.text =
			LocalizationManager.GetTranslation(localizationPath + GetSuffixesFromGenderAndNumber(gender_and_number)) ??
			"";
	}

	/// <summary>
	/// Here the translation is the format string and arg fills its placeholders;
	/// UpdateTextWithFormat does the reverse and puts the translation into the given format.
	/// </summary>
	public void UpdateText(string arg, GenderAndNumber gender_and_number = GenderAndNumber.None)
	{
		text.text = string.Format(
			LocalizationManager.GetTranslation(localizationPath + GetSuffixesFromGenderAndNumber(gender_and_number)) ??
			"", arg);
	}

	public void UpdateTextWithFormat(string format, GenderAndNumber gender_and_number = GenderAndNumber.None)
	{
		text.text = string.Format(format,
			LocalizationManager.GetTranslation(localizationPath + GetSuffixesFromGenderAndNumber(gender_and_number)) ??
			"");
	}

	public string GetTranslation(GenderAndNumber gender_and_number = GenderAndNumber.None)
	{
		return LocalizationManager.GetTranslation(localizationPath + GetSuffixesFromGenderAndNumber(gender_and_number)) ??
		       "";
	}

	/// <summary>
	/// Maps the enum to a term suffix: for example, path "Item" with MasculinePlural is looked up
	/// as "Item_Masculine_Plural". None adds nothing, and an undefined value throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	private string GetSuffixesFromGenderAndNumber(GenderAndNumber gender_and_number)
	{
		var suffixes = "";

		switch (gender_and_number)
		{
			case GenderAndNumber.None:
				suffixes = "";
				break;
			case GenderAndNumber.Masculine:
				suffixes = "_Masculine";
				break;
			case GenderAndNumber.MasculineSingular:
				suffixes = "_Masculine_Singular";
				break;
			case GenderAndNumber.MasculinePlural:
				suffixes = "_Masculine_Plural";
				break;
			case GenderAndNumber.Feminine:
				suffixes = "_Feminine";
				break;
			case GenderAndNumber.FeminineSingular:
				suffixes = "_Feminine_Singular";
				break;
			case GenderAndNumber.FemininePlural:
				suffixes = "_Feminine_Plural";
				break;
			case GenderAndNumber.Singular:
				suffixes = "_Singular";
				break;
			case GenderAndNumber.Plural:
				suffixes = "_Plural";
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(gender_and_number), gender_and_number, null);
		}

		return suffixes;
	}
}
