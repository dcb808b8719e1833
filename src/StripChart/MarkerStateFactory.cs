/*
 * Builds the marker settings for a strip chart measurement and connects them to SCPI commands and
 * to front-panel step and knob controls. MarkerStateFactory creates per-marker parameter arrays
 * for on-state, continuous peak search, Y readouts and trace number. It stores an all-off action
 * in the shared data dictionary. ConnectScpi then replaces the marker Y and X nodes in a SCPI tree
 * with handlers that turn the 1-based marker suffix into a 0-based array index.
 * MarkerXStepProvider and MarkerXRpgProvider compute the next X value for the selected marker, and
 * MarkerToStateFactory offers a delta-to-span action that runs only for untraced markers.
 */
using System;
using BriroDor.Application;
using BriroDor.Data;
using Keysight.SA.Data;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using BriroDor.Measurements.MarkerDepInfos;
using Agilent.TMFramework.DataAnalysis;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog;
using static BriroDor.Names;
using Agilent.TMFramework.DataVisualization;
using BriroDor.Vsa.HardwareExtensions.Interfaces;
using BriroDor.Vsa.Interfaces;
using BriroDor.Vsa.Assets;
using BriroDor.Types;
using MeasCoreCommon;
  
namespace BriroDor.Measurements.StripChart
{
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class MarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Marker count passed to the base constructor; it also sizes the integer trace array and
        /// bounds the loop in ConfigureComponent.
        /// </summary>
        public static readonly int c_NumberOfMarkers = 12;

        // sch
        private IBooleanParameter m_isAnyMarkerOn;
        /// <summary>
        /// Twelve boolean marker-function flags, one per marker, kept in saved settings and factory
        /// preset.
        /// </summary>
        private IBooleanParameterArray m_isMarkerFctnOnArray;
        /// <summary>
        /// Per-marker continuous peak search flags; ConfigureComponent excludes them from
        /// save/recall and clears each one to false.
        /// </summary>
        private IBooleanParameterArray m_ContinuousPeakSearch;

        private StripChartMeasurement m_schMeas;
        /// <summary>
        /// Per-marker absolute Y readouts that may hold NaN, shown with three decimals and a dBm
        /// suffix.
        /// </summary>
        private IMarkerYParameterArray m_markerAbsY;
        /// <summary>
        /// Per-marker Y values that the SCPI Y query reads for traced markers, using the current
        /// Y-axis unit.
        /// </summary>
        private IAmplitudeParameterArray m_markerYScpiArray;
        /// <summary>
        /// Trace number for each marker, limited to 1..TRACE_NUM; it replaces the enum-based trace
        /// array on SCPI.
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;
        /// <summary>
        /// All-off action, also published in the data dictionary under "AllOffAction" so other code
        /// can look it up.
        /// </summary>
        private ImmediateAction m_allMarkersOff;
        /// <summary>
        /// Node name inserted after ":CALCulate:" in every SCPI path built by this class.
        /// </summary>
        string m_scpiNode;

        ScpiExtender m_scpiExtender;

        IDataDictionary m_data;
        /// <summary>
        /// Reports each marker's type (traced, untraced or function), which decides how Y queries
        /// and X stepping behave.
        /// </summary>
        StripChartMarkerDataHandler m_markerDataHnadler;

        public MarkerStateFactory(IMeasurement theMeas, string scpiNode, StripChartMarkerDataHandler dataHandler, IDataDictionary data, ScpiExtender scpiExtender)
            : base(scpiNode, c_NumberOfMarkers, typeof(ExtendedDoubleParameterArray), typeof(ExtendedTimeParameterArray), MarkerTraceEnum.Trace1, dataHandler)
        {
            // Throws InvalidCastException unless the measurement is a StripChartMeasurement,
            // because its marker handler and constants are used directly.
            m_schMeas = (StripChartMeasurement)theMeas;
            m_scpiNode = scpiNode;
            m_scpiExtender = scpiExtender;
            m_data = data;
            m_markerDataHnadler = dataHandler;

            // Order matters: InitializeComponent reads m_data and m_schMeas, so the fields must be
            // assigned first. ConfigureComponent sets keys on objects InitializeComponent creates,
            // so running it earlier would hit nulls.
            InitializeComponent();
            ConfigureComponent(dataHandler, data);
        }

