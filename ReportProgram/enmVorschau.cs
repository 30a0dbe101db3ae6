namespace ReportProgram
{
    /// <summary>
    /// Art der Druckausgabe (ClsElstam.DruckVorschau).
    /// </summary>
    public enum enmVorschau
    {
        SeitenVorschau
    }
}
