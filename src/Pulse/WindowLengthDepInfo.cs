/*
 * Caps the window length at the IQ point limit divided by the sample rate, on first change and on
 * each Adjust, unless gating is on.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using global::Common.DR;
    using Keysight.SA.Data;

    internal class WindowLengthDepInfo : DataObjDepInfo {
        public WindowLengthDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("WindowLength"), data, new string[] { DataKeys.SampleRate, ExternalSweepSettings.DataKey.GateState }, "WindowLength") {
        }

        public override void FirstChange() {
            ClipValue();
        }

        public override void Adjust() {
            ClipValue();
        }

        private void ClipValue() {
            // With gating on, the value is left untouched.
            if (_data.SafeGetValue<bool>(ExternalSweepSettings.DataKey.GateState)) {
                return;
            }

            double sampleRate = _data.SafeGetValue<double>(DataKeys.SampleRate);
            double maxWindowLen = IoUtils.MaxIQPoints / sampleRate;

            // Only the upper bound is enforced; e.g. a limit of 1000000 points at 1e6 samples per
            // second caps the window at 1.
            if ((double)_externalObj.Value > maxWindowLen) {
                _externalObj.Value = maxWindowLen;
            }
        }
    }
}
