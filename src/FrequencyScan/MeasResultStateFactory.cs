/*
 * Defines the factory-preset parameters for trace header text and for the measurement-result
 * export options. It registers their :MMEMory SCPI commands only when disk access is licensed.
 */
namespace BriroDor.Measurements.FrequencyScan
{
    using System.ComponentModel;
    using System.Resources;
    using BriroDor.Application;
    using BriroDor.Instrument.Shared.Utils;
    using BriroDor.InstInterfaces;
    using BriroDor.Utils;
    using Keysight.SA.Data;
    using Keysight.Ccl.Api;

    /// <summary>
    /// State Factory class for Meas Result
    /// </summary>
    [DesignerCategory("")]
    public class MeasResultStateFactory : StateFactoryBase
    {
        /// <summary>
        /// Header text fields. The title allows 200 characters and the others 100; all start empty.
        /// </summary>
        private IStringParameter m_traceHeaderTitle;
        private IStringParameter m_traceHeaderClient;
        private IStringParameter m_traceHeaderOperator;
        private IStringParameter m_traceHeaderProductDesc;
        private IStringParameter m_traceHeaderLogo;

        /// <summary>
        /// Show flags for each header field. The logo is off by default and the rest are on.
        /// </summary>
        private IBooleanParameter m_traceHeaderTitleState;
        private IBooleanParameter m_traceHeaderClientState;
        private IBooleanParameter m_traceHeaderOperatorState;
        private IBooleanParameter m_traceHeaderProductDescState;
        private IBooleanParameter m_traceHeaderLogoState;

        /// <summary>
        /// Trace sections included in results. Header and setting are on by default, data is off.
        /// </summary>
        private IBooleanParameter m_measResultTraceHeaderState;
        private IBooleanParameter m_measResultTraceSettingState;
        private IBooleanParameter m_measResultTraceDataState;
        private IEnumParameter m_measResultAmpCorrMode;
        private IEnumParameter m_measResultLimitMode;
        private IEnumParameter m_measResultScreenMode;

        /// <summary>
        /// Scan table and signal list are both included by default, with HTML as the default output
        /// format.
        /// </summary>
        private IBooleanParameter m_measResultScanTableState;
        private IBooleanParameter m_measResultSignalListState;
        private IEnumParameter m_measResultOutputFormat;

        /// <summary>
        /// Initializes a new instance of the MeasResultStateFactory class.
        /// </summary>
        /// <param name="data">IDataDictionary</param>
        public MeasResultStateFactory(IDataDictionary data)
            : base("MeasResultStateFactory")
        {
            // Every parameter is built here. The data dictionary argument is not stored.
            InitializeComponent();
        }

