/*
 * Builds the disturbance analyzer's marker parameters for twelve markers on top of
 * CommonMarkerStateFactory and connects them to SCPI. The constructor stores the measurement, SCPI
 * node name, data dictionary and marker data handler, then runs InitializeComponent to create
 * parameters and ConfigureComponent to rename keys and install X stepping providers. ConnectScpi
 * later replaces the MARKer Y and X entries in a SCPI tree with handlers that map the one-based
 * marker suffix onto zero-based array slots.
 */
using System.Collections.Generic;
using BriroDor.Application;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api;
using BriroDor.Application.ResourceCatalog;
using BriroDor.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    [DesignerCategory("")]
    public class MarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// The base class receives the SCPI node, the marker count of 12, two parameter array
        /// types, Trace1 as the default marker trace and the data handler.
        /// </summary>
        public MarkerStateFactory(IMeasurement theMeas, string scpiNode, DanMarkerDataHandler dataHandler, IDataDictionary data) : base(scpiNode, MarkerStateFactory.c_NumberOfMarkers, typeof(ExtendedDoubleParameterArray), typeof(ExtendedTimeParameterArray), MarkerTraceEnum.Trace1, dataHandler)
        {
            m_danMeas = (DanMeasurement)theMeas;
            m_scpiNode = scpiNode;
            m_data = data;
            m_markerDataHnadler = dataHandler;
            // Fields are assigned first because InitializeComponent reads m_data and m_danMeas,
            // and ConfigureComponent must follow it because it overwrites keys set there.
            this.InitializeComponent();
            this.ConfigureComponent(data);
        }

        #region InitializeComponent
        /// <summary>
        /// Creates the marker parameters. Marker Abs Y entries get one-based names, so element 0 is
        /// keyed "Marker 1Abs Y". The all-off action calls MarkerAllOff on the measurement's marker
        /// data handler, is published in the data dictionary as AllOffAction and bound to
        /// MARKer&lt;&gt;:AOFF. Each SCPI Y slot takes its unit and impedance from the data
        /// dictionary and starts at 0. The integer trace array, limited to 1 through TRACE_NUM,
        /// takes the TRACe command after the base trace array is removed from the SCPI table.
        /// </summary>
        private void InitializeComponent()
        {
            m_isAnyMarkerOn = new BooleanParameter();
            m_isMarkerFctnOnArray = new BooleanParameterArray();
            m_ContinuousPeakSearch = new BooleanParameterArray();
            m_markerAbsY = new MarkerYParameterArray();

            // 
            // m_isAnyMarkerOn
            // 
            this.m_isAnyMarkerOn.CustomerVisible = true;
            this.m_isAnyMarkerOn.DisabledErrorMessage = "";
            this.m_isAnyMarkerOn.DisplayName = "";
            this.m_isAnyMarkerOn.FormatProvider = null;
            this.m_isAnyMarkerOn.FormattedValue = "Off";
            this.m_isAnyMarkerOn.Key = "m_isAnyMarkerOn";
            this.m_isAnyMarkerOn.SaveRecallType = Data.SaveRecallTypes.Auto;
            base._scpiExtender.SetScpiCommand(this.m_isAnyMarkerOn, null);
            base._scpiExtender.SetScpiQuery(this.m_isAnyMarkerOn, null);
            this.m_isAnyMarkerOn.Value = false;
            this.m_isAnyMarkerOn.WrapAround = true;
            // 
            // m_isMarkerFctnOnArray
            // 
            base._scpiExtender.SetArrayScpiCommand(this.m_isMarkerFctnOnArray, null, false);
            base._scpiExtender.SetArrayScpiQuery(this.m_isMarkerFctnOnArray, null, false);
            this.m_isMarkerFctnOnArray.CustomerVisible = true;
            this.m_isMarkerFctnOnArray.DefaultValue = false;
            this.m_isMarkerFctnOnArray.DisabledErrorMessage = "";
            this.m_isMarkerFctnOnArray.Key = "m_isMarkerFctnOnArray";
            this.m_isMarkerFctnOnArray.SaveRecallType = Data.SaveRecallTypes.Auto;
            this.m_isMarkerFctnOnArray.Size = 12;
            // 
            // m_ContinuousPeakSearch
            // 
            base._scpiExtender.SetArrayScpiCommand(this.m_ContinuousPeakSearch, null, false);
            base._scpiExtender.SetArrayScpiQuery(this.m_ContinuousPeakSearch, null, false);
            this.m_ContinuousPeakSearch.CustomerVisible = true;
            this.m_ContinuousPeakSearch.DefaultValue = false;
            this.m_ContinuousPeakSearch.DisabledErrorMessage = "";
            this.m_ContinuousPeakSearch.Key = "m_ContinuousPeakSearch";
            this.m_ContinuousPeakSearch.SaveRecallType = Data.SaveRecallTypes.Auto;
            this.m_ContinuousPeakSearch.Size = 12;
            //
            // m_markerAbsY
            //
            this.m_markerAbsY.Size = DanMeasurement.MARKER_NUM;
            this.m_markerAbsY.Key = "MarkerY";
            for (int i = 0; i < DanMeasurement.MARKER_NUM; i++)
            {
                this.m_markerAbsY[i].Key = "Marker " + (i + 1).ToString() + "Abs Y";
                this.m_markerAbsY[i].DisplayName = "Marker " + (i + 1).ToString();
                this.m_markerAbsY[i].FormatString = "{0:F3} dBm";
                this.m_markerAbsY[i].NanAllowed = true;
                this.m_markerAbsY[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            }

            // 
            // m_allMarkersOff
            // 
            m_allMarkersOff = new ImmediateAction();
            this.m_allMarkersOff.CustomerVisible = true;
            this.m_allMarkersOff.DisabledErrorMessage = "";
            this.m_allMarkersOff.IsArray = true;
            this.m_allMarkersOff.MethodParameters = null;
            this.m_allMarkersOff.ScpiParameters = null;
            this.m_allMarkersOff.CallbackDelegate = new MarkerStateFactory.ImmediateActionDelegate(m_danMeas.MarkerDataHandler.MarkerAllOff);
            m_data.Add("AllOffAction", m_allMarkersOff);
            base.SetScpiCommand(this.m_allMarkersOff, ":CALCulate:" + this.m_scpiNode + ":MARKer<>:AOFF");

            m_markerYScpiArray = new AmplitudeParameterArray();
            m_markerYScpiArray.Key = NameStrings.MarkerYScpi;
            m_markerYScpiArray.SaveRecallType = SaveRecallTypes.Auto;
            m_markerYScpiArray.Size = c_NumberOfMarkers;
            for (int i = 0; i < 12; i++)
            {
                m_markerYScpiArray[i].NanAllowed = true;
                m_markerYScpiArray[i].AmplitudeUnit = m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
                m_markerYScpiArray[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
                m_markerYScpiArray[i].DisplayName = SoftpanelResources.RefValue;
                m_markerYScpiArray[i].Accuracy = (Accuracy)AccuracyFactory.Fixed(10);
                m_markerYScpiArray[i].FormatString = "{0:A5} dBm";
                m_markerYScpiArray[i].AllowReentrantCalls = true;
                m_markerYScpiArray[i].Value = m_markerYScpiArray.DefaultValue = 0;
            }

            m_markerIntTraceArray = new IntParameterArray();
            this.m_markerIntTraceArray.CustomerVisible = true;
            this.m_markerIntTraceArray.DefaultValue = 1;
            this.m_markerIntTraceArray.DisabledErrorMessage = "";
            this.m_markerIntTraceArray.Key = "m_markerIntTraceArray";
            this.m_markerIntTraceArray.SaveRecallType = Data.SaveRecallTypes.Auto;
            this.m_markerIntTraceArray.Size = c_NumberOfMarkers;
            this.m_markerIntTraceArray.Key = BriroDor.Measurements.DisturbanceAnalyzer.NameStrings.MarkerIntTraceArray;
            this.m_markerIntTraceArray.SaveRecallType = SaveRecallTypes.Auto;
            this.ScpiTable.Remove(this.m_markerTraceArray);
            base.SetScpiCommand(this.m_markerIntTraceArray, "CALCulate:" + this.m_scpiNode + ":MARKer<" + c_NumberOfMarkers.ToString() + ">:TRACe", false);
            for (int i = 0; i < this.m_markerIntTraceArray.Size; i++)
            {
                this.m_markerIntTraceArray[i].Key = i.ToString();
                this.m_markerIntTraceArray[i].DefaultValue = 1;
                this.m_markerIntTraceArray[i].MaxValue = DanMeasurement.TRACE_NUM;
                this.m_markerIntTraceArray[i].MinValue = 1;
                this.m_markerIntTraceArray[i].StepProvider = new LinearSequenceProvider(1.0);
                this.m_markerIntTraceArray[i].RpgProvider = new LinearSequenceProvider(1.0);
            }
        }
        #endregion

        #region ConfigureComponent
        /// <summary>
        /// Replaces the temporary keys of the three flag parameters with NameStrings keys and
        /// switches ContinuousPeakSearch from automatic saving to recall only.
        /// </summary>
        private void ConfigureComponent(IDataDictionary data)
        {
            this.m_isAnyMarkerOn.Key = NameStrings.IsAnyMarkerOn;
            this.m_isAnyMarkerOn.SaveRecallType = SaveRecallTypes.Auto;
            this.m_isMarkerFctnOnArray.Key = NameStrings.IsMarkerFctnOnArray;
            this.m_isMarkerFctnOnArray.SaveRecallType = SaveRecallTypes.Auto;
            this.m_ContinuousPeakSearch.Key = NameStrings.ContinuousPeakSearch;
            this.m_ContinuousPeakSearch.SaveRecallType = SaveRecallTypes.Recall;

            // Each marker starts with continuous peak search off, and its X parameter gets knob
            // and step providers bound to its index, so stepping goes through MarkerXStepProvider.
            for (int i = 0; i < c_NumberOfMarkers; i++)
            {
                this.m_ContinuousPeakSearch[i].DefaultValue = false;
                this.m_ContinuousPeakSearch[i].Value = false;
                this.m_markerXArray[i].RpgProvider = new MarkerXRpgProvider(this.m_danMeas, i, this.m_markerDataHnadler, data);
                this.m_markerXArray[i].StepProvider = new MarkerXStepProvider(this.m_danMeas, i, this.m_markerDataHnadler, data);
            }
        }
        #endregion

        #region ConnectScpi
        /// <summary>
        /// The tree must already hold the :CALCulate:&lt;node&gt;:MARKer node, which every later
        /// step dereferences, and the shared numeric suffix hands the marker number to each
        /// handler.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode scpiNode = tree.FindNode(":CALCulate:" + this.m_scpiNode + ":MARKer");
            // The existing Y child is looked up and passed to DeleteGrandchild before a query-only
            // Y is added in its place.
            ScpiNode child = scpiNode.FindChild("Y");
            if (scpiNode != null)
            {
                scpiNode.DeleteGrandchild(child);
            }
            NumericSuffixDataElement numericSuffix = scpiNode.NumericSuffix;
            DoubleDataElement doubleDataElement = new DoubleDataElement(0.0, (Accuracy)AccuracyFactory.Fixed(20));
            DecimalNumericParameter parameter = new DecimalNumericParameter(doubleDataElement);
            QueryUIAction action = new QueryUIAction(new double_Delegate_int(this.QueryScpiY), doubleDataElement, new IScpiSetting[]
            {
                numericSuffix
            });
            ScpiQuery query = new ScpiQuery(null, action, new ScpiParameter[]
            {
                parameter
            });
            scpiNode.AddChild("Y", null, query);
            ScpiNode child2 = scpiNode.FindChild("X");
            if (scpiNode != null)
            {
                scpiNode.DeleteGrandchild(child2);
            }
            // Marker X in time accepts 0 through 7200, and one element carries both the argument
            // to InputMarkerX and the reply from QueryMarkerX.
            TimeDataElement timeDataElement = new TimeDataElement(0.0, (Accuracy)AccuracyFactory.Fixed(15), 0, 7200);
            DecimalNumericParameter parameter2 = new DecimalNumericParameter(timeDataElement);
            CommandUIAction action2 = new CommandUIAction(new Delegate_int_double(this.InputMarkerX), null, new IScpiSetting[]
            {
                numericSuffix,
                timeDataElement
            });
            ScpiCommand command = new ScpiCommand(new ScpiParameter[]
            {
                parameter2
            }, action2);
            action = new QueryUIAction(new double_Delegate_int(this.QueryMarkerX), timeDataElement, new IScpiSetting[]
            {
                numericSuffix
            });
            query = new ScpiQuery(null, action, new ScpiParameter[]
            {
                parameter2
            });
            scpiNode.AddChild("X", command, query);
            // X:POSition accepts 0 through 40000 and writes the marker X index array instead of
            // the time value.
            DoubleDataElement doubleDataElement2 = new DoubleDataElement(0.0, (Accuracy)AccuracyFactory.Fixed(20), 0, 40000);
            DecimalNumericParameter parameter3 = new DecimalNumericParameter(doubleDataElement2);
            action2 = new CommandUIAction(new Delegate_int_double(this.InputMarkerXPosition), null, new IScpiSetting[]
            {
                numericSuffix,
                doubleDataElement2
            });
            command = new ScpiCommand(new ScpiParameter[]
            {
                parameter3
            }, action2);
            action = new QueryUIAction(new double_Delegate_int(this.QueryMarkerXPosition), doubleDataElement2, new IScpiSetting[]
            {
                numericSuffix
            });
            query = new ScpiQuery(null, action, new ScpiParameter[]
            {
                parameter3
            });
            // POSition is attached under the X node added just above, so this lookup has to follow
            // that AddChild.
            ScpiNode child3 = scpiNode.FindChild("X");
            child3.AddChild("POSition", command, query);
        }
        #endregion

        #region SCPI methods
        /// <summary>
        /// Converts the one-based suffix to a slot, so MARK3:Y? reads slot 2. Peak markers return
        /// their stored SCPI Y converted to the current Y axis unit, Absolute markers return the
        /// marker Y value as stored, and Band or any other type returns NaN.
        /// </summary>
        private double QueryScpiY(int index)
        {
            IAmplitudeUnitParameter yUnitPara = m_data.SafeGet<IAmplitudeUnitParameter>(NameStrings.YAxisUnit);
            AntennaAmplitudeUnit yUnit = AntennaAmplitudeUnit.dBm;
            yUnit = yUnitPara.Value;
            int i = index - 1;

            switch (m_markerDataHnadler.GetMarkerType(i))
            {
                case MarkerType.Peak: //For Peak type, y is the last scan max peak value in the report data.
                    return (double)m_markerYScpiArray[i].GetValue(yUnit);
                case MarkerType.Absolute: //For Absolute type, y is the last scan dB value.
                    return (double)m_markerYArray[i].Value;
                case MarkerType.Band: //For Interval marker, the Y is a number but no meaning.
                    return double.NaN;
                default:
                    return double.NaN;
            }
        }

        private void InputMarkerX(int index, double val)
        {
            // Suffix 1 maps to slot 0 of the base class's marker X array; the three handlers below
            // use the same offset.
            int markerNum = index - 1;
            m_markerXArray[markerNum].Value = val;
        }

        private double QueryMarkerX(int index)
        {
            int markerNum = index - 1;
            return (double)m_markerXArray[markerNum].Value;
        }

        private void InputMarkerXPosition(int index, double val)
        {
            int markerNum = index - 1;
            m_markerXIndexArray[markerNum].Value = val;
        }

        private double QueryMarkerXPosition(int index)
        {
            int markerNum = index - 1;
            return (double)m_markerXIndexArray[markerNum].Value;
        }
        #endregion

        /// <summary>
        /// Shared count used by the base class, the SCPI Y and trace arrays and the provider loop
        /// in ConfigureComponent.
        /// </summary>
        public static readonly int c_NumberOfMarkers = 12;

        private IBooleanParameter m_isAnyMarkerOn;

        private IBooleanParameterArray m_isMarkerFctnOnArray;
        
        private IBooleanParameterArray m_ContinuousPeakSearch;

        private DanMeasurement m_danMeas;

        private IMarkerYParameterArray m_markerAbsY;

        private IAmplitudeParameterArray m_markerYScpiArray;

        private IIntParameterArray m_markerIntTraceArray;

        private ImmediateAction m_allMarkersOff;

        private string m_scpiNode;

        private IDataDictionary m_data;

        private DanMarkerDataHandler m_markerDataHnadler;

        #region delegate
        private delegate void Delegate_int_double(int markerNum, double val);

        public delegate void ImmediateActionDelegate();

        private delegate double double_Delegate_int(int markerNum);
        #endregion
    }
}
