/*
 * Tunes the averaging parameters inherited from AverageStateFactory for this measurement and adds
 * an average-type setting with its SCPI command. The constructor changes the base's number, state
 * and mode defaults, creates the average-type enum with RMS as its default, and then registers
 * that enum's SCPI command under the given measurement node. Initialize must run before SetupScpi,
 * because SetupScpi registers the _averageType object that Initialize creates.
 */
using System.ComponentModel;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

// ReSharper disable once CheckNamespace

namespace BriroDor.Measurements.PvT1xev {
    [DesignerCategory("Do not Create Designer")]
    public class StateFactoryAverage : AverageStateFactory {
        public StateFactoryAverage(IDataDictionary data, string measNode)
            : base(data, measNode, null) {
            Initialize();
            SetupScpi(measNode);
        }

        private void Initialize() {
            _averageNumber.DisplayName = "Avg/Hold Number";
            _averageNumber.MaxValue = 10000;
            _averageNumber.DefaultValue = 512;
            // Value is copied from the new default so the starting count is 512 and not the base
            // class's default.
            _averageNumber.Value = _averageNumber.DefaultValue;

            _averageState.DefaultValue = true;
            _averageState.Value = _averageState.DefaultValue;

            _averageMode.DefaultValue = ExpRepeatParameter.ExpRepeat.Repeat;
            _averageMode.Value = ExpRepeatParameter.ExpRepeat.Repeat;

            // This replaces the base's _averageType with a fresh enum keyed by
            // NameStringAvg.AverageType, which is the object SetupScpi then binds.
            _averageType = new EnumParameter<AverageTypePvT>(true, null) {
                Key = NameStringAvg.AverageType,
                DefaultValue = AverageTypePvT.Rms,
                Value = AverageTypePvT.Rms,
                SaveRecallType = SaveRecallType.Dependent
            };
        }

        private void SetupScpi(string measNode) {
            // For example, measNode "PVT" yields "[:SENSe]:PVT:AVERage:TYPE". In SCPI notation the
            // bracketed SENSe node is optional.
            string scpiString = "[:SENSe]:" + measNode;
            SetScpiCommand(_averageType, scpiString + ":AVERage:TYPE");
        }
    }

    [DesignerCategory("Do not Create Designer")]
    public class NameStringAvg {
        public const string AverageType = "Average Type PvT";
    }

}
