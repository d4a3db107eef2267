// Stand-in for I2 Localization (I2.Loc): terms come from a plain JSON term file, Assets/I2/terms.json:
// {"languages":[{"name":"English","code":"en"},...], "terms":{"TERM":{"English":"text",...}}} (a translation may be keyed by language name or code), or flat {"TERM":"text"}.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        const string PrefsKey = "I2 Language";
        static List<(string name, string code)> languages;
        static Dictionary<string, JObject> terms;
        static bool hasFile;
        static string current;

        public static string TermsPath => Path.Combine(Application.dataPath, "I2", "terms.json");

        static void Load()
        {
            if (terms != null) return;
            languages = new List<(string, string)>();
            terms = new Dictionary<string, JObject>();
            hasFile = File.Exists(TermsPath);
            if (!hasFile) return;
            var root = JObject.Parse(File.ReadAllText(TermsPath));
            foreach (var l in root["languages"] as JArray ?? new JArray())
                languages.Add(l.Type == JTokenType.String ? ((string)l, "") : ((string)l["name"], (string)l["code"] ?? ""));
            if (root["terms"] is JObject t)
                foreach (var p in t.Properties()) terms[p.Name] = p.Value as JObject ?? new JObject();
            else // a flat {"TERM":"text"} file: the text in every language
                foreach (var p in root.Properties()) if (p.Value.Type == JTokenType.String) terms[p.Name] = new JObject { [languages.Count > 0 ? languages[0].name : "English"] = p.Value };
        }

        public static void Reload() { terms = null; current = null; }

        public static string CurrentLanguage
        {
            get
            {
                Load();
                if (current == null)
                {
                    var saved = PlayerPrefs.GetString(PrefsKey, "");
                    current = languages.Any(l => l.name == saved) ? saved : languages.Count > 0 ? languages[0].name : "English";
                }
                return current;
            }
            set => SetLanguageAndCode(value, GetLanguageCode(value));
        }

        public static string CurrentLanguageCode => GetLanguageCode(CurrentLanguage);

        public static List<string> GetAllLanguages(bool SkipDisabled = true) { Load(); return languages.Select(l => l.name).ToList(); }

        public static string GetLanguageCode(string Language) { Load(); return languages.FirstOrDefault(l => l.name == Language).code ?? ""; }

        public static List<string> GetTermsList(string Category = null)
        {
            Load();
            return terms.Keys.Where(k => string.IsNullOrEmpty(Category) || (k.Contains("/") ? k.Substring(0, k.LastIndexOf('/')) : "") == Category).ToList();
        }

        // A term missing from an existing file gives null; with no term file at all, the term itself.
        public static string GetTranslation(string Term, bool FixForRTL = true, int maxLineLengthForRTL = 0, bool ignoreRTLnumbers = true, bool applyParameters = false,
            GameObject localParametersRoot = null, string overrideLanguage = null, bool allowLocalizedParameters = true)
        {
            // The RTL and parameter arguments are ignored in this stub, so text comes back exactly
            // as stored; I2 can fix right-to-left text and fill parameters into it.
            Load();
            if (!hasFile) return Term;
            if (Term == null || !terms.TryGetValue(Term, out var t)) return null;
            var lang = overrideLanguage ?? CurrentLanguage;
            var s = (string)(t[lang] ?? t[GetLanguageCode(lang)]);
            return string.IsNullOrEmpty(s) ? null : s;
        }

        public static void SetLanguageAndCode(string LanguageName, string LanguageCode, bool RememberLanguage = true, bool Force = false)
        {
            // Only the name is stored, and saved when asked; LanguageCode and Force are ignored
            // and, unlike I2, no localized objects in the scene are refreshed.
            Load();
            current = LanguageName;
            if (RememberLanguage) PlayerPrefs.SetString(PrefsKey, LanguageName);
        }
    }
}
