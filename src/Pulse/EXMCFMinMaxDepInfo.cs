/*
 * Sets the limits and default of the Aux branch of the center frequency when the external mixer
 * range changes. The default is the midpoint of the hardware minimum and maximum from the active
 * database. The limits are narrowed by a fixed offset on each side, and the current value is reset
 * to the default only when the caller asks for it.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    internal class EXMCFMinMaxDepInfo : ActiveEXMCFMinMaxDepInfo {
        private const double ExternalMixerOffsetFreq = 5;

        public EXMCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic) {
        }

        protected override void CurrentEXMCFMinMaxChanged(double clipMin, double clipMax, bool isNeedToUpdateCfValue) {
            InputFreqSetParameter centerFrequency = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            double rfInMinFull = (double)activeDB["ExmCfHwMin"];
            double rfInMaxFull = (double)activeDB["ExmCfHwMax"];
            double chg = (rfInMinFull + rfInMaxFull) / 2;
            clipMax -= ExternalMixerOffsetFreq;
            clipMin += ExternalMixerOffsetFreq;

            centerFrequency.Refresh();
            // Only the Aux sub-parameter is changed; the other input branches of the center
            // frequency keep their own limits and default.
            IFrequencyParameter auxParameter = (IFrequencyParameter)centerFrequency.GetParameter(SignalInput.Aux);
            FreqAdjUtilities.SafeSetMinMaxValue(auxParameter, clipMin, clipMax);

            auxParameter.DefaultValue = chg;
            if (isNeedToUpdateCfValue) {
                auxParameter.Value = auxParameter.DefaultValue;
            }
        }
    }
}
