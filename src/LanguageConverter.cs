using System.Collections.Generic;

/// <summary>
/// Turns a system language's lowercase name into the two-letter code used as an XML node name.
/// </summary>
public static class LanguageConverter {

	private static Dictionary<string, string> codes = new Dictionary<string, string> {
		{ "danish", "da" }, { "dutch", "nl" }, { "english", "en" }, { "finnish", "fi" }, { "french", "fr" },
		{ "german", "de" }, { "italian", "it" }, { "japanese", "ja" }, { "norwegian", "no" }, { "polish", "pl" },
		{ "portuguese", "pt" }, { "russian", "ru" }, { "spanish", "es" }, { "swedish", "sv" }, { "turkish", "tr" }
	};

	/// <summary>
	/// "en" for a language without a code.
	/// </summary>
	public static string convertLan(string language){
		string code;
		return codes.TryGetValue(language, out code) ? code : "en";
	}
}
