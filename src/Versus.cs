/// <summary>
/// Versus mode.
/// </summary>
public static class Versus
{
	public const string KoReasonTimer = "Timer";
}
