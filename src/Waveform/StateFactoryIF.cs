/*
 * Builds the waveform measurement's IF-path parameters in one constructor, then binds them to SCPI
 * commands. The digital IF bandwidth comes first, reused from the dictionary's IQCommon_InfoBw
 * entry when present, because the channel filter bandwidth, the pre-ADC filter default and the RPG
 * frequency take their limits or defaults from it. Limits and the step table come from the
 * ActiveIFDB parameter database. IFPathStateHelpers decides which filter shapes, the gain offset
 * and the alpha are enabled. SetupScpiCommand runs last, after every field is set, and adds some
 * commands only when BWCC SCPI or IF gain is available.
 */
using System;
using System.ComponentModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Dsp;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using Keysight.SA.Physics;
using BriroDor.Data;

namespace BriroDor.Measurements.Waveform
{
    /// <summary>
    /// Every parameter field is assigned only in the constructor, and the constructor assigns each
    /// one once.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class StateFactoryIF : StateFactoryBase
    {

        private IFrequencyParameter m_InfoBw;
        private IEnumParameter m_IFFilterType;
        private IEnumParameter m_IFFilterTypeBwcc;
        private IFrequencyParameter m_ChannelFilterBw;
        private IBooleanParameter m_ChannelFilterBwAuto;
        private IDoubleParameter m_ChannelFilterBwRatio;
        private IEnumParameter m_IFGain;
        private IBooleanParameter m_IFGainHW;
        private IBooleanParameter m_IFGainAuto;
        private IBooleanParameter m_IFFlatnessOnOff;
        private IBooleanParameter m_ExtendIfFlatness;
        private IFrequencyParameter m_PreAdcFilterBw;
        private IBooleanParameter m_PreAdcFilterBwOnOff;
        private IEnumParameter m_AnalogFilterBwccState;
        private IBooleanParameter m_AnalogFilterBwccAuto;
        private IDoubleParameter m_FilterAlpha;
        private IRelativeAmplitudeParameter m_IFGainOffset;

        /// <summary>
        /// Its PDB table supplies the frequency limits, the ten-percent RBW set and the maximum IF
        /// bandwidth read in the constructor.
        /// </summary>
        private ActiveIFDatabase m_ActiveIFDB;
        private IFrequencyParameter m_FreqRpg;
        #region RPGFrequency
        /// <summary>
        /// Knob ticks per revolution for the channel filter BW, the filter BW ratio, and the info
        /// BW only when the info BW is newly created. The field is static, so every instance shares
        /// it.
        /// </summary>
        private static int m_RpgRate = 24;
        #endregion

        public StateFactoryIF(IDataDictionary data)
            : base("StateFactoryIF")
        {
            // The IF database is required, because its PDB is read on the next lines. Each
            // (double) cast unboxes a PDB entry and throws if that entry does not hold a double.
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            double minFreqToUse = (double)m_ActiveIFDB.PDB["FreqMin"];
            double maxFreqToUse = (double)m_ActiveIFDB.PDB["FreqMax"];

            // IQ Common InfoBw
            m_InfoBw = data["IQCommon_InfoBw"] as IFrequencyParameter;
            // Build the PPD sequence
            double[] sixpercentsequence = InfoBwUtils.ExtendSequenceForBBIQ((double[])m_ActiveIFDB.PDB["RbwSetTenPercent"], m_ActiveIFDB, m_ActiveIFDB.PDB, CommonPPDSequence.sixPPD, false);
            // Create 6 PPD explicit sequences
            ExplicitSequenceProvider ppdSequenceProvider = new ExplicitSequenceProvider(new ExplicitSequence(sixpercentsequence));

            // The six-PPD provider built above from the RbwSetTenPercent table is attached further
            // down only when arbitrary sample rate is off. A fresh parameter made here spans 10 Hz
            // up to InfoBwUtils' absolute maximum and turns at the 24-tick knob rate.
            if (m_InfoBw == null)
            {
                // Create a new entry
                m_InfoBw = new FrequencyParameter();
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.FormatString = "{0:A5}Hz";
                m_InfoBw.DisplayNameGetMethod = delegate() { return SoftpanelResources.DigitalIFBw; };
                m_InfoBw.FormattedValue = @"1.0000 kHz";
                m_InfoBw.MaxValue = InfoBwUtils.GetAbsMaxInfoBW(data);
                m_InfoBw.MinValue = 10;
                m_InfoBw.RpgTicksPerRevolution = m_RpgRate;
            }
            else // entry was in NDD - only update what needed to
            {
                // An entry taken from the dictionary keeps its own limits and knob rate. Only its
                // key and display name change, so that shared entry now carries
                // NameStringIF.InfoBw as its key.
                m_InfoBw.Key = NameStringIF.InfoBw;
                m_InfoBw.DisplayNameGetMethod = delegate() { return SoftpanelResources.DigitalIFBw; };
                m_InfoBw.DisplayName = "Digital IF BW";
            }

            // Both branches end with the value and default at 100 kHz, overriding whatever value
            // the dictionary entry held.
            m_InfoBw.Value = m_InfoBw.DefaultValue = 100000;

            // With arbitrary sample rate off, the one table provider handles steps, knob moves and
            // entry quantization, so typed values are snapped to table points. With it on, generic
            // six-PPD and 24-PPD steps apply and typed entries are not quantized.
            if (IFPathStateHelpers.IsArbitrarySampleRateActive(data) == false)
            {
                m_InfoBw.StepProvider = ppdSequenceProvider;		// shared reference
                m_InfoBw.RpgProvider = ppdSequenceProvider;		// shared reference
                m_InfoBw.EntryQuantizer = ppdSequenceProvider;		// shared reference
            }
            else
            {
                m_InfoBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
                m_InfoBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
                m_InfoBw.EntryQuantizer = null;
            }

            // Filter BW
            m_ChannelFilterBw = new FrequencyParameter();
            m_ChannelFilterBw.Key = NameStringIF.ChannelFilterBw;
            m_ChannelFilterBw.DisplayName = "Filter BW";
            m_ChannelFilterBw.FormatString = "{0:A5}Hz";
            m_ChannelFilterBw.FormattedValue = @"1.0000 MHz";
            // Limits and starting value copy the info BW as set above: 100 kHz at start and, for a
            // newly created info BW, a 10 Hz minimum.
            m_ChannelFilterBw.MaxValue = m_InfoBw.MaxValue;
            m_ChannelFilterBw.MinValue = m_InfoBw.MinValue;
            m_ChannelFilterBw.Value = m_ChannelFilterBw.DefaultValue = m_InfoBw.Value;
            m_ChannelFilterBw.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            m_ChannelFilterBw.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD); ;
            m_ChannelFilterBw.RpgTicksPerRevolution = m_RpgRate;
            m_ChannelFilterBw.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Filter BW Auto
            m_ChannelFilterBwAuto = new BooleanParameter();
            m_ChannelFilterBwAuto.Key = NameStringIF.ChannelFilterBwAuto;
            // Auto defaults to on, so the explicit filter BW above is not the governing value
            // until auto is turned off.
            m_ChannelFilterBwAuto.DefaultValue = true;
            m_ChannelFilterBwAuto.Value = m_ChannelFilterBwAuto.DefaultValue;
            m_ChannelFilterBwAuto.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Filter BW Ratio
            m_ChannelFilterBwRatio = new DoubleParameter();
            m_ChannelFilterBwRatio.Key = NameStringIF.ChannelFilterBwRatio;
            m_ChannelFilterBwRatio.DisplayName = "Filter BW Ratio";
            // Range 0.01 to 1.0 at two-decimal accuracy, default 0.8. Steps and knob use the same
            // six-PPD and 24-PPD sequences as the bandwidths.
            m_ChannelFilterBwRatio.MaxValue = 1.0;
            m_ChannelFilterBwRatio.MinValue = 0.01;
            m_ChannelFilterBwRatio.Accuracy = AccuracyFactory.Fixed(2);
            m_ChannelFilterBwRatio.Value = m_ChannelFilterBwRatio.DefaultValue = 0.8;
            m_ChannelFilterBwRatio.StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);
            m_ChannelFilterBwRatio.RpgProvider = StepFactory.PPD(SequenceTypeEnum.Rpg24PPD);
            m_ChannelFilterBwRatio.RpgTicksPerRevolution = m_RpgRate;
            m_ChannelFilterBwRatio.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Filter Shape
            m_IFFilterType = new EnumParameter<ChannelFilterType>(true, null);
            m_IFFilterType.Key = NameStringIF.IFFilterShape;
            m_IFFilterType.DisplayName = "Filter Shape";
            m_IFFilterType.Value = m_IFFilterType.DefaultValue = ChannelFilterType.Gaussian;
            m_IFFilterType.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Disable and alter display names and descriptions appropriately based on IF Type
            m_IFFilterType.GetEnumMemberInfo(ChannelFilterType.wBW255).DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
            m_IFFilterType.GetEnumMemberInfo(ChannelFilterType.wBW160_4).DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
            m_IFFilterType.GetEnumMemberInfo(ChannelFilterType.wBW255_8).DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
            m_IFFilterType.GetEnumMemberInfo(ChannelFilterType.wBW510).DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();

