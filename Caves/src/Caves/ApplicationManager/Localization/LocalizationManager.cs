/*
 * Picks the interface language on first run, stores it in PlayerPrefs under "Language", and cycles
 * through the supported languages on request. The array order sets both the fallback, which is its
 * first entry, and the cycle order.
 */
using System.Linq;
using UnityEngine;
using System;

namespace Caves.ApplicationManager.Localization
{
    public class LocalizationManager : IManager
    {
        private const string Brazilian = "Brazilian-Portuguese";
        
        private readonly string[] _possibleLanguages = new string[] {
			SystemLanguage.English.ToString (),
			SystemLanguage.Spanish.ToString (),
			Brazilian,
			SystemLanguage.Polish.ToString (),
			SystemLanguage.Russian.ToString (),
			SystemLanguage.Turkish.ToString ()
        };

        public LocalizationManager()
        {
        }

		/// <summary>
		/// Reads the country of the default Java Locale through Unity's Android bridge; "BR"
		/// selects Brazilian Portuguese whatever the system language is.
		/// </summary>
		bool IsBrazil() {
			AndroidJavaClass activityLocale = new AndroidJavaClass("java.util.Locale");
			AndroidJavaObject defaultLocale = activityLocale.CallStatic<AndroidJavaObject>("getDefault");
			string country = defaultLocale.Call<String>("getCountry");
			return (country == "BR");
		}

        public void Init()
        {
            if (!PlayerPrefs.HasKey("Language"))
            {
				var appLanguage = Application.systemLanguage.ToString();
				if (IsBrazil()) {
					appLanguage = Brazilian;
				}
                // Unsupported languages fall back to the first entry: a German system language
                // stores English.
                PlayerPrefs.SetString("Language", !_possibleLanguages.Contains(appLanguage) 
                        ? _possibleLanguages[0]
                        : appLanguage);
            }
        }

        public void Uninit()
        {
        }

        public void SwitchLanguage()
        {
            var languages = _possibleLanguages;

            var oldLang = PlayerPrefs.GetString("Language");
            // A stored value not in the list gives -1, so the switch lands on index 0; from
            // Turkish, index 5, the index wraps to 0 as well.
            var index = Array.IndexOf(languages, oldLang);

            ++index;

            if (index >= languages.Length)
            {
                index = 0;
            }
            
            // Sets the language through the global Localization class rather than writing
            // PlayerPrefs here.
            global::Localization.language = languages[index];
        }
    }
}
