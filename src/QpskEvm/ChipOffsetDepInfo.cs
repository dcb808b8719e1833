/*
 * Keeps the chip offset small enough that IQ chips plus offset fits in the measurement interval.
 * FirstChange clamps the offset down, and so does an Adjust started by the IQ chips node. An
 * Adjust started by MeasIntervalDepInfo resets the offset to 0 instead.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    public class ChipOffsetDepInfo : DataObjDepInfo
    {
        private IIntParameter m_MeasInterval;
        private IIntParameter m_IqChips;
        private IIntParameter m_ChipOffset;

        public ChipOffsetDepInfo(IIntParameter chipOffset, IIntParameter iqChips, IIntParameter measInterval)
            : base(chipOffset, new [] { typeof(IqChipsDepInfo), typeof(MeasIntervalDepInfo) })
        {
            m_MeasInterval = measInterval;
            m_IqChips = iqChips;
            m_ChipOffset = chipOffset;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            
            AdjustMaxValue();
        }

        public override void Adjust()
        {
            // Without an instigator there is no superior change to react to, so the offset is left
            // as it is.
            if(_dependencyResolver.Instigator == null)
            {
                return;
            }

            // DepInfo in _superiors does not guarantee its index, so get dependency type to decide which action to perform
            if (_dependencyResolver.Instigator.Name == typeof(MeasIntervalDepInfo).Name)
            {
                m_ChipOffset.Value = 0;
            }
            else
            {
                AdjustMaxValue();
            }
        }

        private void AdjustMaxValue()
        {
            // Example: interval 100, IQ chips 80 and offset 30 sum to 110 > 100, so the offset
            // becomes 100 - 80 = 20; a sum equal to the interval is left unchanged.
            if (m_MeasInterval.Value < m_IqChips.Value + m_ChipOffset.Value)
            {
                int currentOffsetValue = m_ChipOffset.Value;
                int currentIqChipsOffset = m_IqChips.Value;
                int newChipOffsetValue = m_MeasInterval.Value - currentIqChipsOffset;
                
                m_ChipOffset.Value = newChipOffsetValue;
            }
        }
    }
}
