/*
 * Builds the marker parameters and marker actions for the monitor spectrum measurement on top of
 * the common marker factory, and connects them to SCPI. The constructor keeps the measurement,
 * dictionary, handler and node string, then creates arrays and immediate actions whose callbacks
 * go to the MarkerDataHandler. It then moves the trace SCPI binding from the base trace array to
 * an integer trace array. ConnectScpi is called separately with the SCPI tree. It replaces the
 * marker Y branch and adds X and X:POSition, whose handlers turn the 1-based marker suffix into a
 * 0-based array index.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using IDataElement = Keysight.Ccl.Api.UI.DataElement;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.AppCommon;
using BriroDor.Measurements.MarkerDepInfos;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;

namespace BriroDor.Measurements.IFMonitorSpectrum
{ 
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerStateFactory : CommonMarkerStateFactory
    {
        #region Delegate/Helper Classes

        /// <summary>
        /// Signature of the SCPI command callbacks SetMarkerX and SetMarkerXPosition: marker suffix
        /// and the parsed value.
        /// </summary>
        public delegate void Delegate_int_double(int markerNum, double val);
        /// <summary>
        /// Signature of the search and marker-to-center callbacks; each action receives the marker
        /// number.
        /// </summary>
        public delegate void ImmediateActionDelegate_Int(int markerNum);
        /// <summary>
        /// Signature of the SCPI query callbacks, which return the value for one marker suffix.
        /// </summary>
        public delegate double double_Delegate_int(int markerNum);

        private MonitorSpectrumMeasurement m_meas;
        private IDataDictionary m_data;
        private string m_measNode;
        private MarkerDataHandler m_markerDataHandler;
        private IImpedanceParameter m_impedance;
        /// <summary>
        /// Absolute Y per marker, shown with three decimals in dBm.
        /// </summary>
        private IMarkerYParameterArray m_markerAbsY;
        private IDoubleParameterArray m_markerXRbwxArray;
        /// <summary>
        /// Staging array that QueryScpiY uses to convert a Normal marker's Y into the current Y
        /// axis unit.
        /// </summary>
        private IAmplitudeParameterArray m_markerYScpiArray;
        /// <summary>
        /// Integer trace selection per marker, bounded 1 to 6, which takes over the :TRACe SCPI
        /// binding from the base trace array.
        /// </summary>
        private IIntParameterArray m_markerIntTraceArray;
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerToCF;
        private ImmediateAction m_deltaMarkerMax;
        private ImmediateAction m_deltaMarkerNextLower;
        private ImmediateAction m_deltaMarkerNextLeft;
        private ImmediateAction m_deltaMarkerNextRight;
        private ImmediateAction m_deltaMarkerMin;

        #endregion //Delegate/Helper Classes

        #region Constructor

        /// <summary>
        /// The base receives the node, the marker count, the X array types, Trace1 as the default
        /// trace and the handler, so the base arrays exist before InitializeDataObjects touches
        /// m_markerXArray.
        /// </summary>
        public MarkerStateFactory(IMeasurement theMeas, IDataDictionary data, MarkerDataHandler handler, string measNode)
            : base(measNode, MonitorSpectrumMeasurement.MARKER_NUM, typeof(ExtendedDoubleParameterArray), typeof(ExtendedFrequencyParameterArray), MarkerTraceEnum.Trace1, handler)
        {
            // theMeas must be a MonitorSpectrumMeasurement; otherwise the cast gives null and the
            // later m_meas.ScpiExtender calls throw.
            m_meas = theMeas as MonitorSpectrumMeasurement;
            m_data = data;
            m_markerDataHandler = handler;
            m_measNode = measNode;

            m_impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");

            // Must run before the SCPI edits below, because m_markerIntTraceArray is created here
            // and SetScpiCommand needs it.
            InitializeDataObjects();

            // The base X index array loses its SCPI entry because ConnectScpi serves it through
            // :MARKer:X:POSition. The base trace array loses its entry to the integer trace array
            // bound next.
            ScpiTable.Remove( m_markerXIndexArray );
            ScpiTable.Remove( m_markerTraceArray );

            // The marker count goes inside the angle brackets of the header, in the same form as
            // search_prefix.
            SetScpiCommand( m_markerIntTraceArray,
                "CALCulate:" + m_measNode + ":MARKer<" +
                MonitorSpectrumMeasurement.MARKER_NUM.ToString() + ">:TRACe", false );
        }

        #endregion //Constructor

        #region Protected Methods
        #region Init/Update Methods
        /// <summary>
        /// Initializes all of the data objects
        /// and connects to the dictionary
        /// </summary>
        private void InitializeDataObjects()
        {
            // Each marker's X element gets its own RPG and step providers, built with that
            // marker's 0-based index.
            for (int i = 0; i < MonitorSpectrumMeasurement.MARKER_NUM; i++)
            {
                m_markerXArray[i].RpgProvider =
                    new MarkerXRpgProvider(m_meas, i, m_markerDataHandler, m_data);
                m_markerXArray[i].StepProvider =
                    new MarkerXStepProvider(m_meas, i, m_markerDataHandler, m_data);
            }

            // The impedance is read from the dictionary for each element here, while the Y SCPI
            // array below reuses the cached m_impedance.
            m_markerAbsY = new MarkerYParameterArray();
            m_markerAbsY.Size = MonitorSpectrumMeasurement.MARKER_NUM;
            m_markerAbsY.Key = "MarkerY";
            for (int i = 0; i < MonitorSpectrumMeasurement.MARKER_NUM; i++)
            {
                m_markerAbsY[i].DisplayName = "Marker " + (i + 1).ToString();
                m_markerAbsY[i].FormatString = "{0:F3} dBm";
                m_markerAbsY[i].NanAllowed = true;
                m_markerAbsY[i].Impedance = m_data.SafeGet<IImpedanceParameter>("Impedance");
            }

            // Values are not stored but fetched through GetMarkerXRbwx when queried, and they are
            // excluded from save/recall.
            m_markerXRbwxArray = new ExtendedDoubleParameterArray(
                new DoubleParameterArrayQuery(m_markerDataHandler.GetMarkerXRbwx));
            m_markerXRbwxArray.Key = NameStrings.MarkerXRbwx;
            m_markerXRbwxArray.Size = MonitorSpectrumMeasurement.MARKER_NUM;
            m_markerXRbwxArray.DefaultValue = 0.0;
            m_markerXRbwxArray.SaveRecallType = SaveRecallItemType.NotSaveRecallable;
            for ( int i = 0; i < MonitorSpectrumMeasurement.MARKER_NUM; i++ )
            {
                m_markerXRbwxArray[i].NanAllowed = true;
                // Each element both defaults to and starts at NaN, so a marker with no computed
                // value reads NaN rather than 0.
                m_markerXRbwxArray[i].DefaultValue = Double.NaN;
                m_markerXRbwxArray[i].Value = Double.NaN;
                m_markerXRbwxArray[i].AllowReentrantCalls = true;
            }

            // Marked Calculated for save/recall because QueryScpiY writes it on every
            // Normal-marker query.
            m_markerYScpiArray = new AmplitudeParameterArray();
            m_markerYScpiArray.Key = NameStrings.MarkerYScpi;
            m_markerYScpiArray.Size = MonitorSpectrumMeasurement.MARKER_NUM;
            m_markerYScpiArray.SaveRecallType = SaveRecallItemType.Calculated;
            for (int i = 0; i < MonitorSpectrumMeasurement.MARKER_NUM; i++)
            {
                m_markerYScpiArray[i].AmplitudeUnit =
                    m_data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                m_markerYScpiArray[i].Impedance = m_impedance;
                // Fixed(10) accuracy for the SCPI Y readout; ConnectScpi uses Fixed(20) for its
                // own data elements.
                m_markerYScpiArray[i].Accuracy = AccuracyFactory.Fixed(10);
                m_markerYScpiArray[i].NanAllowed = true;
                m_markerYScpiArray[i].AllowReentrantCalls = true;
            }

            m_markerIntTraceArray = new IntParameterArray();
            // Both SCPI bindings start with null here. The constructor later sets the :TRACe
            // command after this method returns.
            _scpiExtender.SetArrayScpiCommand( m_markerIntTraceArray, null, false );
            _scpiExtender.SetArrayScpiQuery( m_markerIntTraceArray, null, false );
            m_markerIntTraceArray.Key = NameStrings.MarkerIntTraceArray;
            m_markerIntTraceArray.Size = MonitorSpectrumMeasurement.MARKER_NUM;
            m_markerIntTraceArray.SaveRecallType = SaveRecallItemType.Calculated;
            for (int i = 0; i < MonitorSpectrumMeasurement.MARKER_NUM; i++)
            {
                // Element keys come from the base helper, so each trace entry is keyed the same
                // way as the base marker parameters for index i.
                m_markerIntTraceArray[i].Key = CommonMarkerStateFactory.GetMarkerParamElementKey(i);
                m_markerIntTraceArray[i].DefaultValue = 1;
                m_markerIntTraceArray[i].MinValue = 1;
                m_markerIntTraceArray[i].MaxValue = 6;
                // Knob and step both move the trace number by 1 within the 1 to 6 range.
                m_markerIntTraceArray[i].StepProvider =
                    new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
                m_markerIntTraceArray[i].RpgProvider =
                    new Keysight.Ccl.Api.UI.LinearSequenceProvider(1);
            }

            // m_markerAOff is inherited. Its header uses an empty suffix "MARKer<>", unlike the
            // per-marker headers that follow.
            m_markerAOff = new ImmediateAction();
            m_markerAOff.CallbackDelegate = new Action(m_markerDataHandler.MarkerAllOff);
            m_data.Add("AllOffAction", m_markerAOff);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerAOff,
                ":CALCulate:" + m_measNode + ":MARKer<>:AOFF" );

            // With a node of "MON" and MARKER_NUM 12, this reads ":CALCulate:MON:MARKer<12>". Each
            // search header below is appended to it.
            string search_prefix = ":CALCulate:" + m_measNode + ":MARKer<" +
                MonitorSpectrumMeasurement.MARKER_NUM.ToString() + ">";

            // Each of the next six actions follows one pattern. It is visible, it is an array
            // action whose callback gets the marker number, it is registered in the dictionary
            // under a fixed key, and it gets a SCPI command built from search_prefix.
            m_markerMax = new ImmediateAction();
            m_markerMax.CustomerVisible = true;
            m_markerMax.DisabledErrorMessage = "";
            m_markerMax.IsArray = true;
            m_markerMax.MethodParameters = null;
            m_markerMax.ScpiParameters = null;
            m_markerMax.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchMax);
            m_data.Add("PeakSearchAction", m_markerMax);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerMax,
                search_prefix + ":MAXimum" );

            m_markerNextLower = new ImmediateAction();
            m_markerNextLower.CustomerVisible = true;
            m_markerNextLower.DisabledErrorMessage = "";
            m_markerNextLower.IsArray = true;
            m_markerNextLower.MethodParameters = null;
            m_markerNextLower.ScpiParameters = null;
            m_markerNextLower.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchNext);
            m_data.Add("NextPeakAction", m_markerNextLower);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerNextLower,
                search_prefix + ":MAXimum:NEXT" );

            m_markerNextLeft = new ImmediateAction();
            m_markerNextLeft.CustomerVisible = true;
            m_markerNextLeft.DisabledErrorMessage = "";
            m_markerNextLeft.IsArray = true;
            m_markerNextLeft.MethodParameters = null;
            m_markerNextLeft.ScpiParameters = null;
            m_markerNextLeft.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchNextLeft);
            m_data.Add("NextPeakLeftAction", m_markerNextLeft);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerNextLeft,
                search_prefix + ":MAXimum:LEFT" );

            m_markerNextRight = new ImmediateAction();
            m_markerNextRight.CustomerVisible = true;
            m_markerNextRight.DisabledErrorMessage = "";
            m_markerNextRight.IsArray = true;
            m_markerNextRight.MethodParameters = null;
            m_markerNextRight.ScpiParameters = null;
            m_markerNextRight.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchNextRight);
            m_data.Add("NextPeakRightAction", m_markerNextRight);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerNextRight,
                search_prefix + ":MAXimum:RIGHt" );

            m_markerMin = new ImmediateAction();
            m_markerMin.CustomerVisible = true;
            m_markerMin.DisabledErrorMessage = "";
            m_markerMin.IsArray = true;
            m_markerMin.MethodParameters = null;
            m_markerMin.ScpiParameters = null;
            m_markerMin.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchMin);
            m_data.Add("MinSearchAction", m_markerMin);
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerMin,
                search_prefix + ":MINimum" );

            m_markerToCF = new ImmediateAction();
            m_markerToCF.CustomerVisible = true;
            m_markerToCF.DisabledErrorMessage = "";
            m_markerToCF.IsArray = true;
            m_markerToCF.MethodParameters = null;
            m_markerToCF.ScpiParameters = null;
            m_markerToCF.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.MarkerToCF);
            m_data.Add("MarkerToCFAction", m_markerToCF);
            // The bracketed [:SET] keyword is optional in SCPI, so both ...:SET:CENTer and
            // ...:CENTer reach MarkerToCF.
            m_meas.ScpiExtender.SetImmediateActionCommand( m_markerToCF,
                search_prefix + "[:SET]:CENTer" );

            // The five delta search actions only get callbacks in this method. They are neither
            // added to m_data nor given SCPI commands here.
            m_deltaMarkerMax = new ImmediateAction();
            m_deltaMarkerMax.CustomerVisible = true;
            m_deltaMarkerMax.DisabledErrorMessage = "";
            m_deltaMarkerMax.IsArray = true;
            m_deltaMarkerMax.MethodParameters = null;
            m_deltaMarkerMax.ScpiParameters = null;
            m_deltaMarkerMax.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchDeltaMax);

            m_deltaMarkerNextLower = new ImmediateAction();
            m_deltaMarkerNextLower.CustomerVisible = true;
            m_deltaMarkerNextLower.DisabledErrorMessage = "";
            m_deltaMarkerNextLower.IsArray = true;
            m_deltaMarkerNextLower.MethodParameters = null;
            m_deltaMarkerNextLower.ScpiParameters = null;
            m_deltaMarkerNextLower.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchDeltaNext);

            m_deltaMarkerNextLeft = new ImmediateAction();
            m_deltaMarkerNextLeft.CustomerVisible = true;
            m_deltaMarkerNextLeft.DisabledErrorMessage = "";
            m_deltaMarkerNextLeft.IsArray = true;
            m_deltaMarkerNextLeft.MethodParameters = null;
            m_deltaMarkerNextLeft.ScpiParameters = null;
            m_deltaMarkerNextLeft.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchDeltaNextLeft);

            m_deltaMarkerNextRight = new ImmediateAction();
            m_deltaMarkerNextRight.CustomerVisible = true;
            m_deltaMarkerNextRight.DisabledErrorMessage = "";
            m_deltaMarkerNextRight.IsArray = true;
            m_deltaMarkerNextRight.MethodParameters = null;
            m_deltaMarkerNextRight.ScpiParameters = null;
            m_deltaMarkerNextRight.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchDeltaNextRight);

            m_deltaMarkerMin = new ImmediateAction();
            m_deltaMarkerMin.CustomerVisible = true;
            m_deltaMarkerMin.DisabledErrorMessage = "";
            m_deltaMarkerMin.IsArray = true;
            m_deltaMarkerMin.MethodParameters = null;
            m_deltaMarkerMin.ScpiParameters = null;
            m_deltaMarkerMin.CallbackDelegate =
                new ImmediateActionDelegate_Int(m_markerDataHandler.PeakSearchDeltaMin);
        }

        /// <summary>
        /// Rebuilds part of the :CALCulate:&lt;node&gt;:MARKer branch. It replaces Y with a query,
        /// adds X as command and query, and adds X:POSition under X. The tree must already contain
        /// the MARKer node, because its numeric suffix is read outside the null check.
        /// </summary>
        public void ConnectScpi(ScpiTree tree)
        {
            ScpiNode MarkerNode = tree.FindNode(":CALCulate:"
                        + m_measNode + ":MARKer");

            if (MarkerNode != null)
            {
                // Deleting the existing Y child first leaves the Y query added below as the only Y
                // handler.
                ScpiNode yChildren = MarkerNode.FindChild("Y");
                MarkerNode.DeleteGrandchild(yChildren);
            }

            // The MARKer node's numeric suffix is passed as the first setting to every callback
            // below, so the handlers receive the 1-based marker number.
            NumericSuffixDataElement channel = MarkerNode.NumericSuffix;

            // Y is query-only: the ScpiQuery below has no command and the node is added with a
            // null command.
            DoubleDataElement y = new DoubleDataElement(0, AccuracyFactory.Fixed(20));

            DecimalNumericParameter yParameter =
                new DecimalNumericParameter((IScpiNumeric<double>)y);

            // On a Y query, the suffix is passed to QueryScpiY and the returned value is written
            // into y for formatting.
            QueryUIAction uiActionQueryY =
                new QueryUIAction(new MarkerStateFactory.double_Delegate_int(
                    QueryScpiY),(IScpiSetting) y, new IScpiSetting[] { channel });

            ScpiQuery yQuery = new ScpiQuery(null, uiActionQueryY, new ScpiParameter[] { yParameter });

            MarkerNode.AddChild("Y", null, yQuery);

            FrequencyDataElement ax = new FrequencyDataElement(0, AccuracyFactory.Fixed(20));

            DecimalNumericParameter axParameter =
                new DecimalNumericParameter((IScpiNumeric<double>)ax);

            // On an X command, the suffix and the parsed frequency element are passed to
            // SetMarkerX.
            CommandUIAction uiActionCommandX = new CommandUIAction(
                new MarkerStateFactory.Delegate_int_double(SetMarkerX), null,
                new IScpiSetting[] { channel, ax });

            ScpiCommand xCommand = new ScpiCommand(new ScpiParameter[] { axParameter },
                uiActionCommandX);

            // The uiActionQueryY variable is reused here for the X query, which calls
            // QueryMarkerX.
            uiActionQueryY = new QueryUIAction(new MarkerStateFactory.double_Delegate_int(
                QueryMarkerX), (IScpiSetting)ax, new IScpiSetting[] { channel });

            ScpiQuery xQuery = new ScpiQuery(null, uiActionQueryY, new ScpiParameter[] { axParameter });

            MarkerNode.AddChild("X",xCommand, xQuery);

            // Trace-point positions are constrained to the range 0 to 40000.
            DoubleDataElement axp = new DoubleDataElement(0, AccuracyFactory.Fixed(20), (NumericConstraint)0, (NumericConstraint)40000);

            DecimalNumericParameter axpParameter =
                new DecimalNumericParameter((IScpiNumeric<double>)axp);

            uiActionCommandX = new CommandUIAction(
                new MarkerStateFactory.Delegate_int_double(SetMarkerXPosition), null,
                new IScpiSetting[] { channel, axp });

            ScpiCommand PositionCommand = new ScpiCommand(new ScpiParameter[] { axpParameter },
                uiActionCommandX);

            uiActionQueryY = new QueryUIAction(new MarkerStateFactory.double_Delegate_int(
                QueryMarkerXPosition), (IScpiSetting)axp, new IScpiSetting[] { channel });

            ScpiQuery PositionQuery = new ScpiQuery(null, uiActionQueryY, new ScpiParameter[] { axpParameter });

            // POSition hangs under X, so the X child added just above must exist before this
            // lookup.
            ScpiNode xChildren = MarkerNode.FindChild("X");
            xChildren.AddChild("POSition", PositionCommand, PositionQuery);
        }
        #endregion //Init/Update Methods


        /// <summary>
        /// Returns amplitude of Y dependent on _markerType
        /// Called by Scpi Query on marker Y
        /// </summary>
        /// <param name="index">Marker index + 1</param>
        public double QueryScpiY(int index)
        {
            // The unit is read on every query, so a change to the Y axis unit takes effect without
            // rebuilding anything.
            AntennaAmplitudeUnit unit =
                m_data.SafeGet< IAmplitudeUnitParameter >("Y Axis Unit").Value;

            // SCPI suffixes are 1-based. Suffix 1 maps to array element 0.
            int a = index - 1;
            switch (m_markerDataHandler.GetMarkerType(a))
            {
                case MarkerType.Normal:
                    // For a Normal marker, the handler's Y is stored in the amplitude element and
                    // read back with GetValue(unit). The reply is therefore in the current Y axis
                    // unit rather than the stored unit.
                    m_markerYScpiArray[a].Value =
                        Convert.ToDouble(m_markerDataHandler.GetMarkerScpiY(a));
                    return (double)m_markerYScpiArray[a].GetValue(unit);
                case MarkerType.Delta:
                    // A Delta marker returns the handler's value unchanged, with no unit
                    // conversion.
                    return Convert.ToDouble(m_markerDataHandler.GetMarkerScpiY(a));
                case MarkerType.Off:
                    return Double.NaN;
                // Off and any other marker type answer NaN.
                default:
                    return Double.NaN;
            }
        }

        /// <summary>
        /// Set Marker Freq or Delta Marker Freq by SCPI
        /// </summary>
        /// <param name="index">Marker Index + 1</param>
        /// <param name="val">Marker freq in Hz or Time in seconds</param>
        public void SetMarkerX( int index, double val )
        {
            // Writes the marker's X array element directly. Any limits or side effects come from
            // that parameter, not from this method.
            m_markerXArray[index - 1].Value = val;
            return;
        }

        /// <summary>
        /// Query Marker Freq or Delta Marker Freq by SCPI (return is in Hz)
        /// </summary>
        /// <param name="index">Marker Index + 1</param>
        public double QueryMarkerX( int index )
        {
            return (double)m_markerXArray[index - 1].Value;
        }

        /// <summary>
        /// Set Marker X position (trace point) by SCPI
        /// </summary>
        /// <param name="index">Marker Index + 1</param>
        /// <param name="val">Marker position in trace points</param>
        public void SetMarkerXPosition( int index, double val )
        {
            // Sets the base X index array, whose own SCPI entry the constructor removed, so
            // X:POSition is the SCPI path to it.
            m_markerXIndexArray[index - 1].Value = val;
            return;
        }

        /// <summary>
        /// Query Marker X position (trace point) by SCPI
        /// </summary>
        /// <param name="index">Marker Index + 1</param>
        public double QueryMarkerXPosition( int index )
        {
            // Returns the trace-point index as a double to match the query delegate signature.
            return (double)m_markerXIndexArray[index - 1].Value;
        }

        #endregion //Protected Methods
    }
}
