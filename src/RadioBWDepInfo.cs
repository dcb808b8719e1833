/*
 * Limits the radio bandwidth for standards other than DVBT2; the radio standard node is its only
 * superior.
 */
using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using System;

namespace BriroDor.Measurements
{
    public class RadioBWDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_RadioStd;
        private IEnumParameter m_BW;
        public RadioBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Radio BW"), data, m_superiors)
        {
             
            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");   
            m_BW = data.SafeGet<IEnumParameter>("Radio BW");  
 
        }
        public override void Adjust()
        {
            if (!m_RadioStd.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioStd.DVBT2))
            {
                // Example: a standard other than DVBT2 with BW_10 is set to BW_8; under DVBT2 the
                // same value stays.
                if (m_BW.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_1_7) ||
                    m_BW.Value.Equals(StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_10))
                {
                    m_BW.Value = StateFactoryDigitalVideoModeSetup.enumRadioBW.BW_8;
                }
            }
        }
        /// <summary>
        /// Static, so it is initialized before the constructor's base call reads it, even though it
        /// appears later in the class.
        /// </summary>
        private static Type[] m_superiors = { typeof(RadioStdDepInfo) };
    }
}
