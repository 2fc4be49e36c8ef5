using UnityEngine;
using Crystal;

/// <summary>
/// Sign-in and achievements through the platform's social service.
/// </summary>
public static class SocialManager
{
	public static bool IsSupported
	{
		get { return Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer; }
	}

	public static bool IsAuth
	{
		get { return Social.localUser.authenticated; }
	}

	public static void Authenticate()
	{
		Social.localUser.Authenticate(ok => LogWrap.LogFormat(LogCat.Game, "Sign-in {0}", ok ? "succeeded" : "failed"));
	}

	public static void Signout()
	{
		Social.SignOut();
	}

	/// <summary>
	/// Reports only when signed in; with signIn it signs in first when needed.
	/// </summary>
	public static void ReportAchievement(string id, double progress, bool signIn)
	{
		if (IsAuth)
			Social.ReportProgress(id, progress, ok => LogWrap.LogFormat(LogCat.Game, "Achievement {0} at {1} reported: {2}", id, progress, ok));
		else if (signIn)
			Social.localUser.Authenticate(ok => { if (ok) ReportAchievement(id, progress, false); });
	}
}
