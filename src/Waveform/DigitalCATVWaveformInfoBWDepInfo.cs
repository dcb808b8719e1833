/*
 * Sets the waveform information bandwidth from the cable TV radio standard. The object is ranked
 * under the Radio Std dependency type, so its Adjust reads a standard that has already been
 * settled.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Waveform
{
    public class DigitalCATVWaveformInfoBWDepInfo : global::Common.DR.DataObjDepInfo
    {       
        IEnumParameter m_RadioStd;
        IFrequencyParameter m_InfoBW;

        public DigitalCATVWaveformInfoBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("WAV_InfoBw"), data, new System.Type[] { typeof(DigitalCATVRadioStdDepInfo) })            
        {

            m_RadioStd = data.SafeGet<IEnumParameter>("Radio Std");
            m_InfoBW = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
        }

        /// <summary>
        /// Only the current value changes and the default stays as it is. J83A gives 8 MHz, and
        /// J83B and J83C give 6 MHz. Any other standard matches no case, so the bandwidth is left
        /// unchanged.
        /// </summary>
        public override void Adjust()
        {         
            DigitalCATVModeParamStateFactory.enumRadioStd radioStd = (DigitalCATVModeParamStateFactory.enumRadioStd)m_RadioStd.Value;
            
            switch(radioStd)
            {
                case  DigitalCATVModeParamStateFactory.enumRadioStd.J83A:
                    m_InfoBW.Value = 8E6;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83B:
                    m_InfoBW.Value = 6E6;
                    break;
                case DigitalCATVModeParamStateFactory.enumRadioStd.J83C:
                    m_InfoBW.Value = 6E6;                    
                    break;                
            }

        }
    }
}
