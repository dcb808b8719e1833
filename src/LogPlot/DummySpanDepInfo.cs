/*
 * Sets the span parameter used for attenuation to twice the stop offset on each Adjust. It is
 * passed to the base constructor with the StopOffsetDepInfo type.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LogPlot
{
    public class DummySpanDepInfo : DataObjDepInfo
    {
        IDoubleParameter m_fakeSpanForAtten;
        IDoubleParameter m_stopOffset;

        public DummySpanDepInfo(IDoubleParameter fakeSpanForAtten, IDoubleParameter stopOffset)
            : base(fakeSpanForAtten, typeof(StopOffsetDepInfo))
        {
            m_fakeSpanForAtten = fakeSpanForAtten;
            m_stopOffset = stopOffset;
        }

        public override void Adjust()
        {
            // For example, a stop offset of 1e6 gives 2e6. No check against the span parameter's
            // limits is made here.
            m_fakeSpanForAtten.Value = m_stopOffset.Value * 2.0;
        }
    }
}