            // Without an active channel filter, every shape except wBW6 and Gaussian is disabled.
            // With the filter active, IsWBDIFAvailable true, and the 510 MHz or auxiliary 1 GHz
            // check true, every shape but wBW6 only gets the above-255 MHz message. In that case
            // Enabled is untouched, so, for example, Gaussian stays enabled with that message set.
            EnumMemberInfo[] memberInfo = m_IFFilterType.Members.GetEnumMemberInfo();
            foreach (EnumMemberInfo mi in memberInfo)
            {
                // No channel filter - disable all but the first two shapes
                if (!IFPathStateHelpers.IsChannelFilterActive(data))
                {
                    if ((ChannelFilterType)mi.EnumValue != ChannelFilterType.wBW6
                        && (ChannelFilterType)mi.EnumValue != ChannelFilterType.Gaussian)
                    {
                        mi.Enabled = false;
                        mi.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
                    }
                }

                // Wideband digital IF is available
                else if (IFPathStateHelpers.IsWBDIFAvailable(data))
                {
                    // Above 255 MHz
                    if (IFPathStateHelpers.IsWBDIF510MHz(data) || IFPathStateHelpers.IsAuxWbDIF1GHz(data))
                    {
                        if ((ChannelFilterType)mi.EnumValue != ChannelFilterType.wBW6)
                        {
                            mi.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableAbove255MHz();
                        }
                    }
                }
            }