        /// <summary>
        /// Initializes all properties that AREN'T required to be initialized BEFORE passing
        /// them to the base class - if they need to be initialized first OR if they need to be
        /// overriden, create them and pass them to the base class from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            m_isAnyMarkerOn = new BooleanParameter();
            m_isMarkerFctnOnArray = new BooleanParameterArray();
            m_ContinuousPeakSearch = new BooleanParameterArray();
            m_markerAbsY = new MarkerYParameterArray();

            ((IScpiFactoryObject)(this.m_isAnyMarkerOn)).CustomerVisible = true;
            ((IScpiFactoryObject)(this.m_isAnyMarkerOn)).DisabledErrorMessage = "";
            ((IDataObject)(this.m_isAnyMarkerOn)).DisplayName = "";
            ((IDataObject)(this.m_isAnyMarkerOn)).FormatProvider = null;
            ((IParameter)(this.m_isAnyMarkerOn)).FormattedValue = "Off";

            ((ISetting)(this.m_isAnyMarkerOn)).Key = "m_isAnyMarkerOn"; // Match V1
            ((ISetting)(this.m_isAnyMarkerOn)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;
            this._scpiExtender.SetScpiCommand(this.m_isAnyMarkerOn, null);
            this._scpiExtender.SetScpiQuery(this.m_isAnyMarkerOn, null);
            ((IParameter<bool>)(this.m_isAnyMarkerOn)).Value = false;

            ((IWrapAround)(this.m_isAnyMarkerOn)).WrapAround = true;


            this._scpiExtender.SetArrayScpiCommand(this.m_isMarkerFctnOnArray, null, false);
            this._scpiExtender.SetArrayScpiQuery(this.m_isMarkerFctnOnArray, null, false);
            ((IScpiFactoryObject)(this.m_isMarkerFctnOnArray)).CustomerVisible = true;
            ((IParameterArray<bool>)(this.m_isMarkerFctnOnArray)).DefaultValue = false;
            ((IScpiFactoryObject)(this.m_isMarkerFctnOnArray)).DisabledErrorMessage = "";
            ((ISetting)(this.m_isMarkerFctnOnArray)).Key = "m_isMarkerFctnOnArray"; // Match V1
            ((ISetting)(this.m_isMarkerFctnOnArray)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;
            ((IParameterArray)(this.m_isMarkerFctnOnArray)).Size = 12;

            this._scpiExtender.SetArrayScpiCommand(this.m_ContinuousPeakSearch, null, false);
            this._scpiExtender.SetArrayScpiQuery(this.m_ContinuousPeakSearch, null, false);
            ((IScpiFactoryObject)(this.m_ContinuousPeakSearch)).CustomerVisible = true;
            ((IParameterArray<bool>)(this.m_ContinuousPeakSearch)).DefaultValue = false;
            ((IScpiFactoryObject)(this.m_ContinuousPeakSearch)).DisabledErrorMessage = "";
            ((ISetting)(this.m_ContinuousPeakSearch)).Key = "m_ContinuousPeakSearch"; // Match V1
            ((ISetting)(this.m_ContinuousPeakSearch)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;
            ((IParameterArray)(this.m_ContinuousPeakSearch)).Size = 12;

            ((IParameterArray)(this.m_markerAbsY)).Size = StripChartMeasurement.MARKER_NUM;
            ((ISetting)(this.m_markerAbsY)).Key = "MarkerY";

            for (int i = 0; i < StripChartMeasurement.MARKER_NUM; i++)
            {
                ((ISetting)(this.m_markerAbsY[i])).Key = "Marker " + (1 + i) + "Abs Y"; //required to support save recall.
                ((IDataObject)(this.m_markerAbsY[i])).DisplayName = "Marker " + (1 + i);
                ((IDataObject)(this.m_markerAbsY[i])).FormatString = "{0:F3} dBm";
                ((IFloatingPointParameter<double>)(this.m_markerAbsY[i])).NanAllowed = true;
                ((IAmplitudeBaseParameter)(this.m_markerAbsY[i])).Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            }

            m_allMarkersOff = new ImmediateAction();
            ((ScpiFactoryObject)(this.m_allMarkersOff)).CustomerVisible = true;
            ((ScpiFactoryObject)(this.m_allMarkersOff)).DisabledErrorMessage = "";
            m_allMarkersOff.IsArray = true;
            m_allMarkersOff.MethodParameters = null;
            m_allMarkersOff.ScpiParameters = null;
            this.m_allMarkersOff.CallbackDelegate = new ImmediateActionDelegate(m_schMeas.MarkerDataHandler.MarkerAllOff);
            m_data.Add("AllOffAction", m_allMarkersOff);
            m_scpiExtender.SetImmediateActionCommand(this.m_allMarkersOff, ":CALCulate:" + m_scpiNode + ":MARKer<>:AOFF");

            this.m_markerYScpiArray = new AmplitudeParameterArray();
            ((ISetting)(this.m_markerYScpiArray)).Key = NameStrings.MarkerYScpi;
            ((ISetting)(this.m_markerYScpiArray)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;
            ((IParameterArray)(this.m_markerYScpiArray)).Size = StripChartMeasurement.MARKER_NUM;

            for (int i = 0; i < StripChartMeasurement.MARKER_NUM; ++i)
            {
                ((IFloatingPointParameter<double>)(this.m_markerYScpiArray[i])).NanAllowed = true;
                ((IAmplitudeBaseParameter)(this.m_markerYScpiArray[i])).AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                ((IAmplitudeBaseParameter)(this.m_markerYScpiArray[i])).Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
                ((ISetting)(this.m_markerYScpiArray[i])).Key = NameStrings.MarkerYScpi;
                ((IDataObject)(this.m_markerYScpiArray[i])).DisplayName = Application.ResourceCatalog.SoftpanelResources.RefValue;
                ((IFloatingPointParameter<double>)(this.m_markerYScpiArray[i])).Accuracy = AccuracyFactory.Fixed(10);
                ((IDataObject)(this.m_markerYScpiArray[i])).FormatString = "{0:A5} dBm";
                ((IDataObject)(this.m_markerYScpiArray[i])).AllowReentrantCalls = true;
                ((IParameter<double>)(this.m_markerYScpiArray[i])).Value = ((IParameterArray<double>)(this.m_markerYScpiArray)).DefaultValue = 0.0;
            }

            m_markerIntTraceArray = new IntParameterArray();
            ((IScpiFactoryObject)(this.m_markerIntTraceArray)).CustomerVisible = true;
            ((IParameterArray<int>)(this.m_markerIntTraceArray)).DefaultValue = 1;
            ((IScpiFactoryObject)(this.m_markerIntTraceArray)).DisabledErrorMessage = "";
            ((ISetting)(this.m_markerIntTraceArray)).Key = "m_markerIntTraceArray"; // Match V1
            ((ISetting)(this.m_markerIntTraceArray)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;
            ((IParameterArray)(this.m_markerIntTraceArray)).Size = c_NumberOfMarkers;
            ((ISetting)(this.m_markerIntTraceArray)).Key = NameStrings.MarkerIntTraceArray;
            ((ISetting)(this.m_markerIntTraceArray)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;

            //Use Trace index instead of enum
            ScpiTable.Remove(m_markerTraceArray);
            SetScpiCommand(m_markerIntTraceArray, "CALCulate:" + m_scpiNode + ":MARKer<" + c_NumberOfMarkers + ">:TRACe");

            for (int index = 0; index < m_markerIntTraceArray.Size; index++)
            {
                ((ISetting)(this.m_markerIntTraceArray[index])).Key = Convert.ToString(index);
                ((IParameter<int>)(this.m_markerIntTraceArray[index])).DefaultValue = Convert.ToInt32(1);
                ((INumericParameter<int>)(this.m_markerIntTraceArray[index])).MaxValue = StripChartMeasurement.TRACE_NUM;
                ((INumericParameter<int>)(this.m_markerIntTraceArray[index])).MinValue = 1;
                ((INumericParameter)(this.m_markerIntTraceArray[index])).StepProvider = new LinearSequenceProvider(1);
                ((INumericParameter)(this.m_markerIntTraceArray[index])).RpgProvider = new LinearSequenceProvider(1);

            }
        }

        /// <summary>
        /// Overwrites the keys set during initialization with NameStrings names and leaves
        /// continuous peak search out of save/recall. It also attaches knob and step providers to
        /// each base X marker parameter.
        /// </summary>
        private void ConfigureComponent(StripChartMarkerDataHandler dataHandler, IDataDictionary data)
        {
            // sch
            ((ISetting)(this.m_isAnyMarkerOn)).Key = NameStrings.IsAnyMarkerOn;
            ((ISetting)(this.m_isAnyMarkerOn)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;


            ((ISetting)(this.m_isMarkerFctnOnArray)).Key = NameStrings.IsMarkerFctnOnArray;
            ((ISetting)(this.m_isMarkerFctnOnArray)).SaveRecallType = SaveRecallType.Settings | SaveRecallType.FactoryPresetApply;

            ((ISetting)(this.m_ContinuousPeakSearch)).Key = NameStrings.ContinuousPeakSearch;
            ((ISetting)(this.m_ContinuousPeakSearch)).SaveRecallType = SaveRecallType.None;

            // Index i runs 0..11 while marker numbers run 1..12. Each provider gets i, but
            // GetNextValue reads SelectedMarker from the data dictionary instead.
            for (int i = 0; i < c_NumberOfMarkers; ++i)
            {
                ((IParameter<bool>)(this.m_ContinuousPeakSearch[i])).DefaultValue = false;
                ((IParameter<bool>)(this.m_ContinuousPeakSearch[i])).Value = false;

                // this is done because the for loop for the X/Y markers run from 0 to 11 whereas the real markers, 1 to 12
                ((INumericParameter)(this.m_markerXArray[i])).RpgProvider = new MarkerXRpgProvider(m_schMeas, i, m_markerDataHnadler, data);
                ((INumericParameter)(this.m_markerXArray[i])).StepProvider = new MarkerXStepProvider(m_schMeas, i, m_markerDataHnadler, data);
            }
        }

        /// <summary>
        /// Call after the SCPI tree exists. It replaces MARKer:Y with a query-only node and
        /// MARKer:X with a command and query. It then adds X:POSition under the new X node.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            // Looks up ":CALCulate:<node>:MARKer"; every child added below hangs off this node.
            ScpiNode markerNode = tree.FindNode(":CALCulate:" + m_scpiNode+":MARKer");
            ScpiNode yNode = markerNode.FindChild("Y");
            if (markerNode != null)
            {
                // Removes the existing Y child so the AddChild below does not leave two Y nodes.
                markerNode.DeleteGrandchild(yNode);
            }

            // Each action receives this suffix, so handlers get the marker number as written in
            // the command, for example 3 for MARKer3.
            NumericSuffixDataElement markerNumericSuffix = markerNode.NumericSuffix;

            //Y is the value of the marker
            
            DoubleDataElement yDde = new DoubleDataElement(0,AccuracyFactory.Fixed(20));
            DecimalNumericParameter yParam = new DecimalNumericParameter(yDde);                     
            // A Y query calls QueryScpiY with the suffix and returns the result through yDde at 20
            // fixed digits.
            var readyAction = new QueryUIAction(new double_Delegate_int(QueryScpiY), yDde, markerNumericSuffix);                        
            // The command slot is null, so Y can only be queried over SCPI, never set.
            ScpiQuery newQueryCommand = new ScpiQuery(null, readyAction, yParam);
            markerNode.AddChild("Y", null, newQueryCommand);

            ScpiNode xNode = markerNode.FindChild("X");
            if (markerNode != null)
            {
                markerNode.DeleteGrandchild(xNode);
            }

            // X is a time in seconds limited to -1200..0, so marker X positions are never
            // positive.
            TimeDataElement xXxiDde = new TimeDataElement(0, AccuracyFactory.Fixed(15), -1200, 0);
            DecimalNumericParameter xXssiParam = new DecimalNumericParameter(xXxiDde);
            // Setting X routes the value and suffix to InputMarkerX.
            var alignDataAction = new CommandUIAction(new Delegate_int_double(InputMarkerX), null, markerNumericSuffix, xXxiDde);
            ScpiCommand alignDataCommand = new ScpiCommand(xXssiParam, alignDataAction);

            readyAction = new QueryUIAction(new double_Delegate_int(QueryMarkerX), xXxiDde, markerNumericSuffix);
            newQueryCommand = new ScpiQuery(null, readyAction, xXssiParam);            
            markerNode.AddChild("X", alignDataCommand, newQueryCommand);

            //:CALCulate:<node>:MARKer<1>:X:POSition            
            DoubleDataElement xxPositionDde = new DoubleDataElement(0, AccuracyFactory.Fixed(20), 0, 40000);
            // Position value limited to 0..40000, written to and read from the base X index array.
            DecimalNumericParameter xxPositionParam = new DecimalNumericParameter(xxPositionDde);
            alignDataAction = new CommandUIAction(new Delegate_int_double(InputMarkerXPosition), null, markerNumericSuffix, xxPositionDde);
            alignDataCommand = new ScpiCommand(xxPositionParam, alignDataAction);
            
            readyAction = new QueryUIAction(new double_Delegate_int(QueryMarkerXPosition), xxPositionDde, markerNumericSuffix);
            newQueryCommand = new ScpiQuery(null, readyAction, xxPositionParam);
            // Fetches X again because the X node added above replaced the earlier one; POSition
            // must sit under the new node.
            ScpiNode xNode2 = markerNode.FindChild("X");
            xNode2.AddChild("POSition", alignDataCommand, newQueryCommand);
        }

        /// <summary>
        /// Converts the suffix to an index, so MARKer3:Y? reads index 2. The marker type chooses
        /// the source: a unit-converted SCPI Y for traced markers, the raw base Y for untraced
        /// ones, and NaN for function or any other type.
        /// </summary>
        private double QueryScpiY(int index)
        {
            IAmplitudeUnitParameter unit = m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            AntennaAmplitudeUnit yUnit = default(AntennaAmplitudeUnit);
            // The Y-axis unit is read on every query, so a changed unit applies to the next
            // reading.
            yUnit = unit.Value; 
            int curIndex = index - 1;

            switch (m_markerDataHnadler.GetMarkerType(curIndex))
            {
                case MarkerType.MarkerTrace:
                    return (double)m_markerYScpiArray[curIndex].GetValue(yUnit);
                case MarkerType.MarkerUntraced:
                    return ((ExtendedDoubleParameter)this.m_markerYArray[curIndex]).Value;
                case MarkerType.MarkerFunction:
                    return double.NaN;
                default:
                    return double.NaN;
            }
        }

        /// <summary>
        /// Writes X for marker number index into slot index-1; MARKer1:X sets slot 0.
        /// </summary>
        private void InputMarkerX(int index, double val)
        {
            int curIndex = index - 1;
            m_markerXArray[curIndex].Value = val;
        }
        private double QueryMarkerX(int index)
        {
            int curIndex = index - 1;
            return (double)m_markerXArray[curIndex].Value;
        }
        /// <summary>
        /// Same 1-based to 0-based mapping as InputMarkerX, but it targets the position array.
        /// </summary>
        private void InputMarkerXPosition(int index, double val)
        {
            int curIndex = index - 1;
            m_markerXIndexArray[curIndex].Value = val;
        }
        private double QueryMarkerXPosition(int index)
        {
            int curIndex = index - 1;
            return (double)m_markerXIndexArray[curIndex].Value;
        }


        /// <summary>
        /// Signature of the all-off callback, which is bound to the marker handler's MarkerAllOff.
        /// </summary>
        public delegate void ImmediateActionDelegate();        
        private delegate void Delegate_int_double(int markerNum, double val);
        private delegate double double_Delegate_int(int markerNum);

    }


    /// <summary>
    /// Supplies step-key moves for marker X. It reads the selected marker and current time settings
    /// from the data dictionary on each call.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_data;
        int m_markerIndex;

        ITimeParameter m_xScalePerDiv;
        ITimeParameter m_schMaxDuration;
        IDoubleParameterArray m_markerAbsXArray; // the "absolute" X value (in seconds)
        IDoubleParameterArray m_markerXArray; // This is the measurement X-axis position (in seconds)
        StripChartMeasurement m_stripChartMeas;
        StripChartMarkerDataHandler m_markerDataHandler;
        private ITimeParameter m_measTime;
        

        public MarkerXStepProvider(IMeasurement theMeas, int index, StripChartMarkerDataHandler markerDataHandler, IDataDictionary state)
        {
            m_stripChartMeas = (StripChartMeasurement)theMeas;
            m_markerIndex = index;
            m_markerDataHandler = markerDataHandler;
            m_data = state;
        }


        /// <summary>
        /// Only the sign of stepCount matters. The step is the larger of the X scale per division
        /// and the measurement time. Example: scale 10 s, time 1 s, traced marker at -5 s, one step
        /// up gives 5, which is clamped to 0.
        /// </summary>
        public Double GetNextValue(double curVal, int stepCount)
        {
            double autoX = 0;
            double horizAxisScale = 0;
            // Values are fetched on every call, so changes to scale or duration take effect
            // without rebuilding the provider.
            m_xScalePerDiv = m_data[NameStrings.XScalePerDiv] as ITimeParameter;
            m_schMaxDuration = m_data[NameStrings.SchMaxDuration] as ITimeParameter;
            m_measTime = m_data[BriroDor.Names.MeasTime] as ITimeParameter;
            if (m_xScalePerDiv.Value > m_measTime.Value)
            {
                horizAxisScale = m_xScalePerDiv.Value;
            }
            else
            {
                horizAxisScale = m_measTime.Value;
            }
            // The selected marker is 1-based; the next line converts it to an array index.
            int selectedMarker = ((IIntParameter)m_data["SelectedMarker"]).Value;

            int curIndex = selectedMarker - 1;
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXArray = m_data["MarkerXValue"] as IDoubleParameterArray;
            // A traced marker starts from MarkerAbsX and is clamped to [-SchMaxDuration, 0]. An
            // untraced marker starts from MarkerXValue and is not clamped. Any other type returns
            // 0.
            if (m_markerDataHandler.GetMarkerType(curIndex).Equals(MarkerType.MarkerTrace))
            {
                double xVal = m_markerAbsXArray[curIndex].Value;
                if (stepCount > 0)
                {
                    autoX = xVal + horizAxisScale;
                }
                else
                {
                    autoX = xVal - horizAxisScale;
                }
                if (autoX > 0)
                {
                    autoX = 0;
                }
                else if (autoX < -m_schMaxDuration.Value)
                {
                    autoX = -m_schMaxDuration.Value;
                }
            }
            else if (m_markerDataHandler.GetMarkerType(curIndex).Equals(MarkerType.MarkerUntraced))
            {
                double xVal = m_markerXArray[curIndex].Value;
                if (stepCount > 0)
                {
                    autoX = xVal + horizAxisScale;
                }
                else
                {
                    autoX = xVal - horizAxisScale;
                }
            }
            return autoX;
        }
    }

    /// <summary>
    /// Supplies knob (RPG) moves for marker X, scaling each tick by the measurement time.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        IDataDictionary m_data;
        IDoubleParameterArray m_markerAbsXArray; // the "absolute" X value of (in seconds)
        IDoubleParameterArray m_markerXArray; // This is the measurement X-axis position (in seconds)        
        ITimeParameter m_schMaxDuration;
        StripChartMeasurement m_stripChartMeas;
        StripChartMarkerDataHandler m_markerDataHandler;
        int m_markerIndex;
        private ITimeParameter m_measTime;

        

        public MarkerXRpgProvider(IMeasurement theMeas, int index, StripChartMarkerDataHandler markerDataHandler, IDataDictionary state)
        {
            m_stripChartMeas = (StripChartMeasurement)theMeas;
            m_markerIndex = index;
            m_markerDataHandler = markerDataHandler;
            m_data = state;
        }


        /// <summary>
        /// Example for a traced marker: curVal -10 s, time 0.5 s, 3 ticks gives -8.5 s, then the
        /// result is clamped to [-SchMaxDuration, 0]. An untraced marker starts from MarkerXValue
        /// instead of curVal and is not clamped. Any other type returns 0.
        /// </summary>
        public Double GetNextValue(double curVal, int rpgTicks)
        {
            double autoX = 0;

            m_measTime = m_data[BriroDor.Names.MeasTime] as ITimeParameter;
            m_schMaxDuration = m_data[NameStrings.SchMaxDuration] as ITimeParameter;
            m_markerAbsXArray = m_data.SafeGet<IDoubleParameterArray>("MarkerAbsX");
            m_markerXArray = m_data["MarkerXValue"] as IDoubleParameterArray;
            int selectedMarker = ((IIntParameter)m_data["SelectedMarker"]).Value;
            int curIndex = selectedMarker - 1;
            if (m_markerDataHandler.GetMarkerType(curIndex).Equals(MarkerType.MarkerTrace))
            {
                double xVal = m_markerAbsXArray[curIndex].Value;
                autoX = curVal + rpgTicks * m_measTime.Value;
                if (autoX > 0)
                {
                    autoX = 0;
                }
                else if (autoX < -m_schMaxDuration.Value)
                {
                    autoX = -m_schMaxDuration.Value;
                }
            }
            else if (m_markerDataHandler.GetMarkerType(curIndex).Equals(MarkerType.MarkerUntraced))
            {
                double xVal = m_markerXArray[curIndex].Value;
                autoX = xVal + rpgTicks * m_measTime.Value;
            }
            return autoX;
        }
    }



    /// <summary>
    /// Provides the marker delta-to-span action for the strip chart.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("")]
    public class MarkerToStateFactory : StateFactoryBase
    {
        StripChartMeasurement m_meas;
        ScpiExtender m_scpiExtender;        
        IDataDictionary m_data;

        ImmediateAction m_markerDeltaToSpan;        

        /// <summary>
        /// The action is an array with the marker suffix as its integer argument, defaulting to 1.
        /// It is published as "Mkr∆→Span" and its disabled message comes from EMIReceiver
        /// resources.
        /// </summary>
        public MarkerToStateFactory(StripChartMeasurement meas, IDataDictionary data, string measNode, ScpiExtender scpiExtender)
            : base("MarkerToStateFactory")
        {
            IntDataElement markerSuffixIndexDDE = new IntDataElement(1);
            m_meas = meas;
            m_data = data;
            m_scpiExtender = scpiExtender;
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resourceManager = factory.GetResourceManager("EMIReceiver");

            m_markerDeltaToSpan = new ImmediateAction();
            m_markerDeltaToSpan.IsArray = true;
            m_markerDeltaToSpan.MethodParameters = new DataElement[] { markerSuffixIndexDDE };
            data.Add("Mkr∆→Span", m_markerDeltaToSpan);            
            m_markerDeltaToSpan.CallbackDelegate = new MarkerDeltaToSpanDelegate(this.MkrDeltaToSpan);

            scpiExtender.SetImmediateActionCommand(m_markerDeltaToSpan, "CALCulate:" + measNode + ":MARKer<" + StripChartMeasurement.MARKER_NUM.ToString() + ">[:SET]:DELTa:SPAN");
            
            ((ScpiFactoryObject)(this.m_markerDeltaToSpan)).DisabledErrorMessage = resourceManager.GetMessage("EMIReceiver.RequireDeltaMkr");
        }

        public delegate void MarkerDeltaToSpanDelegate(int selectedMarker);

        /// <summary>
        /// The handler's MarkerDeltaToSpan runs only after CheckSelectMrkDelta accepts the marker;
        /// otherwise nothing changes.
        /// </summary>
        public void MkrDeltaToSpan(int selectedMarker)
        {
            bool succeed = CheckSelectMrkDelta(selectedMarker);
            if (succeed == true)
            {
                m_meas.MarkerDataHandler.MarkerDeltaToSpan(selectedMarker);
            }
        }

        /// <summary>
        /// Sets the action's Enabled flag to match deltaMkr.
        /// </summary>
        public void UpdateEnable(bool deltaMkr)
        {
            if (deltaMkr)
            {
                this.m_markerDeltaToSpan.Enabled = true;
            }
            else
            {
                this.m_markerDeltaToSpan.Enabled = false;
            }
        }

        /// <summary>
        /// Takes a 1-based marker number. Any type other than untraced fails and posts a
        /// SettingsConflict error when a message service exists; an untraced marker passes.
        /// </summary>
        private bool CheckSelectMrkDelta(int selectedMarker)
        {
            bool succeed = false;
            IMessageService theMessageService = InstrumentServiceProvider.GetService<IMessageService>();
            ISAResourceManagerFactory factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            ISAResourceManager resourceManager = factory.GetResourceManager("EMIReceiver");
            if (m_meas.MarkerDataHandler.GetMarkerType(selectedMarker - 1) != MarkerType.MarkerUntraced)
            {
                succeed = false;
                if (theMessageService != null)
                    theMessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, resourceManager.GetMessage("EMIReceiver.RequireDeltaMkr"));
            }
            else
            {
                succeed = true;
            }
            return succeed;
        }       
    }
}
