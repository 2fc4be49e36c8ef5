using UnityEngine;

namespace Crystal
{
    /// <summary>
    /// Text that always uses its own inspector language instead of the global one.
    /// </summary>
    public class LocTextStatic : LocText
    {
        // Language
        [SerializeField]private Language Lang = Language.enUS;
        public override Language GetLang()
        {
            return Lang;
        }

        // Set language in inspector (will not update in game)
        public void SetLang(Language lang)
        {
            Lang = lang;
            Refresh();
        }
    }
}
