/*
 * Instance methods copy one spurious-emission range's settings from a data dictionary into the
 * Request property inherited from SOAppsGateUtility. Each method reads a per-range parameter array
 * with the generic SafeGet, picks the element at index and writes one request property. There are
 * no null checks here, so every array a method reads must be present in the dictionary. Span,
 * center and LO mode are derived from the start and stop frequencies. Filter and detector
 * selections are converted to physics enums, and an unknown detector value raises an exception.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using Agilent.Physics;
using Agilent.SAPhysics.SweptBuckets;
using BriroDor.GpsaEngine;
using Keysight.SA.Data;
using BriroDor.MAC.PhysicsEnums;

namespace BriroDor.Measurements
{
    public class SpurGateUtility : SOAppsGateUtility, ISpurGateUtility
    {
        public SpurGateUtility() : base() { }

        /// <summary>
        /// Both constructors only forward to the base class; this overload passes the caller's
        /// request wrapper factory along.
        /// </summary>
        public SpurGateUtility(ISweptBucketRequestWrapperFactory factory) : base(factory) { }

        /// <summary>
        /// Writes the midpoint of the range to Request. For example, start 2e9 and stop 6e9 give a
        /// span of 4e9 and a center of 4e9. index must be valid for both arrays.
        /// </summary>
        public void SetRangeCenterFrequency(IDataDictionary dataDictionary, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;
            double cf = rangeStartFrequencyArray[index].Value + span / 2.0;
            Request.CenterFrequency = cf;
        }

        /// <summary>
        /// Span is stop minus start of the same range element, so a stop below the start gives a
        /// negative value.
        /// </summary>
        public void SetRangeSpan(IDataDictionary dataDictionary, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;
            Request.Span = span;
        }

        /// <summary>
        /// Resolution bandwidth and video bandwidth are copied unchanged from the range's element
        /// into the matching Request fields.
        /// </summary>
        public void SetRangeRbw(IDataDictionary dataDictionary, int index)
        {
            IFrequencyParameterArray rangeRbwArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray);
            Request.ResolutionBW = rangeRbwArray[index].Value;
        }

        public void SetRangeVbw(IDataDictionary dataDictionary, int index)
        {
            IFrequencyParameterArray rangeVbwArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RnageVideoBwArray);
            Request.VideoBW1 = rangeVbwArray[index].Value;
        }

        public void SetRangeSweepTime(IDataDictionary dataDictionary, int index)
        {
            // The range's sweep time is read from a time parameter array and written to SweptTime.
            ITimeParameterArray rangeSweepTimeArray = dataDictionary.SafeGet<ITimeParameterArray>(SpuriousEmissionNameStrings.RangeSweepTimeArray);
            Request.SweepTime = rangeSweepTimeArray[index].Value;
        }

        public void SetRangeSweepPoints(IDataDictionary dataDictionary, int index)
        {
            // The point count is an integer element that becomes DataAmount.
            IIntParameterArray rangeSweepPointsArray = dataDictionary.SafeGet<IIntParameterArray>(SpuriousEmissionNameStrings.RangePointsArray);
            Request.DataAmount = rangeSweepPointsArray[index].Value;
        }

        public void SetRangeFilterType(IDataDictionary dataDictionary, int index)
        {
            IEnumParameterArray rangeFilterTypeArray = dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeFilterTypeArray);
            // The filter selection is mapped through ConvertFilterType rather than a local switch,
            // so that method decides how unknown values are handled.
            Request.RBWType = ConvertFilterType(rangeFilterTypeArray[index]);
        }

        /// <summary>
        /// Uses only the range span to pick the LO mode. The platform database Hashtable comes from
        /// the same dictionary, and its LOMapping entry must be an ILoMapping for the cast to
        /// succeed.
        /// </summary>
        public void SetRangeLOMode(IDataDictionary dataDictionary, int index)
        {
            IFrequencyParameterArray rangeStartFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
            IFrequencyParameterArray rangeStopFrequencyArray = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);

            double span = rangeStopFrequencyArray[index].Value - rangeStartFrequencyArray[index].Value;

            int ModeID = 3;     //SPA

            Hashtable platformDB = dataDictionary.SafeGet<Hashtable>(PlatformDatabase.CommonDataNames.PlatformDatabase);
            ILoMapping loMap = (ILoMapping)platformDB[BriroDor.PlatformDatabase.CommonDataNames.LOMapping];

            // Mapping receives ModeID, FFT acquisition, the span, NaN for the next argument and no
            // PNO table.
            Request.LOMode = loMap.Mapping(
                ModeID, AcquisitionTech.FFT, span, double.NaN, PNOMappingTable.None);
        }

        /// <summary>
        /// Always configures a single detector and sets DetectorMode1 from the range's detector
        /// selection.
        /// </summary>
        public void SetRangeDetector(IDataDictionary dataDictionary, int index)
        {
            IEnumParameterArray rangeDetector1 = dataDictionary.SafeGet<IEnumParameterArray>(SpuriousEmissionNameStrings.RangeDetector1Array);
            Request.NumDetectors = 1;
            Request.DetectorMode1 = ConvertDetectorType(rangeDetector1[index]);
        }

        /// <summary>
        /// Uses the same mapping as the static helper for the six listed selections. Unlike that
        /// helper, it does not default to Peak.
        /// </summary>
        private static DetectorMode ConvertDetectorType(IEnumParameter detectorType)
        {
            switch ((Detector1Selection)detectorType.Value)
            {
                case Detector1Selection.Normal:
                    return DetectorMode.AutoPeakOrAvg;

                case Detector1Selection.Average:
                    return DetectorMode.Average;

                case Detector1Selection.Peak:
                    return DetectorMode.Peak;

                case Detector1Selection.Sample:
                    return DetectorMode.Sample;

                case Detector1Selection.NegativePeak:
                    return DetectorMode.NegativePeak;

                case Detector1Selection.RMS:
                    return DetectorMode.RmsAvg;

                default:
                    // An unknown value first triggers a debug assertion with a message that names
                    // the value. It then throws IndexOutOfRangeException, so an unmapped detector
                    // stops the request setup.
                    string excpMsg = string.Format("{0} is unknown detector type.", detectorType.Value);
                    BriroDor.Utils.AssertUtil.DebugAssert("SpurGateUtilWrapper.ConvertDetectorType", false, excpMsg);
                    throw new IndexOutOfRangeException("SpurGateUtilWrapper.ConvertDetectorType: " + excpMsg);
            }
        }
    }
}
