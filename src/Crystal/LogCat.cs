namespace Crystal
{
    /// <summary>
    /// Category shown as the prefix of each LogWrap message.
    /// </summary>
    public enum LogCat
    {
        Crystal, Game, Audio, PropAnim
    }
}
