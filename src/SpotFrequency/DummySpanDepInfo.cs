/*
 * Dependency entry that adjusts after the SpotOffsetDepInfo entry and sets its target span
 * parameter to twice the offset, e.g. a 1e6 offset gives 2e6.
 */
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpotFrequency
{
    public class DummySpanDepInfo : DataObjDepInfo
    {
        private IDoubleParameter m_fakeSpanForAtten;
        private IDoubleParameter m_stopOffset;

        public DummySpanDepInfo(IDoubleParameter fakeSpanForAtten, IDoubleParameter stopOffset)
            : base(fakeSpanForAtten, typeof(SpotOffsetDepInfo))
        {
            m_fakeSpanForAtten = fakeSpanForAtten;
            m_stopOffset = stopOffset;
        }

        public override void Adjust()
        {
            m_fakeSpanForAtten.Value = m_stopOffset.Value * 2.0;
        }
    }
}
