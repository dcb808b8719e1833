namespace BriroDor.Measurements.TddLteUtilities
{
    /// <summary>
    /// Members carry no explicit values, so D is 0 and also the default; inserting a member would
    /// renumber those after it.
    /// </summary>
    public enum SubframeType
    {
        D, // Downlink
        S, // Special
        U  // Uplink
    }
}
