/*
 * Sets the span from the Radio BW enumeration when the resolver adjusts this rule, with
 * RadioBWDepInfo passed to the base as its superior type.
 */
using System;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements.MonitorSpectrum
{
    public class DVBMonitorSpecSpanDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_BW;
        private IFrequencyParameter m_span;

        public DVBMonitorSpecSpanDepInfo(IDataDictionary data)
            : base( (IParameter)data.SafeGet<IFrequencyParameter>("Span"), data, m_superiors)
        {
            m_BW = data.SafeGet<IEnumParameter>("Radio BW");
            m_span = data.SafeGet<IFrequencyParameter>("Span");
        }

        public override void Adjust()
        {
          // The enum value is cast to int and compared with 8e6. A value at or below it gives a 10
          // MHz span; above it gives 12 MHz.
          if ((int)m_BW.Value <= 8.0E+06)
            this.m_span.Value = 10000000;
          else
            this.m_span.Value = 12000000;
        }
        /// <summary>
        /// Being static, this field is initialized before any constructor runs, even though the
        /// base call above uses it and it is declared later.
        /// </summary>
        private static Type[] m_superiors = new Type[] { typeof(RadioBWDepInfo) };

    }
}
