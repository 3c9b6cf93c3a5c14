/*
 * Chooses the UI language on first launch only: the device language if it is English or Russian,
 * otherwise English, stored under the 'Language' PlayerPrefs key. Later launches keep whatever is
 * stored.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using UnityEngine;

namespace Caves.System
{
    [ExcludeFromCodeCoverage]
    public class LocalizationInitializer : MonoBehaviour
    {
        public static string[] PossibleLanguages
        {
            get
            {
                return new[] { SystemLanguage.English.ToString(), SystemLanguage.Russian.ToString() };
            }
        }

        public void Awake()
        {
            if (!PlayerPrefs.HasKey("Language"))
            {
                string systemLanguage = Application.systemLanguage.ToString();
                PlayerPrefs.SetString("Language", PossibleLanguages.Contains(systemLanguage) ? systemLanguage : PossibleLanguages[0]);
            }
        }
    }
}
