using Agilent.TMFramework.MeasurementUIModel;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using System.Drawing;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// StateFactoryBase derived object used to define the supported set of IParameters and their defaults for the Noise Figure setup parameters. This class is required to support multiple instances.
    /// </summary>
    [DesignerCategory("")]  // stops it from showing up in the designer
    public class NoiseFigureDUTSetupParamStateFactory : StateFactoryBase
    {


        /// <summary>
        /// Default sideband shared by the sideband parameters
        /// </summary>
        private SideBandTypes commonDefaultSideband;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="twoFPLicensed">if true, then licensed for the 2nd FP, so display 2FP supported DUT menu options</param>
        public NoiseFigureDUTSetupParamStateFactory(bool twoFPLicensed)
            : base("NoiseFigureDUTSetupParamStateFactory")
        {
            #region DUT Configuration

            m_DUT = new EnumParameter<DUTTypes>(false, null);
            m_DUT.Members.Add(new EnumMemberInfo(DUTTypes.Amplifier, @"Amplifier", null, @"AMPLifier"));
            m_DUT.Members.Add(new EnumMemberInfo(DUTTypes.Downconv, @"Downconv", null, @"DOWNconv"));
            m_DUT.Members.Add(new EnumMemberInfo(DUTTypes.Upconv, @"Upconv", null, @"UPConv"));


            // only add Converter option if licensed for 2nd FP
            if (twoFPLicensed)
            {
                // Converter is added last and only when the second FP is licensed, so unlicensed
                // instruments never list it or accept it through remote commands.
                m_DUT.Members.Add(new EnumMemberInfo(DUTTypes.Converter, @"Converter", null, @"MCONverter"));
            }

            // The CCL name for this control on the softkey path:
            // [Measure] > [DUT Setup] > DUT

            // The CCL help message for this control:
            // Selects the type of downconverter under test.
            m_DUT.CustomerVisible = true;
            m_DUT.DisabledErrorMessage = string.Empty;
            m_DUT.DisplayName = "DUT";
            // Adding Serialization setting
            m_DUT.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_DUT.Key = "DUT";
            // Amplifier is the default DUT, so the sideband and LO settings that depend on a
            // converter stay disabled after a reset.
            m_DUT.DefaultValue = DUTTypes.Amplifier;
            m_DUT.Value = m_DUT.DefaultValue;
            // Set SCPI commands for this parameter
            SetScpiCommand(m_DUT, @"[:SENSe][:NFIGure]:MODE:DUT", true, true);
            // Only add one alias. We need to go from specified -> simple -> shortened
            SetScpiCommandAlias(m_DUT, @"[:SENSe]:CONFigure:MODE:DUT", true, true);
            // Every alias resolves to the same parameter: the full form, the form without NFIGure,
            // and the shortened form without SENSe.
            SetScpiCommandAlias(m_DUT, @":CONFigure:MODE:DUT", true, true);

            
            // The aliases overlap with the mnemonics of other parameters, so the collision warning
            // is turned off on purpose for this one.
            SuppressAmbiguousMnemonicCollisionWarning(m_DUT); 
            #endregion DUT Configuration
            
            #region downconverter setup
            m_SystDownConv = new BooleanParameter();
            // Unlike the sideband parameters, this switch starts enabled and returns to enabled
            // after a reset.
            m_SystDownConv.DefaultEnableState = true;
            //OH3.18 changed to user-visible
            m_SystDownConv.Enabled = true;
            // The CCL help message for this control:
            // CCL tip for this control:
            // This parameter is available when the DUT is a Downconverter and the System Downconverter switch is On.  When enabled the Analyzer will determine the System Downconverter options in the [Mode Setup] dialog based on the present Analyzer configuration.
            m_SystDownConv.CustomerVisible = true;
            // This message is shown whenever other code disables the switch for the present DUT
            // type.
            m_SystDownConv.DisabledErrorMessage = NoiseFigureResources.SysDownconvOnAvailableWithAmplifier;
                        m_SystDownConv.DisplayName = "Sys Downconv";

            // Adding Serialization setting
            m_SystDownConv.SaveRecallType = MeasurementSaveRecallType.Saved;

            m_SystDownConv.Key = "SysDownConv";
            m_SystDownConv.DefaultValue = false;
            m_SystDownConv.Value = m_SystDownConv.DefaultValue;

            // Load SCPI commands for this parameter
            SetScpiCommand(m_SystDownConv, @"[:SENSe][:NFIGure]:MODE:SYSTem:DOWNconv[:STATe]", true, true);

            // Only add one alias. We need to go from specified -> simple -> shortened
            SetScpiCommandAlias(m_SystDownConv, @"[:SENSe]:CONFigure:MODE:SYSTem:DOWNconv[:STATe]", true, true);
            SetScpiCommandAlias(m_SystDownConv, @":CONFigure:MODE:SYSTem:DOWNconv[:STATe]", true, true);

            
            SuppressAmbiguousMnemonicCollisionWarning(m_SystDownConv);

            m_DownconvSideband = new EnumParameter<SideBandTypes>(true, null);
            m_DownconvSideband.CustomerVisible = true;
            m_DownconvSideband.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithDownconv;
            m_DownconvSideband.DisplayName = "Sideband";
            // Adding Serialization setting
            m_DownconvSideband.SaveRecallType = MeasurementSaveRecallType.Saved;
            // The three sideband parameters start disabled. The DUT type decides which one becomes
            // available, and each one's DisabledErrorMessage names the DUT it needs.
            m_DownconvSideband.Enabled = false;
            m_DownconvSideband.Key = "DownconvSideband";
            m_DownconvSideband.DefaultEnableState = false;

            // commonDefaultSideband is never assigned before this point, so all three sideband
            // parameters start at the enum's default (zero) member.
            m_DownconvSideband.DefaultValue = commonDefaultSideband;
            m_DownconvSideband.Value = commonDefaultSideband;

            // Load SCPI commands for this parameter
            SetScpiCommand(m_DownconvSideband, @"[:SENSe][:NFIGure]:MODE:DOWNconv:LOSCillator:OFFSet", true, true);

            // Only add one alias. We need to go from specified -> simple -> shortened
            SetScpiCommandAlias(m_DownconvSideband, @"[:SENSe]:CONFigure:MODE:DOWNconv:LOSCillator:OFFSet", true, true);
            SetScpiCommandAlias(m_DownconvSideband, @":CONFigure:MODE:DOWNconv:LOSCillator:OFFSet", true, true);

            
            SuppressAmbiguousMnemonicCollisionWarning(m_DownconvSideband);
            #endregion downconverter setup

            #region mixer setup
            m_UpconvSideband = new EnumParameter<SideBandTypes>(true, null);
            m_UpconvSideband.CustomerVisible = true;
            m_UpconvSideband.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithUpconv;
            m_UpconvSideband.DisplayName = "Sideband";
            // Adding Serialization setting
            m_UpconvSideband.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_UpconvSideband.Enabled = false;
            m_UpconvSideband.DefaultEnableState = false;
            m_UpconvSideband.Key = "UpConvSideband";
            m_UpconvSideband.DefaultValue = commonDefaultSideband;
            m_UpconvSideband.Value = commonDefaultSideband;
            // Double sideband is kept in the Upconv sideband list but disabled from the start,
            // with a message explaining why it cannot be chosen.
            m_UpconvSideband.Members[SideBandTypes.Double].Enabled = false;
            m_UpconvSideband.Members[SideBandTypes.Double].DefaultEnableState = false;
            m_UpconvSideband.Members[SideBandTypes.Double].DisabledErrorMessage = SoftpanelResources.DSBNotAvailableWhenDutIsUpc;
            // Load SCPI commands for this parameter
            SetScpiCommand(m_UpconvSideband, @"[:SENSe][:NFIGure]:MODE:UPConv:LOSCillator:OFFSet", true, true);

            // Only add one alias. We need to go from specified -> simple -> shortened
            SetScpiCommandAlias(m_UpconvSideband, @"[:SENSe]:CONFigure:MODE:UPConv:LOSCillator:OFFSet", true, true);
            SetScpiCommandAlias(m_UpconvSideband, @":CONFigure:MODE:UPConv:LOSCillator:OFFSet", true, true);

            
            SuppressAmbiguousMnemonicCollisionWarning(m_UpconvSideband);
            #endregion mixer setup

            #region freq mixer setup
            m_SystDownconvSideband = new EnumParameter<SideBandTypes>(true, null);
            m_SystDownconvSideband.CustomerVisible = true;
            m_SystDownconvSideband.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFreqConverter;
            m_SystDownconvSideband.DisplayName = "Sideband";
            // Adding Serialization setting
            m_SystDownconvSideband.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_SystDownconvSideband.Enabled = false;
            m_SystDownconvSideband.DefaultEnableState = false;
            m_SystDownconvSideband.Key = "SystDownConvSideband";
            m_SystDownconvSideband.DefaultValue = commonDefaultSideband;
            m_SystDownconvSideband.Value = commonDefaultSideband;
            // Only the message is set here; the Double member is not disabled in this constructor,
            // so other code must disable it and show this text when the DUT is not an amplifier.
            m_SystDownconvSideband.Members[SideBandTypes.Double].DisabledErrorMessage = SoftpanelResources.SysDowconvDSBAvailableWhenDutIsAmpl;
            #endregion freq mixer setup

            #region LO config
            m_DUTLOFreqMode = new EnumParameter<ExtLOMode>(true, null);
            m_DUTLOFreqMode.CustomerVisible = true;
            m_DUTLOFreqMode.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFreqConverter;
            m_DUTLOFreqMode.DisplayName = "LO Freq Mode";
            // Adding Serialization setting
            m_DUTLOFreqMode.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_DUTLOFreqMode.Key = "LOFreqMode";
            m_DUTLOFreqMode.DefaultValue = ExtLOMode.FixedOnly;
            m_DUTLOFreqMode.Value = m_DUTLOFreqMode.DefaultValue;
            // Both LO frequency modes start on fixed only and disabled until a frequency
            // converting DUT is chosen.
            m_DUTLOFreqMode.Enabled = false;
            m_DUTLOFreqMode.DefaultEnableState = false;

            m_SysLOFreqMode = new EnumParameter<ExtLOMode>(true, null);
            m_SysLOFreqMode.CustomerVisible = true;
            m_SysLOFreqMode.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFreqConverter;
            m_SysLOFreqMode.DisplayName = "LO Freq Mode";
            // Adding Serialization setting
            m_SysLOFreqMode.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_SysLOFreqMode.Enabled = false;
            m_SysLOFreqMode.Key = Names.NFSysLOFreqMode;
            m_SysLOFreqMode.DefaultValue = ExtLOMode.FixedOnly;
            m_SysLOFreqMode.Value = m_SysLOFreqMode.DefaultValue;
            // Enabled is set twice here; both assignments are false, so the parameter starts
            // disabled.
            m_SysLOFreqMode.Enabled = false;
            m_SysLOFreqMode.DefaultEnableState = false;
            // SweptOnly stays listed; this message is shown when other code disables it because
            // the DUT LO is not fixed.
            m_SysLOFreqMode.Members[ExtLOMode.SweptOnly].DisabledErrorMessage = SoftpanelResources.SweptOnlyAvailableWhenDutLOIsFixed;

            // Load SCPI commands for this parameter
            SetScpiCommand(m_SysLOFreqMode, @"[:SENSe][:NFIGure]:MODE:SYSTem:LOSCillator", true, true);

            m_DUTExtLOControl = new BooleanParameter();
            // External LO control starts off and disabled, for the DUT LO and the system LO alike.
            m_DUTExtLOControl.Enabled = false;
            m_DUTExtLOControl.DefaultEnableState = false;
            // The CCL name for this control on the softkey path:
            // [Mode Setup] > DUT Config > Ext LO Control (On/Off)
            m_DUTExtLOControl.CustomerVisible = true;
            m_DUTExtLOControl.DisabledErrorMessage = string.Empty;
            m_DUTExtLOControl.DisplayName = "Ext LO Control";
            // Adding Serialization setting
            m_DUTExtLOControl.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_DUTExtLOControl.Key = "LOControlOnOff";
            m_DUTExtLOControl.DefaultValue = false;
            m_DUTExtLOControl.Value = m_DUTExtLOControl.DefaultValue;
            // Load SCPI commands for this parameter
            SetScpiCommand(m_DUTExtLOControl, @"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:CONTrol[:STATe]", true, true);

            m_SysExtLOControl = new BooleanParameter();
            m_SysExtLOControl.Enabled = false;
            m_SysExtLOControl.DefaultEnableState = false;
            // The CCL name for this control on the softkey path:
            // [Mode Setup] > DUT Config > Ext LO Control (On/Off)
            m_SysExtLOControl.CustomerVisible = true;
            m_SysExtLOControl.DisabledErrorMessage = string.Empty;
            m_SysExtLOControl.DisplayName = "Ext LO Control";
            // Adding Serialization setting
            m_SysExtLOControl.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_SysExtLOControl.Key = NameStrings.SysLOControlOnOff;
            m_SysExtLOControl.DefaultValue = false;
            m_SysExtLOControl.Value = m_SysExtLOControl.DefaultValue;
            // Load SCPI commands for this parameter
            SetScpiCommand(m_SysExtLOControl, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:CONTrol[:STATe]", true, true);
            #endregion LO config

            #region LO power

            // Both LO power parameters share this one unit parameter, so changing the unit on one
            // changes it on the other.
            IAmplitudeUnitParameter antenaUnitParam = new AmplitudeUnitParameter(null);
            antenaUnitParam.DefaultValue = AntennaAmplitudeUnit.dBm;

            m_LOPower = new AmplitudeParameter();
            m_LOPower.AmplitudeUnit = antenaUnitParam;
            m_LOPower.Enabled = true;
            // The CCL name for this control on the softkey path:
            // [Mode Setup] > DUT Config > LO Power
            m_LOPower.CustomerVisible = true;
            m_LOPower.DisabledErrorMessage = string.Empty;
            m_LOPower.DisplayName = "LO Power";
            // The CCL help message for this control:
            // Sets the LO power in dBm at the input to the DUT.
            m_LOPower.DynamicMax = null;
            m_LOPower.DynamicMin = null;
            m_LOPower.EntryQuantizer = null;
            // NaN is refused, so the LO power always holds a real dBm value.
            m_LOPower.NanAllowed = false;
            // Adding Serialization setting
            m_LOPower.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_LOPower.Key = NameStrings.LOPower;
            m_LOPower.DefaultValue = 0.0;
            m_LOPower.Value = m_LOPower.DefaultValue;
            // LO power may be set from -100 to 100 dBm. The knob moves it in 0.1 dB steps and the
            // step keys in 1 dB steps.
            m_LOPower.MaxValue = 100;
            m_LOPower.MinValue = -100;
            m_LOPower.RpgProvider = new LinearSequenceProvider(0.1);
            m_LOPower.StepProvider = new LinearSequenceProvider(1);
            m_LOPower.FormatString = "{0:F2}dBm";
            // This text is set to match DefaultValue with FormatString; it must be updated if the
            // default changes.
            m_LOPower.FormattedValue = "0.00 dBm";
            // Load SCPI commands for this parameter
            SetScpiCommand(m_LOPower, @"[:SENSe][:NFIGure]:MODE:LOSCillator:DUT:PARameter:POWer[:LEVel]", true, true);

            m_SysLOPower = new AmplitudeParameter();
            m_SysLOPower.AmplitudeUnit = antenaUnitParam;
            m_SysLOPower.Enabled = true;
            // The CCL name for this control on the softkey path:
            // [Mode Setup] > DUT Config > LO Power
            m_SysLOPower.CustomerVisible = true;
            m_SysLOPower.DisabledErrorMessage = string.Empty;
            m_SysLOPower.DisplayName = "LO Power";
            // The CCL help message for this control:
            // Sets the LO power in dBm at the input to the DUT.
            m_SysLOPower.DynamicMax = null;
            m_SysLOPower.DynamicMin = null;
            m_SysLOPower.EntryQuantizer = null;
            m_SysLOPower.NanAllowed = false;
            // Adding Serialization setting
            m_SysLOPower.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_SysLOPower.Key = NameStrings.SysLOPower;
            m_SysLOPower.DefaultValue = 0.0;
            m_SysLOPower.Value = m_SysLOPower.DefaultValue;
            m_SysLOPower.MaxValue = 100;
            m_SysLOPower.MinValue = -100;
            m_SysLOPower.RpgProvider = new LinearSequenceProvider(0.1);
            m_SysLOPower.StepProvider = new LinearSequenceProvider(1);
            m_SysLOPower.FormatString = "{0:F2}dBm";
            m_SysLOPower.FormattedValue = "0.00 dBm";
            // Load SCPI commands for this parameter
            SetScpiCommand(m_SysLOPower, @"[:SENSe][:NFIGure]:MODE:LOSCillator:SYSTem:PARameter:POWer[:LEVel]", true, true);
            #endregion LO power

            #region FixedFrequency
            m_FrequencyContext = new EnumParameter<FrequencyContext>(true, null);
            m_FrequencyContext.CustomerVisible = true;
            m_FrequencyContext.DisabledErrorMessage = NoiseFigureResources.ParamOnlyAvailableWithFreqConverter;
            m_FrequencyContext.DisplayName = "Frequency Context";
            // Adding Serialization setting
            m_FrequencyContext.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_FrequencyContext.Key = "Context";
            // The frequency context starts disabled, with IF tables only as its default.
            m_FrequencyContext.DefaultValue = FrequencyContext.IFTablesOnly;
            m_FrequencyContext.Value = m_FrequencyContext.DefaultValue;
            m_FrequencyContext.Enabled = false;
            m_FrequencyContext.DefaultEnableState = false;
            // These messages are only shown when other code disables the matching context for the
            // current LO mode.
            m_FrequencyContext.Members[FrequencyContext.LOFreqTableOnly].DisabledErrorMessage = SoftpanelResources.IFNotAvailableWhenLOIsSwept;
            m_FrequencyContext.Members[FrequencyContext.IFSweep].DisabledErrorMessage = SoftpanelResources.LONotAvailableWhenLOIsFixed;

            // Load SCPI commands for this parameter
            SetScpiCommand(m_FrequencyContext, @"[:SENSe][:NFIGure]:MODE:FREQuency:CONText", true, true);

            // Only add one alias. We need to go from specified -> simple -> shortened
            SetScpiCommandAlias(m_FrequencyContext, @"[:SENSe]:CONFigure:MODE:DOWNconv:FREQuency:CONText", true, true);
            SetScpiCommandAlias(m_FrequencyContext, @":CONFigure:MODE:DOWNconv:FREQuency:CONText", true, true);
            SetScpiCommandAlias(m_FrequencyContext, @"[:SENSe]:CONFigure:MODE:SYSTem:FREQuency:CONText", true, true);
            SetScpiCommandAlias(m_FrequencyContext, @":CONFigure:MODE:SYSTem:FREQuency:CONText", true, true);
            SetScpiCommandAlias(m_FrequencyContext, @"[:SENSe]:CONFigure:MODE:UPConv:FREQuency:CONText", true, true);
            SetScpiCommandAlias(m_FrequencyContext, @":CONFigure:MODE:UPConv:FREQuency:CONText", true, true);

            
            SuppressAmbiguousMnemonicCollisionWarning(m_FrequencyContext);
            #endregion FixedFrequency

            // The CCL name for this control on the softkey path:
            // [Mode Setup] > Menu Control > Diagram (Noise Figure/Frequency)
            m_Diagram = new EnumParameter<Diagram>(true, null);
            m_Diagram.CustomerVisible = true;
            m_Diagram.DisabledErrorMessage = string.Empty;
            m_Diagram.DisplayName = "Diagram";
            // Adding Serialization setting
            m_Diagram.SaveRecallType = MeasurementSaveRecallType.Saved;
            m_Diagram.Key = "Diagram";
            // The diagram starts on the Noise Figure view and is always enabled.
            m_Diagram.DefaultValue = Diagram.NoiseFigure;
            m_Diagram.Value = m_Diagram.DefaultValue;
            m_Diagram.Enabled = true;
            m_Diagram.DefaultEnableState = true;

            // Load SCPI commands for this parameter
            SetScpiCommand(m_Diagram, @"[:SENSe][:NFIGure]:MODE:DIAGram", true, true);

            #region State parameters

            // This hidden flag records whether the frequency table is shown, so each instance
            // keeps its own Noise Figure/Frequency tab.
            m_FreqDiagramVisible = new BooleanParameter();
            m_FreqDiagramVisible.CustomerVisible = false;
            m_FreqDiagramVisible.DefaultValue = false;
            m_FreqDiagramVisible.Key = NameStrings.FrequencyDiagramVisible;
            m_FreqDiagramVisible.SaveRecallType = MeasurementSaveRecallType.Saved;
            
            m_FreqDiagramVisible.Value = m_FreqDiagramVisible.DefaultValue;

            // The profile parameters exist only when the second FP is licensed and the WPF
            // presentation is in use; otherwise m_SelectedProfile and m_ProfileCalOnOffArray stay
            // null and every use must check for that.
            if (twoFPLicensed && NoiseFigureFunctions.IsWpfPresentation())
            {
                // NOT PART OF PARAM PANEL
                m_SelectedProfile = new IntParameter();
                m_SelectedProfile.Enabled = true;
                m_SelectedProfile.CustomerVisible = true;
                m_SelectedProfile.DisabledErrorMessage = string.Empty;
                m_SelectedProfile.SaveRecallType = MeasurementSaveRecallType.Saved;
                
                m_SelectedProfile.Key = NameStrings.SelectDutProfile;
                m_SelectedProfile.DefaultValue = 1;
                m_SelectedProfile.Value = m_SelectedProfile.DefaultValue;
                // Profile numbers run from 1 to 12 and match the 12 entries of
                // m_ProfileCalOnOffArray, so profile n uses array entry n - 1. Both bounds must
                // change together.
                m_SelectedProfile.MaxValue = 12;
                m_SelectedProfile.MinValue = 1;
                SetScpiCommand(m_SelectedProfile, @"[:SENSe][:NFIGure]:MODE:PROFile", true, true);

                m_ProfileCalOnOffArray = new BooleanParameterArray();
                // One calibration on/off flag per profile. This size must match
                // m_SelectedProfile.MaxValue.
                m_ProfileCalOnOffArray.Size = 12;
                m_ProfileCalOnOffArray.Key = NameStrings.ProfileCalOnOff;
                m_ProfileCalOnOffArray.DefaultValue = false;
                m_ProfileCalOnOffArray.SaveRecallType = MeasurementSaveRecallType.Saved;
            }

            m_ShowDutSetupDiag = new BooleanParameter();
            m_ShowDutSetupDiag.CustomerVisible = false;
            m_ShowDutSetupDiag.DefaultValue = false;
            m_ShowDutSetupDiag.Key = NameStrings.ShowDutSetupDialog;
            // Unlike the other settings, this flag goes back to its default on every preset
            // instead of being saved with the state.
            m_ShowDutSetupDiag.SaveRecallType = MeasurementSaveRecallType.AlwaysOnEveryPreset;
            
            m_ShowDutSetupDiag.Value = m_ShowDutSetupDiag.DefaultValue;
            SetScpiCommand(m_ShowDutSetupDiag, @"[:SENSe][:NFIGure]:MODE:SHOW", true, true);
            
            #endregion State parameters
        }

        #region Private data

        /// <summary>
        /// DUT Configuration
        /// </summary>
        private IEnumParameter m_DUT;

        /// <summary>
        /// System Downconvertor Indication
        /// </summary>
        private IBooleanParameter m_SystDownConv;

        /// <summary>
        /// Downconvertor Oscilator Side band selection
        /// </summary>
        private IEnumParameter m_DownconvSideband;

        /// <summary>
        /// System Downconvertor Oscilator Side band selection
        /// </summary>
        private IEnumParameter m_SystDownconvSideband;

        /// <summary>
        /// Mixer Oscilator Side band selection
        /// </summary>
        private IEnumParameter m_UpconvSideband;

        /// <summary>
        ///  LO Frequency Mode  (fixed only, swept off, swept on)
        /// </summary>
        private IEnumParameter m_DUTLOFreqMode;

        /// <summary>
        ///  System LO Frequency Mode  (fixed only, swept off, swept on)
        /// </summary>
        private IEnumParameter m_SysLOFreqMode;

        /// <summary>
        /// External LO Control (on, off)
        /// </summary>
        private IBooleanParameter m_DUTExtLOControl;

        /// <summary>
        /// System External LO Control (on, off)
        /// </summary>
        private IBooleanParameter m_SysExtLOControl;

        /// <summary>
        /// DUT LO Power
        /// </summary>
        private IAmplitudeParameter m_LOPower;
        /// <summary>
        /// System LO Power
        /// </summary>
        private IAmplitudeParameter m_SysLOPower;

        /// <summary>
        /// Fixed Frequency Noise Figure
        /// </summary>
        private IEnumParameter m_FrequencyContext;

        /// <summary>
        /// Diagram control (NoiseFigure or Frequency)
        /// </summary>
        private IEnumParameter m_Diagram;

        /// <summary>
        /// Is the Frequency Parameter Table visible?
        /// Stores on/off for multiple instances, and backs the tabbing between Noise Figure and Frequency
        /// </summary>
        private IBooleanParameter m_FreqDiagramVisible;

        /// <summary>
        /// Show DUT Setup Dialog at Preset
        /// </summary>
        private IBooleanParameter m_ShowDutSetupDiag;


        /// <summary>
        /// Index of selected profile
        /// </summary>
        private IIntParameter m_SelectedProfile;

        /// <summary>
        /// Calibration on/off for each profile
        /// </summary>
        private IBooleanParameterArray m_ProfileCalOnOffArray;

        #endregion //Private data
    }
}
