/*
 * Static helpers copy one spurious-emission range's settings from a data dictionary into a
 * SweptBucketsRequest. Each Set method looks up a per-range parameter array by key, reads the
 * element at index and writes one request property. When the array is missing or has another type,
 * the `as` cast yields null and the method returns without touching the request. Center frequency,
 * span and LO mode are derived from the range's start and stop frequencies, and filter type and
 * detector selections are translated into physics enum values. Callers choose which properties to
 * set, and index selects the range.
 */
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.SAPhysics.SweptBuckets;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    public static class SpurGateUtil
    {
        /// <summary>
        /// The center is the start plus half the span, which is the midpoint of the range. For
        /// example, start 1e9 and stop 3e9 give a span of 2e9 and a center of 2e9. Both arrays must
        /// be present, or the request keeps its current center frequency. index goes straight to
        /// both indexers, so it must be valid for each array.
        /// </summary>
        public static void SetRangeCenterFrequency(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            if (rangeStartFrequencyArray == null) return;
            IFrequencyParameterArray rangeStopFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            if (rangeStopFrequencyArray == null) return;
            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;
            double cf = rangeStartFrequencyArray[index].Value + span / 2.0;

            request.CenterFrequency = cf;
        }

        /// <summary>
        /// Span is stop minus start for the chosen range. For example, start 1e9 and stop 3e9 give
        /// 2e9. If either array is missing, the span already on the request stays as it was.
        /// </summary>
        public static void SetRangeSpan(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            if (rangeStartFrequencyArray == null) return;
            IFrequencyParameterArray rangeStopFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            if (rangeStopFrequencyArray == null) return;
            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;

            request.Span = span;
        }

        /// <summary>
        /// Copies the range's resolution bandwidth unchanged. If no frequency array is stored under
        /// the key, the request keeps its current value.
        /// </summary>
        public static void SetRangeRbw(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IFrequencyParameterArray rangeRbwArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeResBwArray) as IFrequencyParameterArray;
            if (rangeRbwArray != null)
                request.ResolutionBW = rangeRbwArray[index].Value;
        }

        /// <summary>
        /// Follows the same pattern for video bandwidth and writes the value to the request's
        /// VideoBW1.
        /// </summary>
        public static void SetRangeVbw(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IFrequencyParameterArray rangeVbwArray = dic.SafeGet(SpuriousEmissionNameStrings.RnageVideoBwArray) as IFrequencyParameterArray;
            if (rangeVbwArray != null)
                request.VideoBW1 = rangeVbwArray[index].Value;
        }

        /// <summary>
        /// Sweep time comes from a time parameter array rather than a frequency array. It is
        /// written only when that array is found.
        /// </summary>
        public static void SetRangeSweepTime(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            ITimeParameterArray rangeSweepTimeArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeSweepTimeArray) as ITimeParameterArray;
            if (rangeSweepTimeArray != null)
                request.SweepTime = rangeSweepTimeArray[index].Value;
        }

        /// <summary>
        /// The range's point count is an integer parameter and is written to DataAmount.
        /// </summary>
        public static void SetRangeSweepPoints(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IIntParameterArray rangeSweepPointsArray = dic.SafeGet(SpuriousEmissionNameStrings.RangePointsArray) as IIntParameterArray;
            if (rangeSweepPointsArray != null)
                request.DataAmount = rangeSweepPointsArray[index].Value;
        }

        public static void SetRangeFilterType(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            // Gaussian maps to GFFTRBW and Flattop maps to FlatAdjusted. Any other filter value,
            // or a missing array, leaves RBWType as it was.
            IEnumParameterArray rangeFilterTypeArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeFilterTypeArray) as IEnumParameterArray;
            if (rangeFilterTypeArray != null)
            {
                IEnumParameter rangeFilterType = rangeFilterTypeArray[index];
                switch ((FilterType)rangeFilterType.Value)
                {
                    case FilterType.Gaussian:
                        request.RBWType = MAC.PhysicsEnums.RBWType.GFFTRBW;
                        return;
                    case FilterType.Flattop:
                        request.RBWType = MAC.PhysicsEnums.RBWType.FlatAdjusted;
                        return;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Only the range's span feeds the LO mode choice. The start and stop arrays are read the
        /// same way as for SetRangeSpan, and the method returns early if either is missing.
        /// </summary>
        public static void SetRangeLOMode(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStartFrequencyArray) as IFrequencyParameterArray;
            if (rangeStartFrequencyArray == null) return;
            IFrequencyParameterArray rangeStopFrequencyArray = dic.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray) as IFrequencyParameterArray;
            if (rangeStopFrequencyArray == null) return;
            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;

            int ModeID = 3;     //SPA
            IDataDictionary DAL = dic;
            // The platform database is a Hashtable stored in the same dictionary. Its LOMapping
            // entry is cast to ILoMapping, and Mapping is asked for a mode using ModeID, FFT
            // acquisition, this span, NaN for the next argument and no PNO table.
            Hashtable platformDB = DAL.SafeGet(PlatformDatabase.CommonDataNames.PlatformDatabase) as Hashtable;
            ILoMapping loMap = (ILoMapping)platformDB[BriroDor.PlatformDatabase.CommonDataNames.LOMapping];

            request.LOMode = loMap.Mapping(
                    ModeID, AcquisitionTech.FFT, span, double.NaN, PNOMappingTable.None);
        }

        /// <summary>
        /// Configures exactly one detector and converts its selection through ConvertDetectorType.
        /// A missing array leaves both NumDetectors and DetectorMode1 unchanged.
        /// </summary>
        public static void SetRangeDetector(SweptBucketsRequest request, IDataDictionary dic, int index)
        {
            IEnumParameterArray rangeDetector1Array = dic.SafeGet(SpuriousEmissionNameStrings.RangeDetector1Array) as IEnumParameterArray;
            if (rangeDetector1Array != null)
            {
                request.NumDetectors = 1;
                request.DetectorMode1 = ConvertDetectorType(rangeDetector1Array[index]);
            }
        }

        /// <summary>
        /// Translates a Detector1Selection value into a DetectorMode. Normal becomes AutoPeakOrAvg,
        /// RMS becomes RmsAvg, and the other four listed selections map to the mode of the same
        /// name. Any value outside the listed cases falls back to Peak instead of failing.
        /// </summary>
        public static MAC.PhysicsEnums.DetectorMode ConvertDetectorType(IEnumParameter detectorType)
        {
            switch ((Detector1Selection)detectorType.Value)
            {
                case Detector1Selection.Normal:
                    return MAC.PhysicsEnums.DetectorMode.AutoPeakOrAvg;

                case Detector1Selection.Average:
                    return MAC.PhysicsEnums.DetectorMode.Average;

                case Detector1Selection.Peak:
                    return MAC.PhysicsEnums.DetectorMode.Peak;

                case Detector1Selection.Sample:
                    return MAC.PhysicsEnums.DetectorMode.Sample;

                case Detector1Selection.NegativePeak:
                    return MAC.PhysicsEnums.DetectorMode.NegativePeak;

                case Detector1Selection.RMS:
                    return MAC.PhysicsEnums.DetectorMode.RmsAvg;

                default:
                    return MAC.PhysicsEnums.DetectorMode.Peak;
            }
        }
    }
}
