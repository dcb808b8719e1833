/*
 * Creates two enum settings for the monitor spectrum, frequency conversion type (default
 * BasicMode) and phase noise option (default Off), each saved in the instrument state file and
 * bound to its own SCPI command.
 */
namespace BriroDor.Measurements.MonitorSpectrum
{
    using System.ComponentModel;

    using BriroDor.Application;
    using Keysight.SA.Data;
    using BriroDor.InstInterfaces;
    using BriroDor.Types;

    [DesignerCategory("")]
    public class MonitorSpecMeasSetupParamStateFactory : StateFactoryBase
    {
        private IEnumParameter m_freqConversionType;
        private IEnumParameter m_phaseNoiseOption;

        public MonitorSpecMeasSetupParamStateFactory(IDataDictionary dataDictionary)
            : base("MonitorSpecMeasSetupParamStateFactory")
        {
            InitializeComponent(dataDictionary);
        }

        private void InitializeComponent(IDataDictionary data)
        {
            m_freqConversionType = new EnumParameter<FreqConversionType>(true);
            m_phaseNoiseOption = new EnumParameter<PhaseNoiseOption>(true);

            // 
            // m_freqConversionType
            // 
            m_freqConversionType.CustomerVisible = true;
            m_freqConversionType.DefaultValue = FreqConversionType.BasicMode;
            m_freqConversionType.DisabledErrorMessage = "";
            m_freqConversionType.DisplayName = "";
            m_freqConversionType.Key = "Freq Conversion Type";
            m_freqConversionType.SaveRecallType = StateInfoType.InstrStateFile;
            m_freqConversionType.Value = m_freqConversionType.DefaultValue;
            SetScpiCommand(m_freqConversionType, "[:SENSe]:MONitor:CONversion:TYPE", true, true);

            // 
            // m_phaseNoiseOption
            // 
            m_phaseNoiseOption.CustomerVisible = true;
            m_phaseNoiseOption.DefaultValue = PhaseNoiseOption.Off;
            m_phaseNoiseOption.DisabledErrorMessage = "";
            m_phaseNoiseOption.DisplayName = "";
            m_phaseNoiseOption.Key = "Phase Noise Opt";
            m_phaseNoiseOption.SaveRecallType = StateInfoType.InstrStateFile;
            m_phaseNoiseOption.Value = m_phaseNoiseOption.DefaultValue;
            SetScpiCommand(m_phaseNoiseOption, "[:SENSe]:MONitor:PNOise:OPTion", true, true);
        }
    }
}
