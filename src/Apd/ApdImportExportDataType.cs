namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Import/Export data type
    /// </summary>
    public enum ApdImportExportDataType
    {
        /// <summary>
        /// Amplitude correction
        /// </summary>
        AmptdCorr,

        /// <summary>
        /// Trace
        /// </summary>
        Trace,

        /// <summary>
        /// Limit line
        /// </summary>
        LimitLines,

        /// <summary>
        /// Signal list
        /// </summary>
        SignalList
    }
}
