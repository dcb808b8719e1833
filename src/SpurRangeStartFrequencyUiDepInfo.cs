/*
 * Couples one range's user-facing start frequency to the hardware start frequency through the
 * "Frequency Offset" parameter. The external object is the element at the index in the UI start
 * array. The superiors list names only the start dependency for the same index. FirstChange
 * subtracts the offset to carry a user edit to hardware, and Adjust adds it back to refresh the
 * user value from hardware.
 */
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.InstInterfaces;

namespace BriroDor.Measurements {
    /// <summary>
    /// Resolves dependencies for the start frequencies of the ranges of the 
    /// spurious emissions measurement
    /// </summary>
    public class SpurRangeStartFrequencyUiDepInfo : DataObjDepInfo {
        private readonly int m_index;

        public SpurRangeStartFrequencyUiDepInfo(int index, IDataDictionary dictionary)
            : base(GetStartFrequencyUI(index, dictionary), dictionary, BuildSuperiorsList(index), BuildName(index)) {
            m_index = index;
        }

        static private IFrequencyParameter GetStartFrequencyUI(int index, IDataDictionary dictionary) {
            var rangeStartFrequencyUIArray = dictionary.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyUIArray);
            return rangeStartFrequencyUIArray[index];
        }

        private static string[] BuildSuperiorsList(int index) {
            // Equals the string SpurRangeStartFrequencyDepInfo.BuildName yields for this index.
            return new string[] { "RangeStartFrequencyDepInfo_" + index };
        }

        private static string BuildName(int index) {
            return "RangeStartFrequencyUiDepInfo_" + index;
        }


        public override void FirstChange() {
            // Example: a UI start of 2.1 GHz with an offset of 0.1 GHz writes 2.0 GHz to the
            // hardware start.
            StartFrequencyHW.Value = StartFrequencyUI.Value - FrequencyOffset.Value;
        }


        public override void Adjust() {
            StartFrequencyUI.Value = StartFrequencyHW.Value + FrequencyOffset.Value;
        }

        private IFrequencyParameter StartFrequencyUI { get { return (IFrequencyParameter)ExternalObject; } }
        private IFrequencyParameter StartFrequencyHW {
            get {
                var startFrequencyArray = _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
                return startFrequencyArray[m_index];
            }
        }
        private IFrequencyParameter FrequencyOffset {
            // Looked up by a fixed name rather than by index, so one offset applies to every
            // range.
            get { return _data.SafeGet<IFrequencyParameter>("Frequency Offset"); }
        }
    }
}
