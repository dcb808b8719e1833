/*
 * Sets the "CenterOfAcquisition" time to half of the window in use: half the acquisition time
 * under FFT, half the sweep time otherwise. The three source parameters are fetched once in the
 * constructor, and each Adjust recomputes the value after the base step.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Graph.DrawEngine;

namespace BriroDor.Measurements.IbemMeasurement {
    public class CenterOfAcquisitionTimeDefInfo : DataObjDepInfo {
        private static Type[] sups = new Type[] { typeof(SweepTimeDepInfo), typeof(AcquisitionTimeDepInfo), typeof(MeasMethodDepInfo) };
        private ITimeParameter _sweepTime;
        private ITimeParameter _acqTime;
        private IEnumParameter _measMethod;
        public CenterOfAcquisitionTimeDefInfo(BriroDor.InstInterfaces.IDataDictionary dd)
            : base(dd.SafeGet<ITimeParameter>("CenterOfAcquisition")
                , dd, sups) {
            _sweepTime = _data.SafeGet<ITimeParameter>("Sweep Time");
            _acqTime = _data.SafeGet<ITimeParameter>("BTModeAcqTime");
            _measMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
        }

        public override void Adjust() {
            base.Adjust();
            // Any method other than FFT takes the sweep-time branch; e.g. FFT with an acquisition
            // time of 0.002 gives 0.001, while Sweep with a sweep time of 0.01 gives 0.005.
            if ((MeasureMethod)_measMethod.Value == MeasureMethod.FFT)
                _externalObj.Value = _acqTime.Value / 2;
            else
                _externalObj.Value = _sweepTime.Value / 2;
        }

    }

}