        /// <summary>
        /// initialize component
        /// </summary>
        private void InitializeComponent()
        {   // Sets maximum string length to 200 bytes
            m_traceHeaderTitle = new StringParameter();
            m_traceHeaderTitle.Key = NameStrings.TraceHeaderTitle;
            m_traceHeaderTitle.MaximumLength = 200;
            m_traceHeaderTitle.FormattedValue = "";
            m_traceHeaderTitle.DefaultValue = "";
            m_traceHeaderTitle.Value = "";
            m_traceHeaderTitle.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderClient = new StringParameter();
            m_traceHeaderClient.Key = NameStrings.TraceHeaderClient;
            m_traceHeaderClient.MaximumLength = 100;
            m_traceHeaderClient.FormattedValue = "";
            m_traceHeaderClient.DefaultValue = "";
            m_traceHeaderClient.Value = "";
            m_traceHeaderClient.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderOperator = new StringParameter();
            m_traceHeaderOperator.Key = NameStrings.TraceHeaderOperator;
            m_traceHeaderOperator.MaximumLength = 100;
            m_traceHeaderOperator.FormattedValue = "";
            m_traceHeaderOperator.DefaultValue = "";
            m_traceHeaderOperator.Value = "";
            m_traceHeaderOperator.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderProductDesc = new StringParameter();
            m_traceHeaderProductDesc.Key = NameStrings.TraceHeaderProductDesc;
            m_traceHeaderProductDesc.MaximumLength = 100;
            m_traceHeaderProductDesc.FormattedValue = "";
            m_traceHeaderProductDesc.DefaultValue = "";
            m_traceHeaderProductDesc.Value = "";
            m_traceHeaderProductDesc.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderLogo = new StringParameter();
            m_traceHeaderLogo.Key = NameStrings.TraceHeaderLogo;
            m_traceHeaderLogo.MaximumLength = 100;
            m_traceHeaderLogo.FormattedValue = "";
            m_traceHeaderLogo.DefaultValue = "";
            m_traceHeaderLogo.Value = "";
            m_traceHeaderLogo.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderTitleState = new BooleanParameter();
            m_traceHeaderTitleState.Key = NameStrings.TraceHeaderTitleState;
            m_traceHeaderTitleState.Value = m_traceHeaderTitleState.DefaultValue = true;
            m_traceHeaderTitleState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderClientState = new BooleanParameter();
            m_traceHeaderClientState.Key = NameStrings.TraceHeaderClientState;
            m_traceHeaderClientState.Value = m_traceHeaderClientState.DefaultValue = true;
            m_traceHeaderClientState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderOperatorState = new BooleanParameter();
            m_traceHeaderOperatorState.Key = NameStrings.TraceHeaderOperatorState;
            m_traceHeaderOperatorState.Value = m_traceHeaderOperatorState.DefaultValue = true;
            m_traceHeaderOperatorState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderProductDescState = new BooleanParameter();
            m_traceHeaderProductDescState.Key = NameStrings.TraceHeaderProductDescState;
            m_traceHeaderProductDescState.Value = m_traceHeaderProductDescState.DefaultValue = true;
            m_traceHeaderProductDescState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_traceHeaderLogoState = new BooleanParameter();
            m_traceHeaderLogoState.Key = NameStrings.TraceHeaderLogoState;
            m_traceHeaderLogoState.Value = m_traceHeaderLogoState.DefaultValue = false;
            m_traceHeaderLogoState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultTraceHeaderState = new BooleanParameter();
            m_measResultTraceHeaderState.Key = NameStrings.MeasResultTraceHeaderState;
            m_measResultTraceHeaderState.Value = m_measResultTraceHeaderState.DefaultValue = true;
            m_measResultTraceHeaderState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultTraceSettingState = new BooleanParameter();
            m_measResultTraceSettingState.Key = NameStrings.MeasResultTraceSettingState;
            m_measResultTraceSettingState.Value = m_measResultTraceSettingState.DefaultValue = true;
            m_measResultTraceSettingState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultTraceDataState = new BooleanParameter();
            m_measResultTraceDataState.Key = NameStrings.MeasResultTraceDataState;
            m_measResultTraceDataState.Value = m_measResultTraceDataState.DefaultValue = false;
            m_measResultTraceDataState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultAmpCorrMode = new EnumParameter<MeasResultAmpCorrMode>();
            m_measResultAmpCorrMode.Value = m_measResultAmpCorrMode.DefaultValue = MeasResultAmpCorrMode.Name;
            m_measResultAmpCorrMode.Key = NameStrings.MeasResultAmpCorrMode;
            m_measResultAmpCorrMode.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultLimitMode = new EnumParameter<MeasResultLimitMode>();
            m_measResultLimitMode.Value = m_measResultLimitMode.DefaultValue = MeasResultLimitMode.Name;
            m_measResultLimitMode.Key = NameStrings.MeasResultLimitMode;
            m_measResultLimitMode.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultScreenMode = new EnumParameter<MeasResultScreenMode>();
            m_measResultScreenMode.Value = m_measResultScreenMode.DefaultValue = MeasResultScreenMode.Flat;
            m_measResultScreenMode.Key = NameStrings.MeasResultScreenMode;
            m_measResultScreenMode.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultScanTableState = new BooleanParameter();
            m_measResultScanTableState.Key = NameStrings.MeasResultScanTableState;
            m_measResultScanTableState.Value = m_measResultScanTableState.DefaultValue = true;
            m_measResultScanTableState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultSignalListState = new BooleanParameter();
            m_measResultSignalListState.Key = NameStrings.MeasResultSignalListState;
            m_measResultSignalListState.Value = m_measResultSignalListState.DefaultValue = true;
            m_measResultSignalListState.SaveRecallType = SaveRecallType.FactoryPreset;

            m_measResultOutputFormat = new EnumParameter<MeasResultOutputFormat>();
            m_measResultOutputFormat.Value = m_measResultOutputFormat.DefaultValue = MeasResultOutputFormat.HTML;
            m_measResultOutputFormat.Key = NameStrings.MeasResultOutputFormat;
            m_measResultOutputFormat.SaveRecallType = SaveRecallType.FactoryPreset;

            if (LicenseUtil.IsDiskAccessAllowed)
            {
                SetScpiCommand(m_traceHeaderTitle, ":MMEMory:TRACe:TITLe");
                SetScpiCommand(m_traceHeaderClient, ":MMEMory:TRACe:CLIent");
                SetScpiCommand(m_traceHeaderOperator, ":MMEMory:TRACe:OPERator");
                SetScpiCommand(
                    m_traceHeaderProductDesc,
                    ":MMEMory:TRACe:PDEScription");
                SetScpiCommand(m_traceHeaderLogo, ":MMEMory:TRACe:LOGO:FILE");
                SetScpiCommandAlias(
                    m_traceHeaderTitleState,
                    ":MMEMory:TRACe:TITLe:STATe");
                SetScpiCommandAlias(
                    m_traceHeaderClientState,
                    ":MMEMory:TRACe:CLIent:STATe");
                SetScpiCommandAlias(
                    m_traceHeaderOperatorState,
                    ":MMEMory:TRACe:OPERator:STATe");
                SetScpiCommandAlias(
                    m_traceHeaderProductDescState,
                    ":MMEMory:TRACe:PDEScription:STATe");
                SetScpiCommandAlias(
                    m_traceHeaderLogoState,
                    ":MMEMory:TRACe:LOGO:STATe");
                SetScpiCommandAlias(
                    m_measResultTraceHeaderState,
                    ":MMEMory:RESults:TRACe:HEADer");
                SetScpiCommandAlias(
                    m_measResultTraceSettingState,
                    ":MMEMory:RESults:TRACe:SETTing");
                SetScpiCommandAlias(
                    m_measResultTraceDataState,
                    ":MMEMory:RESults:TRACe:DATA");
                SetScpiCommand(
                    m_measResultAmpCorrMode,
                    ":MMEMory:RESults:CORRection:MODE");
                SetScpiCommand(
                    m_measResultLimitMode,
                    ":MMEMory:RESults:LIMits:MODE");
                SetScpiCommand(
                    m_measResultScreenMode,
                    ":MMEMory:RESults:SCReen:THEMe");
                SetScpiCommandAlias(
                    m_measResultScanTableState,
                    ":MMEMory:RESults:SCAN");
                SetScpiCommandAlias(
                    m_measResultSignalListState,
                    ":MMEMory:RESults:SLISt");
                SetScpiCommand(
                    m_measResultOutputFormat,
                    ":MMEMory:RESults:OUTPut");
            }
        }
    }
}
