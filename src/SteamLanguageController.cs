/*
 * Reconciles a platform language name with the game's stored language choice in player
 * preferences. SetLanguage passes the current platform language through fixLanguage and compares
 * it with the stored steamLanguage value. On first run both keys are set from it; when it has
 * changed, it overrides the game language; otherwise a saved language choice is kept. Each path
 * ends by letting logoScript be skipped, if it is assigned.
 */
using UnityEngine;

public class SteamLanguageController : MonoBehaviour {

    public Logo logoScript;
    public void SetLanguage()
    {
        string steam_language = "";
        string game_language = "";
        string curr_lang = "";
        curr_lang = fixLanguage(curr_lang);

        if (PlayerPrefs.HasKey("steamLanguage"))
        {
            steam_language = PlayerPrefs.GetString("steamLanguage", curr_lang);
        }
        else
        {
            PlayerPrefs.SetString("steamLanguage", curr_lang);
            PlayerPrefs.SetString("language", curr_lang);

            steam_language = curr_lang;
            game_language = curr_lang;

            Debug.Log("STEAM FIRST OPEN = Steam language = " + curr_lang + " Game language = " + game_language);
            if (logoScript != null) logoScript.canSkip = true;
            return;
        }

        // A changed platform language wins over a language the player picked earlier.
        if (!steam_language.Equals(curr_lang))
        {
            PlayerPrefs.SetString("steamLanguage", curr_lang);
            PlayerPrefs.SetString("language", curr_lang);
            game_language = curr_lang;

            Debug.Log("STEAM IS MAIN = Steam language = " + curr_lang + " Game language = " + game_language);
            if (logoScript != null) logoScript.canSkip = true;
            return;
        }

        // Unchanged platform language: keep the saved game language, or fill it from the platform
        // value when none is saved.
        if (PlayerPrefs.HasKey("language"))
        {
            game_language = PlayerPrefs.GetString("language", curr_lang);
        }
        else
        {
            PlayerPrefs.SetString("language", steam_language);
            game_language = steam_language;
        }

        Debug.Log("Steam language = " + steam_language + " Game language = " + game_language);

        if (logoScript != null) logoScript.canSkip = true;
    }

    /// <summary>
    /// Maps platform language names to the game's own language keys. Two names can share a key
    /// (portuguese and brazilian, spanish and latam), and unknown names pass through unchanged.
    /// </summary>
    private string fixLanguage(string lan)
    {
        switch(lan)
        {
            case "german":
                return "deutsch";
            case "spanish":
                return "espanol";
            case "french":
                return "francis";
            case "italian":
                return "italiano";
            case "koreana":
                return "korean";
            case "portuguese":
                return "portugales";
            case "russian":
                return "ruski";
            case "turkish":
                return "turkey";
            case "brazilian":
                return "portugales";
            case "latam":
                return "espanol";
            case "schinese":
                return "chinese";
        }
        return lan;
    }
}
