/*
 * Static wrapper over I2 Localization's LocalizationManager. It translates terms with a fallback
 * to the term itself, lists terms sorted ordinally without regard to case, and reads or sets the
 * current language.
 */
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

namespace Velravex {
    public static class VelravexLocalization {
        public static string GetTranslation(string term, bool silent = false) {
            // A null or empty term returns an empty string without a lookup.
            if (string.IsNullOrEmpty(term)) {
                return string.Empty;
            }

            var result = LocalizationManager.GetTranslation(term);
            if (string.IsNullOrEmpty(result)) {
                if (!silent) {
                    Debug.LogWarning("can't find localization for " + term);
                }

                // A missing translation returns the term itself, so text still shows. silent only
                // suppresses the warning.
                return term;
            }

            return result;
        }

        public static List<string> GetTerms() {
            var terms = LocalizationManager.GetTermsList();
            terms.Sort(System.StringComparer.OrdinalIgnoreCase);
            return terms;
        }

        public static string GetCurrentLanguage() {
            return LocalizationManager.CurrentLanguage;
        }

        public static void SetLanguage(string language) {
            // The language code is looked up from the name, then both are applied together.
            var code = LocalizationManager.GetLanguageCode(language);
            LocalizationManager.SetLanguageAndCode(language, code);
        }

        public static List<string> GetAllLanguages() {
            return LocalizationManager.GetAllLanguages(true);
        }
    }
}
