/*
 * Keeps IQ chips no larger than the measurement interval, with MeasIntervalDepInfo as its
 * superior.
 */
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.QpskEvm
{
    /// <summary>
    /// Manages the dependency to "IQ Chips" parameter
    /// </summary>
    public class IqChipsDepInfo : DataObjDepInfo
    {
        private IIntParameter m_MeasInterval;
        private IIntParameter m_IqChips;

        public IqChipsDepInfo(IIntParameter measInterval, IIntParameter iqChips)
            : base(iqChips, new System.Type[] { typeof(MeasIntervalDepInfo) })
        {
            m_MeasInterval = measInterval;
            m_IqChips = iqChips;
        }

        public override void FirstChange()
        {
            base.FirstChange();

            // Example: IQ chips 300 with an interval of 256 becomes 256; smaller values stay.
            if (m_IqChips.Value > m_MeasInterval.Value)
            {
                m_IqChips.Value = m_MeasInterval.Value;
            }
        }

        public override void Adjust()
        {
            // An interval-driven adjust always copies the interval, even when IQ chips was already
            // smaller.
            m_IqChips.Value = m_MeasInterval.Value;
        }
    }
}
