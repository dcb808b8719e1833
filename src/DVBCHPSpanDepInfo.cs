/*
 * Sets the span from the radio bandwidth. Because RadioBWDepInfo is a superior, a bandwidth change
 * reaches Adjust, which writes 12 MHz when the enum's integer value is above 8000000 and 10 MHz
 * otherwise.
 */
using System;

using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;

namespace BriroDor.Measurements
{
    public class DVBCHPSpanDepInfo : global::Common.DR.DataObjDepInfo
    {
        private static Type[] m_superiors = { typeof(RadioBWDepInfo) };
        IEnumParameter m_BW;
        IFrequencyParameter m_span;
        public DVBCHPSpanDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Span"), data, m_superiors)
        {
            m_BW = data.SafeGet<IEnumParameter>("Radio BW");
            m_span = data.SafeGet<IFrequencyParameter>("Span");
        }

        public override void Adjust()
        {
            // The enum is compared by its raw integer value, so a value of exactly 8000000 gives
            // 10 MHz.
            if ((int)m_BW.Value > 8000000)
            {
                m_span.Value = 12000000;
            }
            else
            {
                m_span.Value = 10000000;
            }
        }
    }
}
