/*
 * Turns gated acquisition off when the information bandwidth is above a fixed ceiling, and posts a
 * warning. The check runs only on FirstChange, and no superiors are listed.
 */
namespace BriroDor.Measurements.Pulse {
    using BriroDor.Application;
    using BriroDor.InstInterfaces;
    using global::Common.DR;
    using Keysight.Ccl.Api;

    internal class GateStateDepInfo : DataObjDepInfo {
        public GateStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<Keysight.SA.Data.IParameter>(PulseMeasurement.DataKey.GateState), data, new string[0], PulseMeasurement.DataKey.GateState) {
        }

        public override void FirstChange() {
            const double maxInfoBw = 2.55176e8;
            // Only a gate that is on gets switched off; an off gate with a wide bandwidth is left
            // alone and no warning is posted.
            if (_data.SafeGetValue<double>("IQCommon_InfoBw") > maxInfoBw && (bool)_externalObj.Value) {
                _externalObj.Value = false;
                PulseMeasurement.MessageService.PostWarningMsg( ScpiStatusNumber.DataOutOfRange, MessageResource.GatedAcquisitionNotSupported);
            }
        }
    }
}