            // Analog BW Filter Shape
            m_IFFilterTypeBwcc = new EnumParameter<ChannelFilterTypeBwcc>(true, null);
            m_IFFilterTypeBwcc.Key = NameStringIF.IFFilterShapeBwcc;
            m_IFFilterTypeBwcc.DisplayName = "Filter Shape";
            m_IFFilterTypeBwcc.Value = m_IFFilterTypeBwcc.DefaultValue = ChannelFilterTypeBwcc.Gaussian;
            m_IFFilterTypeBwcc.SaveRecallType = (int)SaveRecallTypes.Meas;

            // IF Gain
            m_IFGain = new EnumParameter<AutoIfGainState>(true, null);
            m_IFGain.Key = NameStringIF.IFGain;
            // Gain starts at Low, with the auto flag below defaulting to on.
            m_IFGain.Value = m_IFGain.DefaultValue = AutoIfGainState.Low;
            m_IFGain.SaveRecallType = (int)SaveRecallTypes.Meas;

            // IF Gain Auto
            m_IFGainAuto = data.SafeGet<IBooleanParameter>("IQCommon_IFGainAuto");
            // IQCommon_IFGainAuto is reused when present. Only a newly made one gets
            // SaveRecallType here, while an existing entry keeps its own. Both paths end with the
            // key IFGainAuto and with value and default set to true.
            if (m_IFGainAuto == null)
            {
                m_IFGainAuto = new BooleanParameter();
                m_IFGainAuto.Key = "IFGainAuto";
                m_IFGainAuto.SaveRecallType = (int)SaveRecallTypes.Meas;
            }
            else
            {
                m_IFGainAuto.Key = "IFGainAuto";
            }
            m_IFGainAuto.Value = m_IFGainAuto.DefaultValue = true;

            // IF Gain HW
            m_IFGainHW = new BooleanParameter();
            m_IFGainHW.Key = NameStringIF.IFGainHW;
            m_IFGainHW.Value = m_IFGainHW.DefaultValue = false;
            m_IFGainHW.SaveRecallType = (int)SaveRecallTypes.Meas;

            // IF Gain Offset
            m_IFGainOffset = new RelativeAmplitudeParameter();
            m_IFGainOffset.Key = "IFGainOffset";
            m_IFGainOffset.FormatString = "{0:D}dB";
            m_IFGainOffset.DisplayName = "IF Gain Offset";
            m_IFGainOffset.Accuracy = AccuracyFactory.Fixed(0);
            // The same 2.0 linear sequence serves typed entry, steps and the knob. Within ±6 dB,
            // stepping by 2 from the 0 default gives -6, -4, -2, 0, 2, 4, 6, and Fixed(0) accuracy
            // shows whole dB.
            m_IFGainOffset.EntryQuantizer = new LinearSequenceProvider(2.0);
            m_IFGainOffset.StepProvider = new LinearSequenceProvider(2.0);
            m_IFGainOffset.RpgProvider = new LinearSequenceProvider(2.0);
            m_IFGainOffset.MaxValue = 6.0;
            m_IFGainOffset.MinValue = -6.0;
            m_IFGainOffset.Value = m_IFGainOffset.DefaultValue = 0.0;
            m_IFGainOffset.SaveRecallType = (int)SaveRecallTypes.Meas;
            // Enabled follows IsIFGainOffsetActive only as read at construction. The disabled
            // message is set in either case.
            m_IFGainOffset.Enabled = IFPathStateHelpers.IsIFGainOffsetActive(data);
            m_IFGainOffset.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();

