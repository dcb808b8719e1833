/*
 * Sets the spectrum inversion type from the radio standard, with the radio standard node as the
 * only superior.
 */
using System;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using Common.DR;

namespace BriroDor.Measurements.DigitalCATVEvmMeasurement
{
    public class SpectrumInversionFlagDepInfo : DataObjDepInfo
    {

        IEnumParameter m_spectrumInversionType;
        IEnumParameter m_raidoStd;

        /// <summary>
        /// Lists only the radio standard node; the trailing comma in the initializer is allowed by
        /// the language.
        /// </summary>
        private static Type[] m_superiors = new Type[] { 
		            typeof(DigitalCATVRadioStdDepInfo),
	} ;

        public SpectrumInversionFlagDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("SpectrumInversionType"), data, m_superiors)
        {
            m_spectrumInversionType = data.SafeGet<IEnumParameter>("SpectrumInversionType");
            m_raidoStd = data.SafeGet<IEnumParameter>("Radio Std");
        }

         /// <summary>
         /// No instigator check, so every Adjust overwrites a user choice: J83A and J83C give
         /// Normal, J83B gives Invert.
         /// </summary>
         public override void Adjust()
        {
            // Standards without a case leave the inversion type unchanged.
            switch ((DigitalCATVModeParamStateFactory.enumRadioStd)m_raidoStd.Value)
            {
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    m_spectrumInversionType.Value = enumSpectrum.Normal;
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    m_spectrumInversionType.Value = enumSpectrum.Invert;
                    break;

                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    m_spectrumInversionType.Value = enumSpectrum.Normal;
                    break;
            }
        }
    }
}
