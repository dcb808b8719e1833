/*
 * Limits the IF resolution bandwidth to the range allowed for the current span, and names
 * SpanDepInfo as its superior so that span changes reach it.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using System;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.IFMonitorSpectrum
{
    public class IFRBWDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The span parameter
        /// </summary>
        private IFrequencyParameter m_span;
        /// <summary>
        /// The IFRBW parameter
        /// </summary>
        private IFrequencyParameter m_IFRBW;

        public IFRBWDepInfo(IDataDictionary data) : base(data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW), data, m_superiors)
        {
            m_span = data.SafeGet<IFrequencyParameter>(NameStrings.Span);
            m_IFRBW = data.SafeGet<IFrequencyParameter>(NameStrings.IFRBW);
        }

        public override void Adjust()
        {
            double minIFRBWValue = 0.0;
            double maxIFRBWValue = 0.0;
            // GetIfRbw derives both limits from the span, and the out parameters replace the zero
            // starting values.
            EmiMonSpecUtilites.GetIfRbw(m_span.Value, out minIFRBWValue, out maxIFRBWValue);
            ParameterUtility.SetMinMax(m_IFRBW, minIFRBWValue, maxIFRBWValue);
            // A null instigator means no particular node started this pass, and only then is the
            // IF resolution bandwidth reset to its default. Otherwise the value is left as
            // SetMinMax left it.
            if ((_dependencyResolver.Instigator == null))
            {
                m_IFRBW.Value = m_IFRBW.DefaultValue;
            }
        }

        static Type[] m_superiors = new Type[] { typeof(SpanDepInfo) };
    }
}
