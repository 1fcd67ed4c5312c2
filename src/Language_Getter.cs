/// <summary>
/// Code of the game's current language (sent as the buyer's country with a purchase check).
/// </summary>
public class Language_Getter
{
	static readonly string[] codes = { "zh", "en", "ko", "ja", "de" };

	public static string LanguageCode {
		get { return codes[(int)Game.systemLanguage]; }
	}
}
