/*
 * Caps the time search length using MAX_ACQUISITION_POINTS divided by a frequency limit. The limit
 * is 1.25 times the information bandwidth when a 40 MHz or wideband IF path is available, and 45e6
 * otherwise. Only MaxValue is changed, and it is recalculated after InfoBWDepInfo.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Determine search length limits
    /// </summary>
    public class SearchLengthDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;
        private ITimeFreqParameter m_SearchLength;
        private IFrequencyParameter m_InfoBw;

        /// <summary>
        /// Constructor
        /// </summary>
        public SearchLengthDepInfo(IDataDictionary dd)
            : base(dd.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength), dd, m_superiors)
        {
            m_SearchLength = _data.SafeGet<ITimeFreqParameter>(NameStrings.TimeSearchLength);
            m_RadioStd = _data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_InfoBw = _data.SafeGet<IFrequencyParameter>(NameStrings.InfoBw);
        }

        public override void Adjust()
        {
            double newMaxLimit;
            bool is40MHzPathOrWbPath = IFPathStateHelpers.Is40MHzPathOrWBPathAvailable(_data);

            if(is40MHzPathOrWbPath)
                newMaxLimit = m_InfoBw.Value * 1.25;
            else
                newMaxLimit = 45e6;

            // Multiplying by 1e6, flooring and dividing back truncates the limit to a whole
            // microsecond. For example, 0.0012347 becomes 0.001234.
            m_SearchLength.MaxValue = Math.Floor(Constants.MAX_ACQUISITION_POINTS / newMaxLimit * 1000000) / 1000000;
        }

        static Type[] m_superiors = new Type[] { typeof(InfoBWDepInfo) };
    }
}
