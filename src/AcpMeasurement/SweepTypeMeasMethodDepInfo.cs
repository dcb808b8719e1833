/*
 * Sets MeasSweepTypeUI from MeasMethod after the MeasMethod dependency info adjusts, and
 * FirstChange runs the same adjustment.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;
using BriroDor.Types;

namespace BriroDor.Measurements.AcpMeasurement
{
    public class SweepTypeMeasMethodDepInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(MeasMethodDepInfo) };

		public SweepTypeMeasMethodDepInfo(IDataDictionary dd)
            : base((IParameter)dd["MeasSweepTypeUI"], dd, sups)
		{ }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        public override void Adjust()
        {
            IEnumParameter SweepType = _data.SafeGet<IEnumParameter>("MeasSweepTypeUI");
            IEnumParameter MeasMethod = _data.SafeGet<IEnumParameter>("MeasMethod");
			IBooleanParameter GateView = _data.SafeGet<IBooleanParameter>("GateView");

			base.Adjust();

            // Sweep selects the spectrum-analyzer acquisition type. Any other method selects FFT
            // and also turns GateView off; the Sweep branch leaves GateView as it is.
            if (((MeasureMethod)MeasMethod.Value) == MeasureMethod.Sweep)
            {
				SweepType.Value = AcquisitionTech.SpectrumAnalyzer;
            }
            else
            {
				SweepType.Value = AcquisitionTech.FFT;
				GateView.Value = false;
            }
        }
	}
}
