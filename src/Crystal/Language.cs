namespace Crystal
{
    /// <summary>
    /// Interface languages; each name is also the element name in the localisation table. Starts
    /// at 1 so an unset saved code (0) is not a language.
    /// </summary>
    public enum Language
    {
        arSA = 1, deDE, enUS, esES, frFR, idID, itIT, jaJP, koKR, ptBR, ruRU, zhCHS
    }
}
