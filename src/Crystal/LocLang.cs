/*
 * Button component that switches the global language to one fixed in the inspector; Awake needs a
 * Button on the same GameObject to attach the click handler.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Crystal
{
    public class LocLang : MonoBehaviour
    {
        [SerializeField]private Language Lang;
        private Button BtnLanguage;

        private void Awake()
        {
            BtnLanguage = GetComponent<Button>();
            BtnLanguage.onClick.AddListener(ClkLanguage);
        }

        public void ClkLanguage()
        {
            Loc.SetLanguage(Lang);
        }
    }
}
