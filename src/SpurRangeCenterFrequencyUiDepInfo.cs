/*
 * Couples one range's user-facing center frequency to the hardware center frequency through the
 * "Frequency Offset" parameter. That offset is one parameter found by name, not an element of a
 * per-range array. The external object is the element at the index in the UI center-frequency
 * array, and the superiors list holds only the center dependency name for the same index.
 * FirstChange turns the user value into the hardware value by subtracting the offset, then passes
 * the hardware center, span, start and stop to SpurDepInfoUtilities.SetStartFreqAndStopFreq.
 * Adjust runs the other way and adds the offset back.
 */
using System;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    /// <summary>
    /// Resolves dependencies for the center frequencies of the ranges of the 
    /// spurious emissions measurement
    /// </summary>
    public class SpurRangeCenterFrequencyUiDepInfo : DataObjDepInfo {
        private readonly int m_index;

        public SpurRangeCenterFrequencyUiDepInfo(int index, IDataDictionary dictionary)
            : base(GetCenterFrequencyUI(index, dictionary), dictionary, BuildSuperiorsList(index), BuildName(index)) {
            m_index = index;
        }

        static private IFrequencyParameter GetCenterFrequencyUI(int index, IDataDictionary dictionary) {
            var centerFrequencyUIArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray);
            return centerFrequencyUIArray[index];
        }

        private static string[] BuildSuperiorsList(int index) {
            // Equals the string SpurRangeCenterFrequencyDepInfo.BuildName produces for the same
            // index, which links the two by name.
            return new string[] { "RangeCenterFrequencyDepInfo_" + index };
        }

        private static string BuildName(int index) {
            return "RangeCenterFrequencyUiDepInfo_" + index;
        }

        public override void FirstChange() {

            // Example: a UI center of 1.5 GHz with an offset of 0.5 GHz writes 1 GHz to the
            // hardware center before start and stop are set from it.
            CenterFrequencyHW.Value = CenterFrequencyUI.Value - FrequencyOffset.Value;
            SpurDepInfoUtilities.SetStartFreqAndStopFreq(CenterFrequencyHW, Span, StartFrequency, StopFrequency);
        }

        public override void Adjust() {
            // Inverse of FirstChange: a hardware center of 1 GHz plus an offset of 0.5 GHz shows
            // 1.5 GHz to the user.
            CenterFrequencyUI.Value = CenterFrequencyHW.Value + FrequencyOffset.Value;
        }

        private IFrequencyParameter CenterFrequencyUI { get { return (IFrequencyParameter)ExternalObject; } }
        private IFrequencyParameter CenterFrequencyHW {
            get {
                var centerFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeCenterFrequencyArray);
                return centerFrequencyArray[m_index];
            }
        }
        private IFrequencyParameter FrequencyOffset {
            get { return _data.SafeGet<IFrequencyParameter>("Frequency Offset"); }
        }
        private IFrequencyParameter StartFrequency {
            get {
                var startFrequency = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray)[m_index];
                return startFrequency;
            }
        }
        private IFrequencyParameter StopFrequency {
            get {
                var stopFrequency = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray)[m_index];
                return stopFrequency;
            }
        }
        private IFrequencyParameter Span {
            get {
                var span = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeSpanArray)[m_index];
                return span;
            }
        }
    }
}
