/*
 * Keeps the start pulse number within the pulse count and no greater than the stop pulse number.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    public class StartPulseNumberDepInfo : PulseNumberDepInfo {
        public StartPulseNumberDepInfo(IDataDictionary data)
            : base(data, PulseMeasurement.DataKey.StartPulseNumber, GetSuperiors()) {
        }

        private static string[] GetSuperiors() {
            return new string[] { PulseMeasurement.DataKey.StopPulseNumber, PulseMeasurement.DataKey.LongPulseTableResultArray };
        }

        /// <summary>
        /// On first change only the pulse count cap applies; the comparison with the stop number
        /// waits for Adjust.
        /// </summary>
        public override void FirstChange() {
            ClipValue();
        }

        public override void Adjust() {
            ClipValue();
            int startPulseNumber = (int)_externalObj.Value;
            var stopPulseNumber = _data.SafeGetValue<int>(PulseMeasurement.DataKey.StopPulseNumber);
            // Example: start 8 and stop 5 set start to 5. The stop number itself is not changed
            // here.
            if (stopPulseNumber < startPulseNumber) {
                _externalObj.Value = stopPulseNumber;
            }
        }
    }
}
