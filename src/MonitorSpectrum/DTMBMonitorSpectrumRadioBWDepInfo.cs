/*
 * Resets the span default and value when the Radio BW enumeration first changes, but only while
 * the measurement named SPEC is active. The constructor fetches both parameters once and keeps
 * them.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class DTMBMonitorSpectrumRadioBWDepInfo : DataObjDepInfo
    {

        private IMeasurement _theMeas;
        private readonly IEnumParameter m_radioBW;
        private readonly IFrequencyParameter m_span;

        /// <summary>
        /// Radio BW is handed to the base as the parameter this rule follows.
        /// </summary>
        public DTMBMonitorSpectrumRadioBWDepInfo( IDataDictionary data, IMeasurement meas )
            : base((IParameter)data.SafeGet<IEnumParameter>("Radio BW"), data)
        {
            this._theMeas = meas;
            this.m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            this.m_span = data.SafeGet<IFrequencyParameter>("Span");
        }

        public override void FirstChange()
        {
            // Any other measurement, or an inactive SPEC, leaves the span untouched.
            if( ( this._theMeas.Name == "SPEC" ) && ( this._theMeas.IsActive ) )
            {
                DTMBModeParamStateFactory.enumRadioBW bw = (DTMBModeParamStateFactory.enumRadioBW)this.m_radioBW.Value;

                // Example: BW_6 gives an 8 MHz span default, and any other bandwidth gives 10 MHz.
                if( bw == DTMBModeParamStateFactory.enumRadioBW.BW_6 )
                {
                    this.m_span.DefaultValue = 8e6;
                }
                else
                {
                    this.m_span.DefaultValue = 10e6;
                }
                // The current span is then set to the new default, so the change takes effect at
                // once.
                this.m_span.Value = this.m_span.DefaultValue;
            }
        }
    }
}
