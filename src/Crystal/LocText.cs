using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    /// <summary>
    /// Writes the localised text for Key, formatted with Vars, into the Text beside it, and again
    /// on each language change while enabled. An empty key leaves the text alone.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class LocText : MonoBehaviour
    {
        [SerializeField]private string Key;
        // Null until set, so a key with placeholders shows its raw text instead of throwing.
        private object[] Vars;
        private Text Txt;

        private void OnEnable()
        {
            Loc.OnLanguageChange += Refresh;
            Refresh();
        }

        private void OnDisable()
        {
            Loc.OnLanguageChange -= Refresh;
        }

        // Key and variables
        public string GetKey()
        {
            return Key;
        }

        public void SetKey(string key)
        {
            Key = key;
            Refresh();
        }

        public void SetVars(params object[] vars)
        {
            Vars = vars;
            Refresh();
        }

        public void SetKeyVars(string key, params object[] vars)
        {
            Key = key;
            SetVars(vars);
        }

        // Language
        public virtual Language GetLang()
        {
            return Loc.GetLanguage();
        }

        /// <summary>
        /// Finds the Text lazily, as callers may set vars from their own Awake before this one ran.
        /// </summary>
        public void Refresh()
        {
            if (string.IsNullOrEmpty(Key)) { return; }
            if (Txt == null) { Txt = GetComponent<Text>(); }
            string text = Loc.Get(Key, GetLang());
            Txt.text = Vars == null ? text : string.Format(text, Vars);
        }
    }
}
