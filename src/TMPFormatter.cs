/*
 * Rewrites shorthand markers in a TMP text into rich-text tags. ++x++, --x-- and %%x%% are wrapped
 * in <$+>, <$-> and <$%> tag pairs, and ##id#label## becomes a link followed by a keyword icon
 * sprite.
 */
using System.Text.RegularExpressions;
using NaughtyAttributes;
using TMPro;
using UnityEngine;

public class TMPFormatter : MonoBehaviour
{
	private TMP_Text _linkedText;
	private static string _linkIconColor = "#3443BA";

	// Start is called before the first frame update
	private void Start()
	{
		_linkedText = GetComponent<TMP_Text>();
		UpdateLinksAppearance();
	}

	/// <summary>
	/// The NaughtyAttributes Button attribute lets this run from the inspector, which is why the
	/// text component is fetched lazily when Start has not run.
	/// </summary>
	[Button]
	public void UpdateLinksAppearance()
	{
		if (!_linkedText) _linkedText = GetComponent<TMP_Text>();
		var formatted_text = _linkedText.text;

		formatted_text = ReplacePlusTags(formatted_text);
		formatted_text = ReplaceMinusTags(formatted_text);
		formatted_text = ReplaceLinkTags(formatted_text);
		formatted_text = ReplaceTutoTags(formatted_text);

		_linkedText.text = formatted_text;
	}


	private static string WrapLinks(string input, string open_tag, string close_tag)
	{
		var result = Regex.Replace(input, @"(<link=.*?>[\s\S]*?</link>)", open_tag + "$1" + close_tag, RegexOptions.Compiled);
		return result;
	}

	public static string ReplaceLinkTags(string input)
	{
		// Example: ##Fire#flames## becomes <$?><link="Fire">flames</link>, then the icon sprite
		// and </$?>. The lazy groups make each marker pair with its nearest closing marker.
		var result = Regex.Replace(input, @"##([\s\S]*?)#([\s\S]*?)##",
			"<$?><link=\"$1\">$2</link> <sprite name=\"sp_KeyWordIcon\" color=" + _linkIconColor + "></$?>");
		return result;
	}

	public static string ReplacePlusTags(string input)
	{
		var result = Regex.Replace(input, @"\+\+([\s\S]*?)\+\+", "<$$+>$1</$$+>");
		return result;
	}

	public static string ReplaceMinusTags(string input)
	{
		var result = Regex.Replace(input, @"--([\s\S]*?)--", "<$$->$1</$$->");
		return result;
	}

	public static string ReplaceTutoTags(string input)
	{
		var result = Regex.Replace(input, @"%%([\s\S]*?)%%", "<$$%>$1</$$%>");
		return result;
	}
}
