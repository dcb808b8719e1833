using System.ComponentModel;

namespace BriroDor.Measurements.TdPvT
{
    /// <summary>
    /// Define StateString names for this class
    /// </summary>
    [DesignerCategory("")] // don't show this class in designer views.
    public class NameStringDataAcq
    {
        /// <summary>
        /// Actual acquired points
        /// </summary>
        public const string AcqPoints = "PVT_ActualAcqPoints";

        /// <summary>
        /// Adc dither
        /// </summary>
        public const string AdcDither = "PVT_AdcDither";

        /// <summary>
        /// Adc dither auto
        /// </summary>
        public const string AdcDitherAuto = "PVT_AdcDitherAuto";
        
        /// <summary>
        /// Immediate mean power measured
        /// </summary>
        public const string MeanPwr = "PVT_MeanPwr";

        /// <summary>
        /// Immediate peak to mean power measure
        /// </summary>
        public const string PeakToMean = "PVT_PeakToMean";

        /// <summary>
        /// Maximum current power.
        /// </summary>
        public const string MaxCurrentPwr = "PVT_MaxCurrentPwr";
    }
}
