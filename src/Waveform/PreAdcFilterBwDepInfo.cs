/*
 * Derives the pre-ADC filter bandwidth from the information bandwidth and filter shape whenever
 * one of its superiors changes.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
namespace BriroDor.Measurements.Waveform
{
    public class PreAdcFilterBwDepInfo : DataObjDepInfo
    {
        private IFrequencyParameter m_IFBW = null;
        private IEnumParameter m_InfoBWTypeBwcc = null;
        private IFrequencyParameter m_PreAdcFilterBw = null;
        private IBooleanParameter m_PreAdcFilterBwOnOff = null;

        //superior list
        private static readonly System.Type[] m_superiors = { typeof(InfoBWDepInfo), typeof(InfoBWTypeDepInfo), typeof(PreAdcFilterOnOffDepInfo) };
        public PreAdcFilterBwDepInfo(IDataDictionary data)
            :base(data.SafeGet<IFrequencyParameter>("WAV_PreAdcFilterBw"), data, m_superiors)
        {
            m_IFBW = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_InfoBWTypeBwcc = data.SafeGet<IEnumParameter>("WAV_IFFilterShape");
            m_PreAdcFilterBw = data.SafeGet<IFrequencyParameter>("WAV_PreAdcFilterBw");
            m_PreAdcFilterBwOnOff = data.SafeGet<IBooleanParameter>("WAV_PreAdcFilterBwOnOff");

        }

        public override void Adjust()
        {
            // When on, a Gaussian shape uses 2.5 times the information bandwidth and any other
            // shape 1.25 times; a 4 MHz bandwidth gives 10 MHz or 5 MHz.
            if (m_PreAdcFilterBwOnOff.Value == true)
            {
                if ((ChannelFilterType)m_InfoBWTypeBwcc.Value == ChannelFilterType.Gaussian)
                {
                    m_PreAdcFilterBw.Value = 2.5 * m_IFBW.Value;
                }
                else
                {
                    m_PreAdcFilterBw.Value = 1.25 * m_IFBW.Value;
                }
            }
            else
            {
            		// When off, a fixed 10 MHz is written regardless of bandwidth or shape.
            		m_PreAdcFilterBw.Value = 1.0E7;            	
            }
        }
    }

}
