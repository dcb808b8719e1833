/*
 * Derives the number of recorded sample points from record length and sample rate, or sets -1
 * while gating is on. Those three keys are its superiors.
 */
namespace BriroDor.Measurements.Pulse {
    using System;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    public class RecordingSamplePointsDepInfo : DataObjDepInfo {
        public RecordingSamplePointsDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IParameter>("RecordingSamplePoints"), data, GetSuperiors(), "RecordingSamplePoints") { }

        private static string[] GetSuperiors() {
            return new string[] { PulseMeasurement.DataKey.GateState, PulseMeasurement.DataKey.RecordLength, PulseMeasurement.DataKey.SampleRate };
        }

        public override void Adjust() {
            if (_data.SafeGetValue<bool>(PulseMeasurement.DataKey.GateState)) {
                // With gating on, record length and rate are not read at all.
                _externalObj.Value = -1;
                return;
            }

            double recordLength = _data.SafeGetValue<double>(PulseMeasurement.DataKey.RecordLength);
            double sampleRate = _data.SafeGetValue<double>(PulseMeasurement.DataKey.SampleRate);
            // The count is rounded to the nearest whole point, e.g. a record length of 1e-3 at a
            // rate of 10e6 gives 10000.
            _externalObj.Value = (long)Math.Round(recordLength * sampleRate);
        }
    }
}
