/*
 * Supplies localised strings from an XML table loaded from Resources, plus the current language
 * and a change event. The table and language load lazily: Get and GetLanguage call Init when Table
 * is null, and Init reads the stored language code from PlayerPrefs, falling back to the system
 * language when the code is not a defined Language. SetLanguage stores the choice under
 * PlayerPrefKey and raises OnLanguageChange so listeners can refresh. Arabic results are reshaped
 * with ArabicFixer before being returned.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using ArabicSupport;

namespace Crystal
{
    public static class Loc
    {
        /// <summary>
        /// Parsed table, expected as a localisation root holding blob elements, each with a key
        /// child and one child per language named after the Language value, e.g. a blob with key
        /// Level and an enUS child.
        /// </summary>
        private static XDocument Table;
        private const string LocRscPath = "LocTable";
        private const string LocSmpPath = "LocSample";
        public const string PlayerPrefKey = "Loc";
        public const string NotFound = "N/A";
        private const string LocName = "localisation";
        private const string BlobName = "blob";
        private const string KeyName = "key";

        private static Language LangFailsafe { get { return Language.enUS; } }
        private static Language Lang = Language.enUS;
        private static string LangString { get { return GetLangAsString(Lang); } }

        // Events
        public delegate void GenericAction();
        public static event GenericAction OnLanguageChange;
        private static void FireLanguageChange()
        {
            // Copying to a local keeps the null check and the call on the same delegate if a
            // subscriber removes itself in between.
            var handler = OnLanguageChange;
            if (handler != null) { handler(); }
        }

        // Init
        public static void Init()
        {
            // PlayerPrefs.GetInt returns 0 when the key is absent, so a first run goes through
            // ConvertLangCode's fallback unless 0 is a defined Language.
            Lang = ConvertLangCode(PlayerPrefs.GetInt(PlayerPrefKey));

            var txtAsset = Util.LoadResourceText(LocRscPath);
            if (txtAsset != null) { Table = XDocument.Parse(txtAsset.text); }
            else
            {
                LogWrap.LogWarningFormat(LogCat.Crystal, "Could not find localisation table '{0}' - reverting to sample table '{1}'", LocRscPath, LocSmpPath);
                txtAsset = Util.LoadResourceText(LocSmpPath);
                Table = XDocument.Parse(txtAsset.text);
            }
        }

        // Text
        public static string Get(string key)
        {
            return Get(key, GetLanguage());
        }

        public static string Get(string key, Language lang)
        {
            // Stays "N/A" on zero or duplicate matches and on any exception, so callers always get
            // a string back.
            var output = NotFound;
            var langString = GetLangAsString(lang);

            if (Table == null) { Init(); }
            try
            {
                // Matches keys by exact, case-sensitive string equality; a blob missing the key or
                // the requested language element makes .Value throw, which lands in the catch
                // below.
                var results = Table.Element(LocName).Elements(BlobName).
                    Where(blob => { return blob.Element(KeyName).Value.Equals(key); }).
                    Select(blob => { return blob.Element(langString).Value; }).ToArray();
                if (results.Length == 0) { LogWrap.LogErrorFormat("No localisation string found for Lang='{0}' and Key='{1}'", langString, key); }
                else if (results.Length > 1) { LogWrap.LogErrorFormat("More than one result was found for Lang='{0}' and Key='{1}'", langString, key); }
                else { output = results[0]; }

                // Runs on whatever output holds, including the NotFound text.
                if(lang == Language.arSA)
                {
                    output = ArabicFixer.Fix(output,false,false);
                }
            }
            catch (Exception e)
            {
                LogWrap.LogErrorFormat("Localisation lookup failed on Lang='{0}' with Key='{1}'. Check text exists with correct spelling and case sensitivity.\n" + e, langString, key);
            }

            return output;
        }

        public static Language GetLanguage()
        {
            // Forces the lazy load so Lang reflects the stored or system language rather than the
            // enUS default.
            if (Table == null) { Init(); }
            return Lang;
        }

        public static void SetLanguage(Language lang)
        {
            Lang = lang;
            PlayerPrefs.SetInt(PlayerPrefKey, (int)Lang);
            FireLanguageChange();
        }

        private static string GetLangAsString(Language lang)
        {
            return lang.ToString();
        }

        private static Language ConvertLangCode(int langCode)
        {
            var output = LangFailsafe;

            // A stored code matching a Language value is cast directly; any other code, such as
            // the number of a language no longer in the enum, falls back to the system language.
            if (Enum.IsDefined(typeof(Language), langCode)) { output = (Language)langCode; }
            else
            {
                // 0 is what an absent key yields, so it is not reported as an error.
                if (langCode != 0) { LogWrap.LogError("Language code not defined: " + langCode); }
                output = GetSystem();
                // Persists the detected language and fires OnLanguageChange during Init, so the
                // next launch reads a defined code.
                SetLanguage(output);
            }

            LogWrap.LogFormat(LogCat.Crystal, "Converted language code {0} to {1}", langCode, output);

            return output;
        }

        private static Language GetSystem()
        {
            var output = LangFailsafe;
            var sysLang = Application.systemLanguage;

            switch (sysLang)
            {
                case SystemLanguage.Arabic:
                    output = Language.arSA;
                    break;
                case SystemLanguage.German:
                    output = Language.deDE;
                    break;
                case SystemLanguage.English:
                    output = Language.enUS;
                    break;
                case SystemLanguage.Spanish:
                    output = Language.esES;
                    break;
                case SystemLanguage.French:
                    output = Language.frFR;
                    break;
                case SystemLanguage.Indonesian:
                    output = Language.idID;
                    break;
                case SystemLanguage.Italian:
                    output = Language.itIT;
                    break;
                case SystemLanguage.Japanese:
                    output = Language.jaJP;
                    break;
                case SystemLanguage.Korean:
                    output = Language.koKR;
                    break;
                case SystemLanguage.Portuguese:
                    output = Language.ptBR;
                    break;
                case SystemLanguage.Russian:
                    output = Language.ruRU;
                    break;
                // All Chinese variants map to the single zhCHS entry.
                case SystemLanguage.Chinese:
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.ChineseTraditional:
                    output = Language.zhCHS;
                    break;
                // Any other system language keeps the enUS failsafe.
                default:
                    LogWrap.LogFormat(LogCat.Crystal, "Language code not recognised: {0}. Returning failsafe: {1}.", sysLang.ToString(), output.ToString());
                    break;
            }

            LogWrap.LogFormat(LogCat.Crystal, "System language: {0}. Converted to internal language: {1}.", sysLang.ToString(), output.ToString());
            
            return output;
        }

        // Right-to-left language support (only implemented for Arabic)
        public static bool IsRightToLeft()
        {
            // Reads Lang directly without calling Init, so before the first Get or GetLanguage it
            // answers for the enUS default.
            return IsRightToLeft(Lang);
        }

        public static bool IsRightToLeft(Language lang)
        {
            return lang == Language.arSA;
        }
    }
}
