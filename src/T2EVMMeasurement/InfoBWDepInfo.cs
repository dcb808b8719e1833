/*
 * Keeps the info bandwidth frequency in step with the radio bandwidth. InfoBWDepInfo targets
 * SetupInfoBw and lists RadioBWDepInfo as its superior, so Adjust runs after the radio bandwidth
 * is resolved and copies its value across.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class InfoBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_radioBW;
        private IFrequencyParameter m_infoBW;

        private static Type[] m_superiors = new Type[]{
            typeof(RadioBWDepInfo)
        };

        public InfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("SetupInfoBw"), data, m_superiors)
        {
            m_radioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_infoBW = data.SafeGet<IFrequencyParameter>("SetupInfoBw");
        }
        public override void Adjust()
        {
            // The enum's underlying integer becomes the frequency value directly, with no scaling.
            m_infoBW.Value = (int)m_radioBW.Value;
        }
    }
}
