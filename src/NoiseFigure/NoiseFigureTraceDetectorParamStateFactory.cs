/*
 * Builds the parameters for noise figure trace selection, per-trace data type, detector and trace
 * view state, each saved and recalled with the instrument state. The constructor creates the enum
 * parameters and a two-element data type array. InitializeComponent then fills in defaults: trace
 * 1 Noise Figure, trace 2 Gain, detector Average, update and display on. ConfigureComponent then
 * replaces the keys and display names with NameStrings values. A meter-mode trace data type is
 * always created; the meter view/blank, update and display parameters are created only when
 * NoiseFigureFunctions.IsWpfPresentation() returns true.
 */
using BriroDor.Application;
using BriroDor.Vsa;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using Keysight.Ccl.Api.UI.Scpi;
namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// NoiseFigureTraceDetectorParam StateFactory holds the trace data type,
    /// detector and trace state parameters.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class NoiseFigureTraceDetectorParamStateFactory : StateFactoryBase
    {
        #region Member Variables

        /// <summary>
        /// Enum of MarkerTraceEnum values, default and initial value Trace1.
        /// </summary>
        private IEnumParameter m_selectedTrace;
        /// <summary>
        /// Element 0 of m_TraceDataArray, taken in the constructor; default and initial value
        /// NoiseFigure.
        /// </summary>
        private IEnumParameter m_trace1DataType;
        /// <summary>
        /// Element 1 of m_TraceDataArray; default and initial value Gain.
        /// </summary>
        private IEnumParameter m_trace2DataType;
        /// <summary>
        /// Detector mode, default Average; the only parameter in this class given a non-null SCPI
        /// command and query string.
        /// </summary>
        private IEnumParameter m_detector;
        /// <summary>
        /// Two booleans defaulting to true; created in InitializeComponent rather than in the
        /// constructor body, so it is null until that call.
        /// </summary>
        private IBooleanParameterArray m_TraceUpdateState;
        private IBooleanParameterArray m_TraceDisplayState;
        /// <summary>
        /// Two ViewBlankSelections entries defaulting to TraceOn, with CustomerVisible set to
        /// false.
        /// </summary>
        private IEnumParameterArray m_ViewBlankParam;
		/// <summary>
		/// Holds both per-trace data type entries; its own key "Trace Type" is not changed by
		/// ConfigureComponent.
		/// </summary>
		private IEnumParameterArray m_TraceDataArray;
        // Meter mode related parameters.
        private IEnumParameter m_MeterTraceDataType;
        /// <summary>
        /// Created only by CreateParamsForUxa, so this and the next two fields stay null unless WPF
        /// presentation is in use.
        /// </summary>
        private IEnumParameter m_MeterTraceViewBlankParam;
        private IBooleanParameter m_MeterTraceUpdateState;
        private IBooleanParameter m_MeterTraceDisplayState;

        #endregion        

        #region Constructor
        /// <summary>
        /// StateFactory constructor
        /// </summary>
        /// <param name="dd"></param>
        public NoiseFigureTraceDetectorParamStateFactory(IDataDictionary dd)
            : base("NoiseFigureTraceDetectorParamStateFactory" )
        {
            // Initializing all the parameters. 
            m_selectedTrace = new EnumParameter<NoiseFigureEnums.MarkerTraceEnum>(true, null);
            m_TraceDataArray = new EnumParameterArray<BriroDor.Types.NFTraceDataType>(new EnumMemberInfoHashtable(typeof(BriroDor.Types.NFTraceDataType), null), true);
            m_TraceDataArray.Key = "Trace Type";
            // Size must be 2 before indexing [0] and [1] below, since those two elements become
            // the per-trace data type parameters.
            m_TraceDataArray.Size =2;
            m_trace1DataType = m_TraceDataArray[0];
            m_trace2DataType = m_TraceDataArray[1];
            m_detector = new EnumParameter<NoiseFigureEnums.DetectorMode>(true, null);
            m_ViewBlankParam = new EnumParameterArray<NoiseFigureEnums.ViewBlankSelections>(new EnumMemberInfoHashtable(typeof(NoiseFigureEnums.ViewBlankSelections), null), true);

            // Order matters here. InitializeComponent creates m_TraceUpdateState and
            // m_TraceDisplayState, which ConfigureComponent dereferences. ConfigureComponent then
            // overwrites the literal keys set in InitializeComponent, such as "SelectedTrace" and
            // "Data1ResultType", with NameStrings values.
            InitializeComponent();
            ConfigureComponent();

            // Create meter mode related parameters.
            m_MeterTraceDataType =  new EnumParameter<BriroDor.Types.NFTraceDataType>(
                                                                            true,
                                                                            null);
            // Key and display name share one NameStrings value; the meter parameters in
            // CreateParamsForUxa follow the same pattern.
            m_MeterTraceDataType.Key = NameStrings.MeterViewTraceDataType;
            m_MeterTraceDataType.DisplayName = NameStrings.MeterViewTraceDataType;
            m_MeterTraceDataType.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            m_MeterTraceDataType.CustomerVisible = true;
            m_MeterTraceDataType.DefaultValue = BriroDor.Types.NFTraceDataType.NoiseFigure;
            // Default and initial value are both NoiseFigure, matching trace 1's default.
            m_MeterTraceDataType.Value = BriroDor.Types.NFTraceDataType.NoiseFigure;
            m_MeterTraceDataType.WrapAround = true;
            // On other presentations the meter view/blank, update and display fields are never
            // assigned and remain null.
            if (NoiseFigureFunctions.IsWpfPresentation())
            {
                CreateParamsForUxa();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// create meter mode related parameters for UXA platform.
        /// </summary>
        private void CreateParamsForUxa()
        {
            // Each meter parameter is built the same way: NameStrings key and display name,
            // instrument save/recall, visible to the user, and a default equal to its starting
            // value.
            m_MeterTraceViewBlankParam = new EnumParameter<NoiseFigureEnums.ViewBlankSelections>(
                                                                            true,
                                                                            null);
            m_MeterTraceViewBlankParam.Key = NameStrings.MeterViewTraceViewBlank;
            m_MeterTraceViewBlankParam.DisplayName = NameStrings.MeterViewTraceViewBlank;
            m_MeterTraceViewBlankParam.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            m_MeterTraceViewBlankParam.CustomerVisible = true;
            m_MeterTraceViewBlankParam.DefaultValue = NoiseFigureEnums.ViewBlankSelections.TraceOn;
            m_MeterTraceViewBlankParam.Value = NoiseFigureEnums.ViewBlankSelections.TraceOn;
            m_MeterTraceViewBlankParam.WrapAround = true;

            // Unlike the per-trace arrays, the meter update and display states are single booleans
            // rather than two-element arrays.
            m_MeterTraceUpdateState = new BooleanParameter();

            m_MeterTraceUpdateState.Key = NameStrings.MeterViewTraceUpdate;
            m_MeterTraceUpdateState.DisplayName = NameStrings.MeterViewTraceUpdate;
            m_MeterTraceUpdateState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            m_MeterTraceUpdateState.CustomerVisible = true;
            m_MeterTraceUpdateState.DefaultValue = true;
            m_MeterTraceUpdateState.Value = true;
            m_MeterTraceUpdateState.WrapAround = true;

            m_MeterTraceDisplayState = new BooleanParameter();

            m_MeterTraceDisplayState.Key = NameStrings.MeterViewTraceDisplay;
            m_MeterTraceDisplayState.DisplayName = NameStrings.MeterViewTraceDisplay;
            m_MeterTraceDisplayState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            m_MeterTraceDisplayState.CustomerVisible = true;
            m_MeterTraceDisplayState.DefaultValue = true;
            m_MeterTraceDisplayState.Value = true;
            m_MeterTraceDisplayState.WrapAround = true;
        }

        /// <summary>
        /// Configure parameters
        /// </summary>
        private void ConfigureComponent()
        {
            // These assignments replace the keys InitializeComponent set, so the NameStrings
            // values are the ones in effect after construction.
            m_selectedTrace.Key = NameStrings.SelectedTrace;
            m_selectedTrace.DisplayName = NameStrings.SelectedTrace;
            m_selectedTrace.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;

            // Setting the key on element 0 here does not change the array's own "Trace Type" key.
            m_trace1DataType.Key = NameStrings.Trace1DataType;
            m_trace1DataType.DisplayName = NameStrings.Trace1DataType;
            m_trace1DataType.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;

            m_trace2DataType.Key = NameStrings.Trace2DataType;
            m_trace2DataType.DisplayName = NameStrings.Trace2DataType;
            m_trace2DataType.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;

            // The boolean arrays get a key but no display name here, and InitializeComponent gives
            // them none either.
            m_TraceUpdateState.Key = NameStrings.TraceUpdateState;
            m_TraceUpdateState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;

            m_TraceDisplayState.Key = NameStrings.TraceDisplayState;
            m_TraceDisplayState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;

            // This is the only place m_ViewBlankParam receives a key; InitializeComponent sets
            // just its size, default and visibility.
            m_ViewBlankParam.Key = NameStrings.ViewBlankSelection;
            m_ViewBlankParam.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
        }

        /// <summary>
        /// Initialize the parameters.
        /// </summary>
        private void InitializeComponent()
        {
            m_TraceUpdateState = new BooleanParameterArray();
            m_TraceDisplayState = new BooleanParameterArray();

            this.m_selectedTrace.CustomerVisible = true;
            this.m_selectedTrace.DefaultValue = NoiseFigureEnums.MarkerTraceEnum.Trace1;
            this.m_selectedTrace.DisabledErrorMessage = "";
            this.m_selectedTrace.DisplayName = "";
            this.m_selectedTrace.FormatProvider = null;
            this.m_selectedTrace.FormattedValue = "Trace1";
            this.m_selectedTrace.Key = "SelectedTrace";
            this.m_selectedTrace.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this._scpiExtender.SetScpiCommand(this.m_selectedTrace, null);
            this._scpiExtender.SetScpiQuery(this.m_selectedTrace, null);
            this.m_selectedTrace.Value = NoiseFigureEnums.MarkerTraceEnum.Trace1;
            this.m_selectedTrace.WrapAround = true;

            this.m_trace1DataType.CustomerVisible = true;
            this.m_trace1DataType.DefaultValue = BriroDor.Types.NFTraceDataType.NoiseFigure;
            this.m_trace1DataType.DisabledErrorMessage = "";
            this.m_trace1DataType.DisplayName = "";
            this.m_trace1DataType.FormatProvider = null;
            this.m_trace1DataType.FormattedValue = "Noise Figure";
            this.m_trace1DataType.Key = "Data1ResultType";
            this.m_trace1DataType.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this._scpiExtender.SetScpiCommand(this.m_trace1DataType, null);
            this._scpiExtender.SetScpiQuery(this.m_trace1DataType, null);
            this.m_trace1DataType.Value = BriroDor.Types.NFTraceDataType.NoiseFigure;
            this.m_trace1DataType.WrapAround = true;

            this.m_trace2DataType.CustomerVisible = true;
            this.m_trace2DataType.DefaultValue = BriroDor.Types.NFTraceDataType.Gain;
            this.m_trace2DataType.DisabledErrorMessage = "";
            this.m_trace2DataType.DisplayName = "";
            this.m_trace2DataType.FormatProvider = null;
            this.m_trace2DataType.FormattedValue = "Gain";
            this.m_trace2DataType.Key = "Data2ResultType";
            this.m_trace2DataType.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this._scpiExtender.SetScpiCommand(this.m_trace2DataType, null);
            this._scpiExtender.SetScpiQuery(this.m_trace2DataType, null);
            this.m_trace2DataType.Value = BriroDor.Types.NFTraceDataType.Gain;
            this.m_trace2DataType.WrapAround = true;

            this.m_detector.CustomerVisible = true;
            this.m_detector.DefaultValue = NoiseFigureEnums.DetectorMode.Average;
            this.m_detector.DisabledErrorMessage = "";
            this.m_detector.DisplayName = "";
            this.m_detector.FormatProvider = null;
            this.m_detector.FormattedValue = "Average";
            this.m_detector.Key = "Detector";
            this.m_detector.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this._scpiExtender.SetScpiCommand(this.m_detector, "[:SENSe][:NFIGure]:DETector[:FUNCtion]");
            this._scpiExtender.SetScpiQuery(this.m_detector, "[:SENSe][:NFIGure]:DETector[:FUNCtion]");
            this.m_detector.Value = NoiseFigureEnums.DetectorMode.Average;
            this.m_detector.WrapAround = true;

            this.m_TraceUpdateState.CustomerVisible = true;
            this.m_TraceUpdateState.DisabledErrorMessage = "";
            this.m_TraceUpdateState.DefaultValue = true;
            this.m_TraceUpdateState.Key = "m_TraceUpdateState";
            this.m_TraceUpdateState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this.m_TraceUpdateState.Size = 2;

            this.m_TraceDisplayState.CustomerVisible = true;
            this.m_TraceDisplayState.DisabledErrorMessage = "";
            this.m_TraceDisplayState.DefaultValue = true;
            this.m_TraceDisplayState.Key = "m_TraceDisplayState";
            this.m_TraceDisplayState.SaveRecallType = (Keysight.Ccl.Api.Parameters.SaveRecallType)Keysight.Ccl.Api.Parameters.SaveRecallType.Instrument;
            this.m_TraceDisplayState.Size = 2;
            
            this.m_ViewBlankParam.CustomerVisible = false;
            this.m_ViewBlankParam.DefaultValue = NoiseFigureEnums.ViewBlankSelections.TraceOn;
            this.m_ViewBlankParam.Size = 2;
        }

        #endregion
    }
}
