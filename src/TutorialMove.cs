/// <summary>
/// Tutorial state for moving: Autorun runs without input; IsMsgDone is set once the scream-mode
/// message is over (there is no such message here, so it starts done).
/// </summary>
public static class TutorialMove
{
	public static bool Autorun { get; set; }

	public static bool IsMsgDone { get; set; } = true;
}
