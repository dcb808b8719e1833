/*
 * Enables the "GateState" parameter under the Sweep method and disables it under FFT, reading
 * "MeasMethod" afresh on each Adjust. It works with MeasMethodDepInfo, which in turn disables the
 * FFT choice while gating is on. Any other method value leaves the enabled flag as it was.
 */
using Common.DR;
using Keysight.SA.Data;
using System;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class IbemGateStateDepInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(MeasMethodDepInfo) };

        public IbemGateStateDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["GateState"] as IBooleanParameter, dd, sups) {
        }

        public override void Adjust() {
            base.Adjust();

            IEnumParameter measMethodParameter = _data.SafeGet<IEnumParameter>("MeasMethod");

            if ((MeasureMethod)measMethodParameter.Value == MeasureMethod.FFT)
                _externalObj.Enabled = false;
            if ((MeasureMethod)measMethodParameter.Value == MeasureMethod.Sweep)
                _externalObj.Enabled = true;

        }
    }
}
