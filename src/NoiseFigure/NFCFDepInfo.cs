using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using DR = Common.DR;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Base Class for RF, LO and IF CF deps. Doing Adjusts in both.
    /// </summary>
    public class NFCFDepInfo : NFDataObjDepInfo
    {
        protected IFrequencyParameter m_Cf;
        protected IFrequencyParameter m_Start;
        protected IFrequencyParameter m_Stop;
        protected IFrequencyParameter m_Span;
        protected Keysight.SA.Data.IEnumParameter m_FrequencyMode;

        protected Type m_ExpectedInstigatorType;

        /// <summary>
        /// Derived constructors must assign m_Cf, m_Start, m_Stop, m_Span, m_FrequencyMode and
        /// m_ExpectedInstigatorType, because Adjust reads them all without checking.
        /// </summary>
        protected NFCFDepInfo(object param, IDataDictionary info, Type[] sups)
            : base(param, info, sups, false, true)
        {

        }

        /// <summary>
        /// Keeps CF, start, stop and span consistent. A span change re-derives start and stop
        /// around CF; any other change re-centres CF between start and stop.
        /// </summary>
        public override void Adjust()
        {
            //if we are single or list then leave alone
            //list mode does not support this relationship at all
            //single mode does not have them visuable 
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed ||
                (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                // In Fixed or List mode, CF is only disabled and the other values are left
                // untouched.
                m_Cf.Enabled = false;
                return;
            }

            //it really won't be exposed anyway
            bool startEnabled = m_Start.Enabled;
            bool stopEnabled = m_Stop.Enabled;
            // Start and stop are enabled for the duration of the writes and restored at the end,
            // so a disabled parameter can still be written here.
            m_Start.Enabled = true;
            m_Stop.Enabled = true;
            m_Cf.Enabled = true;
 
            double cf = m_Cf.Value;

            double newStart;
            double newStop;
            if (_dependencyResolver.Instigator is RFSpanDepInfo ||
                _dependencyResolver.Instigator is LOSpanDepInfo ||
                _dependencyResolver.Instigator is IFSpanDepInfo)
            {
                // For example, CF 1.5e9 with span 1e9 gives start 1e9 and stop 2e9.
                newStart = (cf - m_Span.Value * .5);
                m_Start.Value = newStart;
                newStop = (cf + m_Span.Value * .5);
                m_Stop.Value = newStop;
            }
            else // Effectively instigator is CF, Start or Stop, unknown if this is so
            {
                newStart = m_Start.Value;
                newStop = m_Stop.Value;
                double midPt = (newStart + newStop) * .5;
                m_Cf.Value = midPt;
                // CF could not land on the midpoint (limit or resolution), so the expected start
                // and stop become CF -/+ 5 Hz instead.
                if (m_Cf.Value != midPt)
                {
                    // This is an incorrect algorithm. If the CF was already at min or max and 
                    // still couldn't get there. This could happen if span were large enough and
                    // there was a resolution boundary
                    newStart = m_Cf.Value - 5.0;
                    newStop = m_Cf.Value + 5.0;
                }
            }

            // Truncating to int ignores sub-hertz differences. A start that was clamped away from
            // the wanted value re-derives CF from start plus half the span.
            int diff = (int)(m_Start.Value - newStart);
            if (diff != 0)
            {
                cf = m_Start.Value + (m_Span.Value * .5);
                m_Cf.Value = cf;
            }

            // The same check on stop, done after start, so a stop correction wins when both
            // differ.
            diff = (int)(m_Stop.Value - newStop);
            if (diff != 0)
            {
                cf = m_Stop.Value - (m_Span.Value * .5);
                m_Cf.Value = cf;

                //if the CF is supplied by the ParameterDA and you set the Stop, the normal adjust might change
                //cf due to a resolution boundary.
                if (m_ExpectedInstigatorType.IsInstanceOfType(_dependencyResolver.Instigator))
                {
                    m_Start.Value = (m_Cf.Value - (m_Span.Value * .5));
                }
            }

            m_Start.Enabled = startEnabled;
            m_Stop.Enabled = stopEnabled;
        }
    }

    /// <summary>
    /// RF CF deps. Doing Adjusts
    /// Max and Min are in the data dictionary
    /// Is a member of the NFManager because it is shared across various
    /// FEScript measurements and needs to be there when no meas is running.
    /// </summary>
    public class RFCFDepInfo : NFCFDepInfo
    {
        static System.Type[] m_superiors =
            new System.Type[] { typeof(RFSpanDepInfo), typeof(RFStartDepInfo), typeof(RFStopDepInfo) };

        public RFCFDepInfo(IDataDictionary info)
            : base(info[NameStrings.RFCenterFreq], info, m_superiors)
        {
            m_Cf = info.SafeGet<IFrequencyParameter>(NameStrings.RFCenterFreq);
            m_Start = info.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStart);
            m_Stop = info.SafeGet<IFrequencyParameter>(NameStrings.RFFreqStop);
            m_Span = info.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
            m_FrequencyMode = info.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            m_ExpectedInstigatorType = typeof(RFSpanDepInfo);
        }
    }

    /// <summary>
    /// LO CF deps. Doing Adjusts
    /// Max and Min are in the data dictionary
    /// Is a member of the NFManager because it is shared across various
    /// FEScript measurements and needs to be there when no meas is running.
    /// </summary>
    public class LOCFDepInfo : NFCFDepInfo
    {
        static System.Type[] m_superiors =
            new System.Type[] { typeof(LOSpanDepInfo), typeof(LOStartDepInfo), typeof(LOStopDepInfo) };

        public LOCFDepInfo(IDataDictionary info)
            : base(info[NameStrings.LOCenterFreq], info, m_superiors)
        {
            m_Cf = info.SafeGet<IFrequencyParameter>(NameStrings.LOCenterFreq);
            m_Start = info.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStart);
            m_Stop = info.SafeGet<IFrequencyParameter>(NameStrings.LOFreqStop);
            m_Span = info.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);
            m_FrequencyMode = info.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            m_ExpectedInstigatorType = typeof(LOSpanDepInfo);
        }
    }

    /// <summary>
    /// IF CF deps. Doing Adjusts
    /// Max and Min are in the data dictionary
    /// Is a member of the NFManager because it is shared across various
    /// FEScript measurements and needs to be there when no meas is running.
    /// </summary>
    public class IFCFDepInfo : NFCFDepInfo
    {
        static System.Type[] m_superiors =
            new System.Type[] { typeof(IFSpanDepInfo), typeof(IFStartDepInfo), typeof(IFStopDepInfo) };

        public IFCFDepInfo(IDataDictionary info)
            : base(info[NameStrings.IFCenterFreq], info, m_superiors)
        {
            m_Cf = info.SafeGet<IFrequencyParameter>(NameStrings.IFCenterFreq);
            m_Start = info.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStart);
            m_Stop = info.SafeGet<IFrequencyParameter>(NameStrings.IFFreqStop);
            m_Span = info.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);
            m_FrequencyMode = info.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);

            m_ExpectedInstigatorType = typeof(IFSpanDepInfo);
        }
    }
}
