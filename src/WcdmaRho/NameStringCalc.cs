/*
 * Holds fixed text labels as public string constants, covering measurement offsets, limits, CPICH
 * reference settings, active-set threshold options and DTX/burst detection. Because they are
 * const, C# copies each value into the code that references it, so changing one requires
 * rebuilding those callers.
 */
namespace BriroDor.Measurements.WcdmaRho
{
    /// <summary>
    /// Calculated name strings to be used with parameter arrays
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringCalc
    {
        #region Constants

        public const string MeasOffset = "Meas Offset";

        public const string MeasOffsetLastLook = "Meas Offset Last Look";

        public const string RmsEvmLimit = "RMS EVM Limit";

        public const string PeakEvmLimit = "Peak EVM Limit";

        public const string RhoLimit = "Rho (Composite) Limit";

        public const string PeakCdeLimit = "Peak CDE Limit";

        public const string FreqErrorLimit = "Frequency Error Limit";

        public const string CpichReference = "CPICH Reference Power";

        public const string CpichTolerance = "CPICH Tolerance";

        public const string EvmResultIqOffset = "EVM Result I/Q Offset Limit";

        public const string ActiveSetThreshold = "Active Set Threshold";

        /// <summary>
        /// Pairs with ActiveSetThreshold through the Auto suffix; the two are distinct strings, so
        /// each can label its own entry.
        /// </summary>
        public const string ActiveSetThresholdAuto = "Active Set Threshold Auto";

        public const string DtxBurstDetect = "DTX/Burst Detect";

        #endregion
       
    }
}
