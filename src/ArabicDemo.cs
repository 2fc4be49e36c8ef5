using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Crystal;
using ArabicSupport;

/// <summary>
/// Shows raw Arabic next to its reshaped form and the XML lookup for comparison, refreshed every
/// second.
/// </summary>
public class ArabicDemo : MonoBehaviour {

    [SerializeField]
    string Arabic;

    [SerializeField]
    string LocKey;

    Text TxtOut;

    private void Awake() {
        TxtOut = GetComponent<Text>();
    }
    // Use this for initialization
    void Start () {
        StartCoroutine(Translate());
    }

    /// <summary>
    /// Repeats forever so edits to the inspector fields show while playing.
    /// </summary>
    private IEnumerator Translate() {
        while (true)
        {
            // We tell the ArabicFixer to fix our text for us.
            // It reshapes and re-orders characters.
            TxtOut.text = "This sentence (wrong display):\n" + Arabic + "\n\nWill appear correctly as:\n" + ArabicFixer.Fix(Arabic, false, false)+"\n\nFrom XML:\n"+Loc.Get(LocKey, Language.arSA);
            yield return new WaitForSeconds(1f);
        }
    }
}