            // IFFlatnessCorrOnOff
            m_IFFlatnessOnOff = new BooleanParameter();
            m_IFFlatnessOnOff.Key = NameStringIF.IFFlatnessOnOff;
            // Flatness correction starts on and its extension starts off. Both are saved and
            // recalled with the measurement.
            m_IFFlatnessOnOff.Value = m_IFFlatnessOnOff.DefaultValue = true;
            m_IFFlatnessOnOff.SaveRecallType = (int)SaveRecallTypes.Meas;

            m_ExtendIfFlatness = new BooleanParameter();
            m_ExtendIfFlatness.Key = NameStringIF.ExtendIfFlatness;
            m_ExtendIfFlatness.Value = m_ExtendIfFlatness.DefaultValue = false;
            m_ExtendIfFlatness.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Pre-ADC Filter
            m_PreAdcFilterBw = new FrequencyParameter();
            m_PreAdcFilterBw.Key = NameStringIF.PreAdcFilterBw;
            m_PreAdcFilterBw.FormatString = "{0:A5}Hz";
            m_PreAdcFilterBw.FormattedValue = @"1.875 MHz";
            // The upper limit is the database MaxIFBW. The default is 1.25 times the info BW
            // default, 1.25 × 100000 = 125 kHz, and the on/off flag starts off.
            m_PreAdcFilterBw.MaxValue = (double)m_ActiveIFDB.PDB["MaxIFBW"];
            m_PreAdcFilterBw.MinValue = 2500.0;
            m_PreAdcFilterBw.DefaultValue = 1.25 * m_InfoBw.DefaultValue;
            m_PreAdcFilterBw.Value = m_PreAdcFilterBw.DefaultValue;
            m_PreAdcFilterBw.SaveRecallType = (int)SaveRecallTypes.Meas;

            m_PreAdcFilterBwOnOff = new BooleanParameter();
            m_PreAdcFilterBwOnOff.Key = NameStringIF.PreAdcFilterBwOnOff;
            m_PreAdcFilterBwOnOff.DefaultValue = false;
            m_PreAdcFilterBwOnOff.Value = false;
            m_PreAdcFilterBwOnOff.SaveRecallType = (int)SaveRecallTypes.Meas;


            // Filter Shape Analog BWCC
            m_AnalogFilterBwccState = new EnumParameter<AnalogFilterBwcc>(true, null);
            m_AnalogFilterBwccState.Key = NameStringIF.AnalogFilterBwccState;
            m_AnalogFilterBwccState.DisplayName = "AntiAlias Filter";
            // The anti-alias filter starts at F80 with auto on.
            m_AnalogFilterBwccState.Value = m_AnalogFilterBwccState.DefaultValue = AnalogFilterBwcc.F80;
            m_AnalogFilterBwccState.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Analog BW Filter AUTO
            m_AnalogFilterBwccAuto = new BooleanParameter();
            m_AnalogFilterBwccAuto.Key = NameStringIF.AnalogFilterBwccAuto;
            m_AnalogFilterBwccAuto.Value = m_AnalogFilterBwccAuto.DefaultValue = true;
            m_AnalogFilterBwccAuto.SaveRecallType = (int)SaveRecallTypes.Meas;

            // Filter Alpha
            m_FilterAlpha = new DoubleParameter();
            m_FilterAlpha.Key = "FilterAlpha";
            m_FilterAlpha.FormatString = "{0:F2}";
            m_FilterAlpha.DisplayName = "Filter Alpha";
            m_FilterAlpha.MaxValue = 1.0;
            m_FilterAlpha.MinValue = 0.01;
            m_FilterAlpha.Value = m_FilterAlpha.DefaultValue = 0.2;
            m_FilterAlpha.Accuracy = AccuracyFactory.Fixed(2);
            // Range 0.01 to 1.0 with a 0.2 default. Each step moves 0.1 and each knob tick moves
            // 0.01.
            m_FilterAlpha.StepProvider = StepFactory.Fixed(0.1);
            m_FilterAlpha.RpgProvider = StepFactory.Fixed(0.01);
            m_FilterAlpha.SaveRecallType = (int)SaveRecallTypes.Meas;
            m_FilterAlpha.DisabledErrorMessage = IFPathStateHelpers.GetErrorMsg_NotAvailableWithIFPath10and25MHz();
            // The alpha is disabled only when a channel filter is available but not active. When
            // IsChannelFilterAvailable is false, Enabled keeps whatever the new parameter starts
            // with.
            if (IFPathStateHelpers.IsChannelFilterAvailable)
            {
                if (!IFPathStateHelpers.IsChannelFilterActive(data))
                {
                    m_FilterAlpha.Enabled = false;
                }
            }

