/*
 * Key strings for power-vs-time acquisition parameters and results; StateFactoryDataAcq assigns
 * them as the Key of its matching parameter fields.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.WlanPvT
{
    [DesignerCategory("")]
	public class NameStringDataAcq
    {
        public const string AcqPoints = "PVT_ActualAcqPoints";
        public const string AdcDither = "PVT_AdcDither";
        public const string AdcDitherAuto = "PVT_AdcDitherAuto";
        public const string MeanPwr = "PVT_MeanPwr";
        public const string PeakToMean = "PVT_PeakToMean";
        public const string MaxCurrentPwr = "PVT_MaxCurrentPwr";
    }
}
