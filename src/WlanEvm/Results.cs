namespace BriroDor.Measurements.WlanEvm
{
    /// <summary>
    /// Result text constants of the WLAN EVM measurement. An invalid result reads as the same
    /// -999 that the numeric invalid-result constants use.
    /// </summary>
    public static class Results
    {
        public const string InvalidResultString = "-999";
    }
}
