/*
 * Ties the measurement type to the signal input. After the input port entry adjusts, external
 * mixing or digitizer input forces phase noise and disables the choice; any other input re-enables
 * it.
 */
using System;
using BriroDor.MacUtilities;
using BriroDor.Types;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.SpotFrequency
{
    public class MeasTypeDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_measType;
        private IEnumParameter m_signalInput;

        public MeasTypeDepInfo(IEnumParameter measType, IEnumParameter signalInputPort ) : 
            base( measType, typeof( SignalInputPortDepInfo ) )
        {
            m_measType = measType;
            m_signalInput = signalInputPort;
        }


        public override void Adjust()
        {
            // A null input parameter leaves both the type and its enabled state untouched.
            if( m_signalInput != null )
            {
                if( m_signalInput.Value.Equals( SignalInput.ExternalMixing ) ||
                    m_signalInput.Value.Equals( SignalInput.Digitizer ) )
                {
                    m_measType.Value     = MeasType.PhaseNoise;
                    m_measType.Enabled   = false;
                }
                else
                    m_measType.Enabled = true;
            }
        }

    }

}
