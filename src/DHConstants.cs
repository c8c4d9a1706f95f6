/// <summary>
/// Holds the PlayerPrefs key names for coins and for removing ads.
/// </summary>
public class DHConstants {

	// PlayerPrefs keys.
	public const string PREF_COINS = "coins";
	public const string PREF_REMOVE_ADS = "remove_ads";
}
