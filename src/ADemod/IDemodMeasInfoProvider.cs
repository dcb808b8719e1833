namespace BriroDor.Measurements.ADemod
{
    /// <summary>
    /// Indicates class can supply Demod information. 
    /// </summary>
    public interface IDemodMeasInfoProvider
    {
        /// <summary>
        /// Demodulation type of the measurement supplying this information; it is read-only, so
        /// callers cannot change it through this interface.
        /// </summary>
        Types.DemodType DemodType { get; }

        /// <summary>
        /// Mimics Zero Span AutoScale functionality
        /// </summary>
        void RunAutoScale();

        /// <summary>
        /// Sets the demoulated RF reference value to the current trace minimum.
        /// </summary>
        void SetRatioReference();

    }
}
