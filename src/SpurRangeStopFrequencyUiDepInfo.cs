/*
 * Couples one range's user-facing stop frequency to the hardware stop frequency through the
 * "Frequency Offset" parameter. The external object is the element at the index in the UI stop
 * array. The superiors list names only the stop dependency for the same index. FirstChange
 * subtracts the offset to carry a user edit to hardware, and Adjust adds it back so the user value
 * follows hardware.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    /// <summary>
    /// Resolves dependencies for the stop frequencies of the ranges of the 
    /// spurious emissions measurement
    /// </summary>
    public class SpurRangeStopFrequencyUiDepInfo : DataObjDepInfo {
        private readonly int m_index;

        public SpurRangeStopFrequencyUiDepInfo(int index, IDataDictionary dictionary)
            : base(GetStopFrequencyUI(index, dictionary), dictionary, BuildSuperiorsList(index), BuildName(index)) {
            m_index = index;
        }

        static private IFrequencyParameter GetStopFrequencyUI(int index, IDataDictionary dictionary) {
            var rangeStopFrequencyUIArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyUIArray);
            return rangeStopFrequencyUIArray[index];
        }

        private static string[] BuildSuperiorsList(int index) {
            return new string[] { "RangeStopFrequencyDepInfo_" + index };
        }

        private static string BuildName(int index) {
            return "RangeStopFrequencyUiDepInfo_" + index;
        }

        public override void FirstChange() {
            // Example: a UI stop of 3.2 GHz with an offset of 0.2 GHz writes 3.0 GHz to hardware;
            // Adjust then shows 3.2 GHz again.
            StopFrequencyHW.Value = StopFrequencyUI.Value - FrequencyOffset.Value;
        }

        public override void Adjust() {
            StopFrequencyUI.Value = StopFrequencyHW.Value + FrequencyOffset.Value;
        }

        private IFrequencyParameter StopFrequencyUI { get { return (IFrequencyParameter)ExternalObject; } }
        private IFrequencyParameter StopFrequencyHW {
            get {
                var stopFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
                return stopFrequencyArray[m_index];
            }
        }
        private IFrequencyParameter FrequencyOffset {
            // A single parameter found by name and shared by all ranges, not taken from an array.
            get { return _data.SafeGet<IFrequencyParameter>("Frequency Offset"); }
        }
    }
}
