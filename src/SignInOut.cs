/*
 * Shows a sign-in or sign-out button for the social service. Start swaps in the Android sprite,
 * then Refresh either destroys the button or labels it by auth state. A click disables the button,
 * acts on the label, and a coroutine shows a wait label for LockTimeLong before refreshing and
 * re-enabling.
 */
using UnityEngine;
using UnityEngine.UI;
using Crystal;
using System.Collections;

public class SignInOut : MonoBehaviour
{
	#region FIELDS

    [SerializeField]
    private Button       BtnSign;
    [SerializeField]
    private Image        ImgSign;
	[SerializeField]
	private LocText      LocSign;

	[SerializeField]
	private Sprite       SprAos;

	private const string KeySignIn  = "SignIn";
	private const string KeySignOut = "SignOut";
	private const string KeyWait    = "Wait";

	public const float LockTimeLong  = 3.0f;
	public const float LockTimeShort = 0.333f;
    #endregion

    #region MONOBEHAVIOURS

    void Start()
    {
		if (Application.platform == RuntimePlatform.Android)
			ImgSign.sprite = SprAos;
		Refresh();
    }
    #endregion

    #region METHODS

	/// <summary>
	/// Remove the button where it isn't needed, otherwise show sign in or sign out.
	/// </summary>
	private void Refresh()
	{
		if (!SocialManager.IsSupported)
			Destroy(gameObject);
		else if (Application.platform == RuntimePlatform.IPhonePlayer && SocialManager.IsAuth)
			Destroy(gameObject);
		else
		{
			if (SocialManager.IsAuth)
				LocSign.SetKey(KeySignOut);
			else
				LocSign.SetKey(KeySignIn);
		}
	}
    #endregion

    #region CLICK METHODS

    /// <summary>
    /// Sign in to or out of the social service.
    /// </summary>
    public void ClkSign()
    {
        BtnSign.interactable = false;
        // The label key doubles as state: SignIn authenticates, and any other key signs out.
        if (LocSign.GetKey().Equals(KeySignIn))
			SocialManager.Authenticate();
		else 
			SocialManager.Signout();
		StartCoroutine(WaitToRefresh(LockTimeLong));
    }

	private IEnumerator WaitToRefresh(float timer)
	{
		LocSign.SetKey(KeyWait);
		// The delay lets the auth call settle before Refresh rereads IsAuth.
		yield return new WaitForSeconds(timer);
		Refresh();
		BtnSign.interactable = true;
	}
    #endregion
}
