/// <summary>
/// Language ids, the same values as Translator.LANGUAGE_ID_*.
/// </summary>
public class LANGUAGES {
	public const int ENGLISH = Translator.LANGUAGE_ID_ENGLISH;
	public const int POLISH = Translator.LANGUAGE_ID_POLISH;
}
