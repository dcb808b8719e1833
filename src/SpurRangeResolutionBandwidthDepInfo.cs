/*
 * Computes the resolution bandwidth of one spurious-emission range from that range's start and
 * stop frequency, but only while the range's coupled flag is set. The index given at construction
 * chooses which element of each dictionary array is read and written. It also sets the object's
 * name, "RangeRbwDepInfo_<index>", and its superiors, which are the mode, start and stop objects
 * with the same index. FirstChange clears the coupled flag, and Adjust writes the RBW only while
 * that flag is true, so after a first change the value is left alone.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using BriroDor.Physics;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements
{
    public class SpurRangeResolutionBandwidthDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Range number fixed at construction; the mode, start and stop properties each return this
        /// element of their array.
        /// </summary>
        private readonly int m_index;

        private static IFrequencyParameter GetRangeRbw(int index, IDataDictionary dataDictionary)
        {
            IFrequencyParameterArray param = dataDictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeResBwArray); 
            return param[index];
        }

        /// <summary>
        /// Names passed to the base as superiors; the suffix must match the index used to build
        /// those objects, for example "RangeRbwModeDepInfo_&lt;index&gt;".
        /// </summary>
        private static string[] BuildSuperiorsList(int index)
        {
            string[] superiors = 
            {
                "RangeRbwModeDepInfo_" + index,
                "RangeStartFrequencyDepInfo_" + index,
                "RangeStopFrequencyDepInfo_" + index, 
            };
            return superiors;
        }

        private static string BuildName(int index)
        {
            return "RangeRbwDepInfo_" + index;
        }

        public SpurRangeResolutionBandwidthDepInfo(int index, IDataDictionary dataDictionary) : 
            base(GetRangeRbw(index, dataDictionary), dataDictionary, BuildSuperiorsList(index), BuildName(index))
        {
            m_index = index;
            ConnectDataTouchedEvent();
        }

        #region Dependency Information Overrides
        public override void FirstChange()
        {
            RangeRbwMode.Value = false;
        }

        public override void Adjust()
        {
            // Calculate the range RBW when the setting is in coupled mode
            if (RangeRbwMode.Value)
            {
                double rangeWidth = (RangeStopFrequency.Value - RangeStartFrequency.Value);
                // A zero or negative width leaves the RBW unchanged. Example: start 1 MHz and stop
                // 11 MHz give 10e6 / 106 ≈ 94.3 kHz. A 500 MHz wide range gives about 4.72 MHz,
                // which is capped at 3 MHz.
                if (rangeWidth > 0)
                    RangeRbw.Value = Math.Min(3e6, rangeWidth / c_SpanRbwRatio);
            }
        }
        #endregion Dependency Information Overrides

        #region Dictionary Parameters
        private IFrequencyParameter RangeRbw
        {
            get { return (IFrequencyParameter)ExternalObject;  }
        }
        private IBooleanParameter RangeRbwMode
        {
            get
            {
                IBooleanParameterArray rangeRbwModeArray = _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeResBwModeArray);
                return rangeRbwModeArray[m_index];
            }

        }
        private IFrequencyParameter RangeStartFrequency
        {
            get 
            {
                IFrequencyParameterArray rangeStartArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
                return rangeStartArray[m_index];
            }
        }
        private IFrequencyParameter RangeStopFrequency
        {
            get 
            {
                IFrequencyParameterArray rangeStopArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
                return rangeStopArray[m_index];
            }
        }
        #endregion Dictionary Parameters

        #region Constants
        private static readonly double c_SpanRbwRatio = 106.0;
        #endregion Constants
    }
}
