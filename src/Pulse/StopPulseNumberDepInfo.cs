/*
 * Keeps the stop pulse number within the pulse count and no smaller than the start pulse number.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using global::Common.DR;

    public class StopPulseNumberDepInfo : PulseNumberDepInfo {
        public StopPulseNumberDepInfo(IDataDictionary data)
            : base(data, PulseMeasurement.DataKey.StopPulseNumber, GetSuperiors()) {
        }

        private static string[] GetSuperiors() {
            return new string[] { PulseMeasurement.DataKey.StartPulseNumber, PulseMeasurement.DataKey.LongPulseTableResultArray };
        }

        /// <summary>
        /// On first change only the pulse count cap applies; the comparison with the start number
        /// waits for Adjust.
        /// </summary>
        public override void FirstChange() {
            ClipValue();
        }

        public override void Adjust() {
            ClipValue();
            int stopPulseNumber = (int)_externalObj.Value;
            var startPulseNumber = _data.SafeGetValue<int>(PulseMeasurement.DataKey.StartPulseNumber);
            // Example: stop 3 and start 6 set stop to 6. The start number itself is not changed
            // here.
            if (stopPulseNumber < startPulseNumber) {
                _externalObj.Value = startPulseNumber;
            }
        }
    }
}
