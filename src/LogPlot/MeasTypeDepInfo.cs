/*
 * Ties the measurement type to the signal input port. Port2 or Port3 forces PhaseNoise and
 * disables the type, while any other port enables it again. It is passed to the base constructor
 * with the SignalInputPortDepInfo type.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.GpsaTypes;
using BriroDor.Types;

namespace BriroDor.Measurements.LogPlot
{
    public class MeasTypeDepInfo : DataObjDepInfo
    {
        IEnumParameter m_measType;
        IEnumParameter m_signalInput;

        public MeasTypeDepInfo(IEnumParameter measType, IEnumParameter signalInputPort)
            : base(measType, typeof(SignalInputPortDepInfo))
        {
            this.m_measType = measType;
            this.m_signalInput = signalInputPort;
        }

        public override void Adjust()
        {
            // With no signal input parameter, neither the value nor the enabled state is touched.
            if (this.m_signalInput != null)
            {
                if (this.m_signalInput.Value.Equals(SignalInput.Port3)
                    || this.m_signalInput.Value.Equals(SignalInput.Port2))
                {
                    this.m_measType.Value = MeasType.PhaseNoise;
                    this.m_measType.Enabled = false;
                }
                else
                {
                    // Re-enabling leaves the value as it is, so a type forced to PhaseNoise stays
                    // PhaseNoise until it is changed.
                    this.m_measType.Enabled = true;
                }
            }
        }
    }
}
