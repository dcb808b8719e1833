/*
 * Recomputes the center frequency's limits and default when the active center frequency range
 * changes. The default starts from the platform database entry. It is swapped for an RF input 2
 * variant or, on the Aux input, for the external mixer hardware midpoint. The incoming limits are
 * then pulled in by a fixed offset on each side and applied after refreshing the parameter, and
 * the default is written last.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.InstInterfaces;
    using BriroDor.Measurements;
    using BriroDor.Types;
    using global::Common.DR;
    using Keysight.SA.Data;

    internal class CurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo {
        private const double ExternalMixerOffsetFreq = 5;

        public CurrentCFMinMaxDepInfo(IDataDictionary dic)
            : base(dic) {
        }

        protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax) {
            InputFreqSetParameter centerFrequency = _dic.SafeGet<InputFreqSetParameter>("Center Frequency");
            IEnumParameter inputPortKey = _dic.SafeGet<IEnumParameter>("Input Port");
            IEnumParameter rfInputPortKey = _dic.SafeGet<IEnumParameter>("RF Input Port");

            System.Collections.Hashtable DB = _dic.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            ActiveDatabase activeDB = _dic.SafeGet<ActiveDatabase>("ActiveDB");

            // Platform default; replaced below for RF input 2 with a 75 ohm or preselector path,
            // and for the Aux input.
            double chg = (double)DB["CFDefault"];
            bool isRfInput1 = inputPortKey.Value.Equals(SignalInput.Rf) && rfInputPortKey.Value.Equals(RfInputPort.RfInput1);
            bool isRfInput2 = inputPortKey.Value.Equals(SignalInput.Rf) && rfInputPortKey.Value.Equals(RfInputPort.RfInput2);
            // The single & evaluates both operands, so both database flags are read and cast even
            // when the port is not RF input 2.
            bool is75OhmAvailable = (bool)DB["RFInput2_75ohm_Available"] & isRfInput2;
            bool isPreselectorAvailable = (bool)DB["RF Preselector Avail"] & isRfInput2;

            // A 75 ohm path takes priority over the preselector; with neither, the platform
            // default stays.
            if (isRfInput2) {
                if (is75OhmAvailable) {
                    chg = (double)DB["RF2_75ohm_CFDefault"];
                } else if (isPreselectorAvailable) {
                    chg = (double)DB["RFPreselPort2CFDef"];
                }
            }

            if (isRfInput1) {

                if (centerFrequency.Value > clipMax) {
                    centerFrequency.Value = clipMax / 2;
                }
            }

            // Aux overrides any RF choice with the midpoint of the hardware range, e.g. a minimum
            // of 10 and a maximum of 20 give 15.
            if (inputPortKey.Value.Equals(SignalInput.Aux)) {
                double rfInMinFull = (double)activeDB["ExmCfHwMin"];
                double rfInMaxFull = (double)activeDB["ExmCfHwMax"];
                chg = (rfInMinFull + rfInMaxFull) / 2;
            }

            // Example: limits 100 and 1000 become 105 and 995.
            clipMax -= ExternalMixerOffsetFreq;
            clipMin += ExternalMixerOffsetFreq;

            centerFrequency.Refresh();
            FreqAdjUtilities.SafeSetMinMaxValue(centerFrequency, clipMin, clipMax);

            centerFrequency.DefaultValue = chg;
        }
    }
}
