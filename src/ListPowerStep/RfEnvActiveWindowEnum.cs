namespace BriroDor.Measurements.ListPowerStep
{
    /// <summary>Identifies the active window of the RF envelope view.</summary>
    public enum RfEnvActiveWindowEnum
    {
        ////<summary>RF envelope window</summary>
        RfEnvelope = 1,
        ////<summary>Text results window</summary>
        TextResults = 2
    }
}
