using System;
using Crystal;

/// <summary>
/// Local reminders. There is no notification service here, so a reminder is only logged.
/// </summary>
public static class Notify
{
	public static void Schedule(int secs, string locKey)
	{
		LogWrap.LogFormat(LogCat.Game, "Reminder '{0}' due at {1}", Loc.Get(locKey), DateTime.Now.AddSeconds(secs));
	}
}
