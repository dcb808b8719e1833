/*
 * Keeps Number of Set Points in step with Span and MeasMethod, and is adjusted after their
 * dependency infos. FirstChange also runs Adjust.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Serialize;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Measurements.BluetoothEnums;

namespace BriroDor.Measurements.AcpMeasurement 
{
    public class NumSetPointDepInfo : DataObjDepInfo
    {
        private static System.Type[] sups = new System.Type[] { typeof(SpanDepInfo), typeof(MeasMethodDepInfo) };

        public NumSetPointDepInfo(IDataDictionary dd)
			: base((IParameter)dd["Number of Set Points"], dd, sups)
		{ }

        public override void FirstChange()
        {
            base.FirstChange();
            Adjust();
        }

        /// <summary>
        /// In Sweep mode the count is the span in MHz rounded up: 79 MHz gives 79 and 23.5 MHz
        /// gives 24. Any other method uses a single set point.
        /// </summary>
        public override void Adjust()
        {
            IIntParameter NumSetPoint = _data.SafeGet<IIntParameter>("Number of Set Points");
            IFrequencyParameter Span = _data.SafeGet<IFrequencyParameter>("Span");
            IEnumParameter MeasMethod = _data.SafeGet<IEnumParameter>("MeasMethod");

	        base.Adjust();

            NumSetPoint.Value = (int)Math.Ceiling(Span.Value / Constants.INTEGRATION_SPAN);

            if (((MeasureMethod)MeasMethod.Value) == MeasureMethod.Sweep)
            {
                NumSetPoint.Value = (int)Math.Ceiling(Span.Value / Constants.INTEGRATION_SPAN);
            }
            else
            {
                NumSetPoint.Value = 1;
            }
        }
    }
}
