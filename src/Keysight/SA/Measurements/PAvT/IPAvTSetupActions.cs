namespace Keysight.SA.Measurements.PAvT
{
    /// <summary>
    /// An interface for the measurement specific setup actions.
    /// </summary>
    public interface IPAvTSetupActions
    {
        /// <summary>
        /// Measure RF Frequency Error by measuring the CW carrier.  It will do a trigger IQ capture using
        /// the current Analyzer settings (time and center frequency) but the result gets stored in the
        /// corresponding counter, and does not affect the shared IQ Capture.  This method will set the
        /// Frequency Error parameter with the newly measured frequency error value.
        /// </summary>
        void MeasureFrequencyError();
    }
}
