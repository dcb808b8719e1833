/*
 * Builds the parameter set for a digital cable TV mode. The constructor creates radio standard,
 * symbol rate, symbol-rate auto state and demodulation type parameters. It gives each one a
 * default, marks it for state save and recall, and binds it to a SCPI command under [:SENSe]. A
 * peak-to-average ratio parameter is then added through AttenParamFactory, the same call the CMMB
 * factory makes.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.Platform;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    [System.ComponentModel.DesignerCategory("")]
    public class DigitalCATVModeParamStateFactory : StateFactoryBase
    {
        public enum enumRadioStd 
        {
            J83A = 0,
            J83B = 1,
            J83C = 2
        };
        private IEnumParameter m_RadioStd;

        /// <summary>
        /// Each member declares its SCPI name, GUI label and resource key through attributes;
        /// m_DemodType gets no hand-added members, so these attributes are the only place the QAM16
        /// to QAM1024 spellings appear.
        /// </summary>
        public enum enumDemodType
        {
            [Keysight.Ccl.Api.UI.ScpiName("QAM16")]
            [Keysight.Ccl.Api.UI.GuiName("16QAM")]
            [EnumGuiName("Modulation16QAM")]
            QAM16 = 0,
            [Keysight.Ccl.Api.UI.ScpiName("QAM32")]
            [Keysight.Ccl.Api.UI.GuiName("32QAM")]
            [EnumGuiName("Modulation32QAM")]
            QAM32 = 1,
            [Keysight.Ccl.Api.UI.ScpiName("QAM64")]
            [Keysight.Ccl.Api.UI.GuiName("64QAM")]
            [EnumGuiName("Modulation64QAM")]
            QAM64 = 2,
            [Keysight.Ccl.Api.UI.ScpiName("QAM128")]
            [Keysight.Ccl.Api.UI.GuiName("128QAM")]
            [EnumGuiName("Modulation128QAM")]
            QAM128 = 3,
            [Keysight.Ccl.Api.UI.ScpiName("QAM256")]
            [Keysight.Ccl.Api.UI.GuiName("256QAM")]
            [EnumGuiName("Modulation256QAM")]
            QAM256 = 4,
            [Keysight.Ccl.Api.UI.ScpiName("QAM1024")]
            [Keysight.Ccl.Api.UI.GuiName("1024QAM")]
            [EnumGuiName("Modulation1024QAM")]
            QAM1024 = 5
        };
        /// <summary>
        /// Member values are bandwidths in hertz, listed from 8000000 down to 6000000.
        /// </summary>
        public enum enumRadioBW {
            BW_8 = 8000000,
            BW_7 = 7000000,
            BW_6 = 6000000
        }

        private IFrequencyParameter m_symbolRate;
        private IBooleanParameter m_symbolRateState;
        private IEnumParameter m_DemodType;
        private IRelativeAmplitudeParameter m_peakToMeanRatio;

        public DigitalCATVModeParamStateFactory(IDataDictionary data)
            : base("DigitalCATVModeParamStateFactory")
        {
            m_RadioStd = new EnumParameter<enumRadioStd>();
            m_RadioStd.Key = "Radio Std";
            // Display names come from resources through a lambda that ignores its argument; the
            // short tokens J83A to J83C match the enum member names.
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.J83A, "DVB-C (J.83/A)", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.RadioStdDVBCJ83A, "J83A", 0, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.J83B, "J.83/B", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.RadioStdDVBCJ83B, "J83B", 1, true, true));
            m_RadioStd.Members.Add(new EnumMemberInfo(enumRadioStd.J83C, "J.83/C", value =>
                BriroDor.Application.ResourceCatalog.EnumDisplayNames.RadioStdDVBCJ83C, "J83C", 2, true, true));
            m_RadioStd.DefaultValue = enumRadioStd.J83A;
            m_RadioStd.Value = m_RadioStd.DefaultValue;
            m_RadioStd.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_RadioStd, "[:SENSe]:RADio:STANdard", true, true);

            m_symbolRate = new FrequencyParameter();
            m_symbolRate.Key = "Symbol Rate";
            m_symbolRate.DisplayName = "Symbol Rate";
            m_symbolRate.FormatString = "{0:A11}Hz";
            m_symbolRate.DefaultValue = 6.9000e6;
            // Only a lower bound of 1.0e4 is set here, with no MaxValue; the 6.9e6 default lies
            // well above that minimum.
            m_symbolRate.MinValue = 1.0e4;
            m_symbolRate.Value = m_symbolRate.DefaultValue;
            m_symbolRate.SaveRecallType = SaveRecallType.State;
            m_symbolRate.Accuracy = Keysight.Ccl.Api.UI.AccuracyFactory.Complex(11, 0);
            // The step provider uses a constant 1000 and the RPG provider a constant 100; with 48
            // ticks per revolution, one full turn covers 48 × 100 = 4800 if each tick applies one
            // RPG step, taking 6.9e6 to 6.9048e6.
            m_symbolRate.StepProvider = new ConstantStepProvider(1000.0);
            m_symbolRate.RpgProvider = new ConstantStepProvider(100.0);
            m_symbolRate.RpgTicksPerRevolution = 48;
            SetScpiCommand(m_symbolRate, "[:SENSe]:SRATe", true, true);

            m_symbolRateState = new BooleanParameter();
            m_symbolRateState.Key = "Symbol Rate State";
            m_symbolRateState.DefaultValue = true;
            // The auto state defaults to true and is bound to :SRATe:AUTO, a command separate from
            // the :SRATe value command used above.
            m_symbolRateState.Value = m_symbolRateState.DefaultValue;
            m_symbolRateState.WrapAround = true;
            m_symbolRateState.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_symbolRateState, "[:SENSe]:SRATe:AUTO", true, true);

            m_DemodType = new EnumParameter<enumDemodType>(true);
            m_DemodType.Key = "Demod Type";
            // QAM16, numeric value 0, is the starting demodulation type.
            m_DemodType.DefaultValue = enumDemodType.QAM16;
            m_DemodType.Value = m_DemodType.DefaultValue;
            m_DemodType.SaveRecallType = SaveRecallType.State;
            SetScpiCommand(m_DemodType, "[:SENSe]:RADio:STANdard:MODulation", true, true);

            m_peakToMeanRatio = AttenParamFactory.CreatePeakToAverageRatio(this._scpiExtender,0,false);
        }

    }
}
