/*
 * Collects the dictionary keys for the PvT data-acquisition parameters, so the code creating them
 * and the code looking them up use identical strings.
 */
using System.ComponentModel;

namespace BriroDor.Measurements.LtePvT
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
