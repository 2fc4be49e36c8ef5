/// <summary>
/// On while an automated run drives the game, so debug input leaves the move flags alone.
/// </summary>
public static class DebugAutomation
{
	public static bool IsEnabled { get; set; }
}
