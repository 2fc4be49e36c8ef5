/*
 * Demo buttons that advance a level counter shown through a LocText and cycle the global language.
 */
using System;
using UnityEngine;

namespace Crystal
{
    public class LocDemo : MonoBehaviour
    {
        [SerializeField]private LocText LocLevel;
        private const string KeyLevel = "Level";
        private const string KeyLevelWin = "LevelWin";
        private int LevelId = 1;

        private void Awake()
        {
            LocLevel.SetVars(LevelId);
        }

        public void BtnLang()
        {
            ToggleLanguage();
        }

        public void BtnLevelInc()
        {
            LevelId++;
            // Starting from LevelId 1, presses show Level with 2 and 3; the third press reaches 4,
            // shows LevelWin and resets to 0, so the next press shows Level with 1.
            if (LevelId >= 4) { LocLevel.SetKey(KeyLevelWin); LevelId = 0; }
            else { LocLevel.SetKeyVars(KeyLevel, LevelId); }
        }

        private void ToggleLanguage()
        {
            // Cycles through Language values in the order Enum.GetValues returns, wrapping from
            // the last to the first; if the current language is not found the index stays -1 and
            // nothing changes.
            Language[] langArray = (Language[])Enum.GetValues(typeof(Language));
            int langCurrIdx = Array.IndexOf(langArray, Loc.GetLanguage());
            // Increment index, or loop back to beginning
            if (langCurrIdx >= langArray.Length - 1) { langCurrIdx = 0; }
            else if (langCurrIdx >= 0) { langCurrIdx++; }
            else { LogWrap.LogErrorFormat("Invalid array index {0} for language {1}", langCurrIdx, Loc.GetLanguage()); }

            // Implement
            if (langCurrIdx >= 0)
            {
                Loc.SetLanguage(langArray[langCurrIdx]);
                LogWrap.LogFormat(LogCat.Crystal, "Switched to language {0}", langArray[langCurrIdx]);
            }
        }
    }
}
