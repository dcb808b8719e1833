/*
 * Disables the FFT member of "MeasMethod" while "GateState" is on and re-enables it when gating is
 * off, so gating and FFT are not both offered. The gate parameter is fetched once in the
 * constructor and rechecked on each Adjust after the base step.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.IbemMeasurement {
    public class MeasMethodDepInfo : DataObjDepInfo {
        IBooleanParameter _gateState;
        private static Type[] sups = new Type[] { typeof(IbemGateStateDepInfo) };
        public MeasMethodDepInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd["MeasMethod"], dd, sups) {
            _gateState = _data.SafeGet<IBooleanParameter>("GateState");
        }

        public override void Adjust() {
            base.Adjust();

            if (_gateState.Value)
                (_externalObj as IEnumParameter).GetEnumMemberInfo(MeasureMethod.FFT).Enabled = false;
            else
                (_externalObj as IEnumParameter).GetEnumMemberInfo(MeasureMethod.FFT).Enabled = true;
        }
    }
}
