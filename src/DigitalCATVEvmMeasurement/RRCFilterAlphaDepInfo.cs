/*
 * Sets the root-raised-cosine roll-off FilterAlpha from the radio standard and, for J83B, the
 * demodulation type, with the radio standard and demod type nodes as superiors.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class RRCFilterAlphaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Holds the Radio Std enum.
        /// </summary>
        IEnumParameter m_raidoStd;
        IEnumParameter m_demodType;
        IDoubleParameter m_rrcFilterAlpha;

        private static Type[] m_superiors = new Type[] { 
		            typeof(DigitalCATVRadioStdDepInfo), typeof(DigitalCATVDemodTypeDepInfo),
	};
        public RRCFilterAlphaDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>("FilterAlpha"), data, m_superiors)
        {
            m_raidoStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_demodType = data.SafeGet<IEnumParameter>("Demod Type");
            m_rrcFilterAlpha = data.SafeGet<IDoubleParameter>("FilterAlpha");
        }

        /// <summary>
        /// No instigator check, so each Adjust overwrites any alpha the user entered whenever the
        /// standard is J83A, J83B or J83C.
        /// </summary>
        public override void Adjust()
        {
            // Standards without a case leave the alpha unchanged.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_raidoStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    m_rrcFilterAlpha.Value = 0.15;
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    // J83B uses 0.18 for 64QAM and 0.12 for every other type, e.g. 256QAM gives
                    // 0.12.
                    if ((DigitalCATVModeParamStateFactory.enumDemodType)m_demodType.Value == DigitalCATVModeParamStateFactory.enumDemodType.QAM64)
                    {
                        m_rrcFilterAlpha.Value = 0.18;
                    }
                    else
                    {
                        m_rrcFilterAlpha.Value = 0.12;
                    }
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    m_rrcFilterAlpha.Value = 0.13;
                    break;
            }
        }
    }
}