            // Shares the info BW limits. Its default is the info BW value over 20, so 100000 / 20
            // = 5000 Hz. Only the default is set here, not Value.
            m_FreqRpg = new FrequencyParameter();
            m_FreqRpg.Key = NameStringIF.FreqRpg;
            m_FreqRpg.MaxValue = m_InfoBw.MaxValue;
            m_FreqRpg.MinValue = m_InfoBw.MinValue;
            m_FreqRpg.DefaultValue = m_InfoBw.Value / 20.0;

            // Runs last because every field it binds must already be assigned.
            SetupScpiCommand("[:SENSe]:WAVeform", data);
        }

        /// <summary>
        /// Binds each parameter to a command under node, with aliases adding further spellings for
        /// the same parameter. With the constructor's node, the info BW's primary command is
        /// [:SENSe]:WAVeform:DIF:BANDwidth.
        /// </summary>
        protected void SetupScpiCommand(string node, IDataDictionary data)
        {
            SetScpiCommand(m_InfoBw, node + ":DIF:BANDwidth", true, true);
            SetScpiCommandAlias(m_InfoBw, node + ":BANDwidth[:RESolution]", true, true);
            SetScpiCommandAlias(m_InfoBw, node + ":BWIDth[:RESolution]", true, true);

            SetScpiCommand(m_IFFilterType, node + ":DIF:FILTer:TYPE", true, true);
            SetScpiCommandAlias(m_IFFilterType, node + ":BANDwidth:SHAPe", true, true);
            SetScpiCommandAlias(m_IFFilterType, node + ":BWIDth:SHAPe", true, true);
            SetScpiCommandAlias(m_IFFilterType, node + ":BANDwidth[:RESolution]:TYPE", true, true);
            SetScpiCommandAlias(m_IFFilterType, node + ":BWIDth[:RESolution]:TYPE", true, true);
            // In this method the BWCC shape receives only this alias, and only when
            // ScpiUtil.IsScpiBwccEnabled is true.
            if (ScpiUtil.IsScpiBwccEnabled(data))
            {
                SetScpiCommandAlias(m_IFFilterTypeBwcc, node + ":WBIF:FILTer[:TYPE]", true, true);
            }

            SetScpiCommand(m_ChannelFilterBw, node + ":DIF:FILTer:BANDwidth", true, true);
            SetScpiCommand(m_ChannelFilterBwAuto, node + ":DIF:FILTer:BANDwidth:AUTO", true, true);
            // The ratio's WBIF command and its BWIDth alias follow the same BWCC check, evaluated
            // again here.
            if (ScpiUtil.IsScpiBwccEnabled(data))
            {
                SetScpiCommand(m_ChannelFilterBwRatio, node + ":WBIF:FILTer:BANDwidth", true, true);
                SetScpiCommandAlias(m_ChannelFilterBwRatio, node + ":WBIF:FILTer:BWIDth", true, true);
            }

            // The alpha is registered under both the DIF and WBIF spellings, whatever the BWCC
            // state.
            SetScpiCommand(m_FilterAlpha, node + ":DIF:FILTer:ALPHa", true, true);
            SetScpiCommandAlias(m_FilterAlpha, node + ":WBIF:FILTer:ALPHa", true, true);

            SetScpiCommand(m_IFFlatnessOnOff, node + ":WBIF:FLATness", true, true);

            SetScpiCommand(m_AnalogFilterBwccState, node + ":AFILter", true, true);
            SetScpiCommand(m_AnalogFilterBwccAuto, node + ":AFILter:AUTO", true, true);

            // All three IF gain commands depend on IoUtils.IFGainIsAvailable. Without it, this
            // method registers none of them.
            if (IoUtils.IFGainIsAvailable)
            {
                SetScpiCommand(m_IFGain, node + ":IF:GAIN[:STATe]", true, true);
                SetScpiCommand(m_IFGainAuto, node + ":IF:GAIN:AUTO[:STATe]", true, true);
                SetScpiCommand(m_IFGainOffset, node + ":IF:GAIN:OFFSet", true, true);
            }
        }
    }
}
