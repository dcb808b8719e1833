/*
 * Keeps the SetupInfoBw frequency within the platform's IF bandwidth limit, with the signal input
 * port and baseband IQ input nodes as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;
using BriroDor.Utils;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class IfBwDepInfo : DataObjDepInfo
    {
        //Available superiors
        private static Type[] m_superiors = new Type[]{
            typeof(SignalInputPortDepInfo),
            typeof(BbiqSignalInputDepInfo)
        };

        IFrequencyParameter m_IFBW;
        double m_MaxIFBW;

        protected bool m_IsPresettingFlag;

        System.Collections.Hashtable m_Platform;

        #region Constructors
        public IfBwDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"),
                data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");

            // Uses the dictionary indexer with a cast, so a value of another type throws
            // InvalidCastException.
            m_Platform = (System.Collections.Hashtable)data["PlatformDatabase"];
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }
        #endregion

        public override void Adjust()
        {
            // Adjusts the maximum first, then refreshes the cached maximum from the same platform
            // table.
            InfoBwUtils.AdjustMaxValue(m_IFBW, m_Platform);
            m_MaxIFBW = InfoBwUtils.GetMaxInfoBW(m_Platform);
        }
    }
}
