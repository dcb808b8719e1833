/*
 * Extends the IF gain state logic with a rule for the wideband digital IF path. The base receives
 * IF gain, its auto flag, total attenuation, internal preamp, center frequency and information
 * bandwidth. InfoBWDepInfo is added to the superiors, and after the base Adjust the IF gain is
 * forced on in one case.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.Measurements;
    using Keysight.SA.Data;
    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    public class IfGainStateDepInfoWithAuxWideBandDifDepInfo : IfGainStateDepInfo {
        public IfGainStateDepInfoWithAuxWideBandDifDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(PulseMeasurement.DataKey.IFGain),
                  data.SafeGet<IBooleanParameter>(PulseMeasurement.DataKey.IFGainAuto),
                  data.SafeGet<IRelativeAmplitudeParameter>(PulseMeasurement.DataKey.TotalAtten),
                  data.SafeGet<IBooleanParameter>("Internal Preamp"),
                  data.SafeGet<IFrequencyParameter>("Center Frequency"),
                  data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw")) {
            _data = data;
            SuperiorList.Add(typeof(InfoBWDepInfo).Name);
        }

        public override void Adjust() {
            base.Adjust();
            bool isWbdif = _data.SafeGet<IBooleanParameter>("IsWidebandDifSelected").Value;
            double infoBw = _data.SafeGet<IFrequencyParameter>("IQCommon_InfoBw").Value;
            double maxInfoBw = _data.SafeGet<IFrequencyParameter>("MaxInfoBandwidthWBDIF").Value;
            bool autoIfGain = _data.SafeGet<IBooleanParameter>(PulseMeasurement.DataKey.IFGainAuto).Value;
            // All three conditions must hold: auto IF gain, wideband path selected, and
            // information bandwidth above the path maximum. Otherwise the base result stands, and
            // this step only ever sets true, never false.
            if (autoIfGain && isWbdif && (infoBw > maxInfoBw)) {
                _externalObj.Value = true;
            }
        }
    }
}
