namespace BriroDor.Measurements.LteAdvEvm
{
    /// <summary>
    /// The x and segment domains written to a trace's state (XDomain, XSegmentDomain): the helpers
    /// that write the plain numbers use 1 for frequency and 2 for time.
    /// </summary>
    internal enum Domain
    {
        Freq = 1,
        Time = 2,
    }
}
