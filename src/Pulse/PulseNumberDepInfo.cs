/*
 * Shared base for the start and stop pulse number rules. It caps the managed value at the number
 * of entries in the pulse count list of the long pulse table.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    public abstract class PulseNumberDepInfo : DataObjDepInfo {
        protected PulseNumberDepInfo(IDataDictionary data, string key, string[] superiors)
            : base(data.SafeGet<Keysight.SA.Data.IParameter>(key), data, superiors, key) {
        }

        protected void ClipValue() {
            var pulseCountList = _data.SafeGet<Keysight.SA.Data.IListParameterArray>(PulseMeasurement.DataKey.LongPulseTableResultArray);
            // A null list counts as one pulse. Example: 20 entries and a value of 25 give 20. Only
            // the upper bound is enforced.
            int maximumNumberOfPulses = pulseCountList[(int)ResultType.PulseCount].Value?.Length ?? 1;

            if (maximumNumberOfPulses < (int)_externalObj.Value) {
                _externalObj.Value = maximumNumberOfPulses;
            }
        }
    }
}
