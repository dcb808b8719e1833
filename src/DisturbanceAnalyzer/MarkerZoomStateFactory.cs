/*
 * Sets up the Disturbance Analyzer marker controls: a knob step provider for marker X values,
 * immediate actions for marker delta-to-span and for zooming on a marker, and the header text and
 * include/exclude switches for measurement result files. Each state factory builds parameters or
 * actions, registers actions in the shared data dictionary under fixed keys, and gives each one a
 * SCPI command through the StateFactoryBase helpers. Action callbacks check the marker type or
 * just forward the marker number to the measurement's marker data handler, which does the actual
 * work. The step provider reads its inputs from the same dictionary on every step, so those keys
 * must be registered before the knob is turned.
 */
using System;


using BriroDor.Measurements;
using BriroDor.Measurements.MarkerDepInfos;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    /// <summary>
    /// Supplies the next marker X value when the knob turns, stepping by one measurement time per
    /// tick. It uses the dictionary's current SelectedMarker, not the index it was constructed
    /// with.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerXRpgProvider : Keysight.Ccl.Api.UI.INumericStepProvider, Keysight.Ccl.Api.UI.INumericStepProvider<double>
    {
        /// <summary>
        /// Shared state dictionary that every GetNextValue call reads its parameters from.
        /// </summary>
        private BriroDor.InstInterfaces.IDataDictionary m_data;

        /// <summary>
        /// These parameter fields are refreshed from m_data on every GetNextValue call, so they
        /// always reflect the dictionary's current entries.
        /// </summary>
        private Keysight.SA.Data.IDoubleParameterArray m_markerAbsXArray;
        private Keysight.SA.Data.IDoubleParameterArray m_markerXArray;
        private Keysight.SA.Data.IDoubleParameter m_danMaxDuration;
        private DanMeasurement m_DisturbanceAnalyzerMeas;
        private DanMarkerDataHandler m_markerDataHandler;

        int m_markerIndex;

        private Keysight.SA.Data.ITimeParameter m_measTime;

        public MarkerXRpgProvider(BriroDor.Application.IMeasurement theMeas, int index, 
            DanMarkerDataHandler markerDataHandler, 
            BriroDor.InstInterfaces.IDataDictionary state)
        {
            // A direct cast, so a measurement that is not a DanMeasurement throws
            // InvalidCastException here at construction.
            m_DisturbanceAnalyzerMeas = (DanMeasurement)theMeas;

            m_markerIndex = index;

            m_markerDataHandler = markerDataHandler;

            m_data = state;
        }

        /// <summary>
        /// Works out the new X value from the selected marker's type; a marker of any type other
        /// than StateTransition or Normal leaves the result at 0.
        /// </summary>
        public double GetNextValue(double curVal, int rpgTicks)
        {
            double newVal = 0;
            // The lookups are repeated here rather than in the constructor, so a parameter
            // replaced in the dictionary after construction is still picked up.
            m_measTime = m_data[NameStrings.MeasTime] as Keysight.SA.Data.ITimeParameter;
            m_danMaxDuration = m_data[NameStrings.DanMaxDuration] as Keysight.SA.Data.IDoubleParameter;
            m_markerAbsXArray = m_data.SafeGet<Keysight.SA.Data.IDoubleParameterArray>("MarkerAbsX");
            m_markerXArray = m_data["MarkerXValue"] as Keysight.SA.Data.IDoubleParameterArray;
            // SelectedMarker is 1-based and the marker arrays are 0-based; for example, marker 1
            // reads element 0. The direct cast throws if the entry is not an IIntParameter.
            int selMarkNum = ((Keysight.SA.Data.IIntParameter)m_data["SelectedMarker"]).Value;
            int markIndex = selMarkNum - 1;
            // State transition markers step from the value the knob currently shows (curVal).
            if (m_markerDataHandler.GetMarkerType(markIndex).Equals(MarkerType.StateTransition))
            {
                 double absX = ((Keysight.SA.Data.IParameter<double>)m_markerAbsXArray[markIndex]).Value;
                 // Example: curVal 2.0 s, rpgTicks 3 and a measurement time of 0.1 s give 2.3 s;
                 // negative ticks step backwards.
                 newVal = curVal + rpgTicks * ((Keysight.SA.Data.IParameter<double>)m_measTime).Value;
                // Clamps the result to the range 0 to DanMaxDuration. For example, curVal 0.1,
                // rpgTicks -2 and a measurement time of 0.1 give -0.1, which becomes 0. A result
                // of 2.3 with a maximum of 2.2 becomes 2.2.
                if (newVal < 0)
                {
                    newVal = 0;
                }
                else if (newVal > ((Keysight.SA.Data.IParameter<double>)m_danMaxDuration).Value)
                {
                    newVal = ((Keysight.SA.Data.IParameter<double>)m_danMaxDuration).Value;
                }
            }
            else if (m_markerDataHandler.GetMarkerType(markIndex).Equals(MarkerType.Normal))
            {
                 // Normal markers step from their stored MarkerXValue instead of curVal, and the
                 // result is not clamped. With X = 5.0, rpgTicks -1 and a measurement time of 0.5,
                 // the result is 4.5.
                 double markX = ((Keysight.SA.Data.IParameter<double>)m_markerXArray[markIndex]).Value;
                newVal = markX + rpgTicks * ((Keysight.SA.Data.IParameter<double>)m_measTime).Value;
            }

            // Stays 0 when the marker type matched neither branch.
            return newVal;
        }
    } // end class

    /// <summary>
    /// Creates the "Mkr∆→Span" action, which checks that the selected marker is Normal before
    /// asking the marker data handler to turn the marker delta into a span.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerToStateFactory:BriroDor.Application.StateFactoryBase
    {
        private DanMeasurement m_meas;
        private BriroDor.InstInterfaces.IDataDictionary m_data;

        //Methods
        private Keysight.SA.Data.ImmediateAction m_markerDeltaToSpan;

        /// <summary>
        /// The action's callback delegate takes the 1-based marker number given as its single
        /// method parameter.
        /// </summary>
        public delegate void MarkerDeltaToSpanDelegate(int selectedMarker);

        public MarkerToStateFactory(DanMeasurement meas, 
            BriroDor.InstInterfaces.IDataDictionary data, 
            string measNode):base("MarkerToStateFactory")
        {

            // The action's single integer parameter starts at marker 1.
            Keysight.Ccl.Api.UI.IntDataElement selMarkNum = new Keysight.Ccl.Api.UI.IntDataElement(1);

            m_meas = meas;
            m_data = data;

            BriroDor.InstInterfaces.ISAResourceManagerFactory factory = 
                BriroDor.InstInterfaces.InstrumentServiceProvider
                .GetService<BriroDor.InstInterfaces.ISAResourceManagerFactory>();
            // Resource manager for the localized "EMIReceiver" messages used below.
            BriroDor.InstInterfaces.ISAResourceManager resources = factory.GetResourceManager("EMIReceiver");

            m_markerDeltaToSpan = new Keysight.SA.Data.ImmediateAction();
            m_markerDeltaToSpan.IsArray = true;
            m_markerDeltaToSpan.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[]{selMarkNum};
            // Added without checking for an existing key, unlike the zoom actions below, which
            // reuse an entry if the key is already present.
            m_data.Add("Mkr∆→Span", m_markerDeltaToSpan);
            // Running the action calls MkrDeltaToSpan with the marker number from
            // MethodParameters.
            m_markerDeltaToSpan.CallbackDelegate = new MarkerDeltaToSpanDelegate(MkrDeltaToSpan);
            // Message shown when the action runs while UpdateEnable has turned it off.
            m_markerDeltaToSpan.DisabledErrorMessage = resources.GetMessage("EMIReceiver.RequireDeltaMkr");

            // The header includes the measurement node and a marker suffix sized by MARKER_NUM;
            // [:SET] is optional in the header.
            SetScpiCommand(m_markerDeltaToSpan,
                ("CALCulate:" + measNode + 
                 ":MARKer<" + DanMeasurement.MARKER_NUM.ToString() + ">[:SET]") + ":DELTa:SPAN");
        }

        /// <summary>
        /// Forwards to the marker data handler only when CheckSelectMrkDelta accepts the marker.
        /// Otherwise the error has already been posted and nothing changes.
        /// </summary>
        public void MkrDeltaToSpan(int selectedMarker)
        {
            bool markerDeltaExited = false;
            markerDeltaExited = CheckSelectMrkDelta(selectedMarker);
            if (markerDeltaExited == true)
            {
                m_meas.MarkerDataHandler.MarkerDeltaToSpan(selectedMarker);
            }
        }

        /// <summary>
        /// Turns the action on or off; while it is off, the DisabledErrorMessage set in the
        /// constructor applies.
        /// </summary>
        public void UpdateEnable(bool deltaMkr)
        {
            if (deltaMkr == true)
            {
                m_markerDeltaToSpan.Enabled = true;
            }
            else
            {
                m_markerDeltaToSpan.Enabled = false;
            }
        }

        /// <summary>
        /// Returns true only when the marker, converted from 1-based to 0-based, is of type Normal.
        /// For any other type it posts a parameter-conflict SCPI error and returns false.
        /// </summary>
        private bool CheckSelectMrkDelta(int selectedMarker)
        {
            bool markerDeltaExited = false;

            //get access to the IMessageService for buiding errors
            BriroDor.InstInterfaces.IMessageService MsgService =
                BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<BriroDor.InstInterfaces.IMessageService>();

            BriroDor.InstInterfaces.ISAResourceManagerFactory factory =
                BriroDor.InstInterfaces.InstrumentServiceProvider
                .GetService<BriroDor.InstInterfaces.ISAResourceManagerFactory>();
            BriroDor.InstInterfaces.ISAResourceManager resources = factory.GetResourceManager("EMIReceiver");

            // For example, selectedMarker 2 checks handler index 1.
            if (m_meas.MarkerDataHandler.GetMarkerType(selectedMarker - 1) != MarkerType.Normal)
            {
                markerDeltaExited = false;
                // The error is posted only if a message service is registered. The method returns
                // false either way.
                if (MsgService != null)
                {
                    MsgService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.CommandParmaeterConflictedError,
                           resources.GetMessage("EMIReceiver.RequireDeltaMkr"));
                }
            }
            else
            {
                markerDeltaExited = true;
            }
            return markerDeltaExited;
        }
    } //end class

    /// <summary>
    /// Sets up the marker zoom, previous zoom and zoom off actions, which forward to the marker
    /// data handler, plus a zoom count and per-level arrays for the previous X scale and reference.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MarkerZoomStateFactory:BriroDor.Application.StateFactoryBase
    {
        private BriroDor.InstInterfaces.ISAResourceManager m_resources;

        private BriroDor.InstInterfaces.ISAResourceManagerFactory factory;
        private DanMeasurement m_meas;
        private BriroDor.InstInterfaces.IDataDictionary m_data;

        private Keysight.SA.Data.IIntParameter m_markerZoomNum;

        private Keysight.SA.Data.IDoubleParameterArray m_prevXScalePerDiv;
        private Keysight.SA.Data.IDoubleParameterArray m_prevXRef;
        private Keysight.SA.Data.ImmediateAction m_markerZoom;
        private Keysight.SA.Data.ImmediateAction m_prevMarkerZoom;
        private Keysight.SA.Data.ImmediateAction m_markerZoomOff;

        public delegate void MarkerZoomDelegate(int selectedMarker);
        public delegate void PrevMarkerZoomDelegate(int selectedMarker);
        public delegate void MarkerZoomOffDelegate(int selectedMarker);

        public MarkerZoomStateFactory(DanMeasurement meas, 
            BriroDor.InstInterfaces.IDataDictionary data, 
            string measNode): base("MarkerZoomStateFactory")
        {
            // Stored in a field; the resource manager taken from it supplies the disabled messages
            // below.
            factory =
                    BriroDor.InstInterfaces.InstrumentServiceProvider
                    .GetService<BriroDor.InstInterfaces.ISAResourceManagerFactory>();

            m_resources = factory.GetResourceManager("EMIReceiver");
            // A single parameter element, defaulting to 0, is shared by all three actions created
            // here.
            Keysight.Ccl.Api.UI.IntDataElement selMarkNum = new Keysight.Ccl.Api.UI.IntDataElement(0);

            m_meas = meas;
            m_data = data;
            // An action already present under this key is reused. Its callback is then left as it
            // was, not bound to this instance.
            m_markerZoom = m_data[NameStrings.MarkerZoom] as Keysight.SA.Data.ImmediateAction;
            if (m_markerZoom == null)
            {
                m_markerZoom = new Keysight.SA.Data.ImmediateAction();
                m_markerZoom.IsArray = true;
                m_markerZoom.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { selMarkNum };
                m_data.Add(NameStrings.MarkerZoom, m_markerZoom);
                m_markerZoom.CallbackDelegate = new MarkerZoomDelegate(DoMarkerZoom);
            }

            // The SCPI command is set whether the action was created here or reused.
            SetScpiCommand(m_markerZoom,
                "CALCulate:" +
                measNode +
                ":MARKer<" + ((int)DanMeasurement.MARKER_NUM).ToString() + ">" + ":FUNCtion:ZOOM");

            // Previous zoom follows the same reuse-or-create pattern. When created here, it
            // reports the ZoomOff message while disabled.
            m_prevMarkerZoom = m_data[NameStrings.PrevMarkerZoom] as Keysight.SA.Data.ImmediateAction;
            if (m_prevMarkerZoom == null)
            {
                m_prevMarkerZoom = new Keysight.SA.Data.ImmediateAction();
                m_prevMarkerZoom.IsArray = true;
                m_prevMarkerZoom.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { selMarkNum };
                m_data.Add(NameStrings.PrevMarkerZoom, m_prevMarkerZoom);
                m_prevMarkerZoom.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.ZoomOff");
                m_prevMarkerZoom.CallbackDelegate = new PrevMarkerZoomDelegate(DoPrevMarkerZoom);
            }

            // This action is passed to SetScpiCommand twice, once with the PREVious:ZOOM header
            // and once with ZOOM:OUT.
            SetScpiCommand(m_prevMarkerZoom,
                "CALCulate:" +
                measNode +
                ":MARKer<" + ((int)DanMeasurement.MARKER_NUM).ToString() + ">" + ":FUNCtion:PREVious:ZOOM");

            SetScpiCommand(m_prevMarkerZoom,
                "CALCulate:" +
                measNode +
                ":MARKer<" + ((int)DanMeasurement.MARKER_NUM).ToString() + ">" + ":FUNCtion:ZOOM:OUT");

            // Zoom off follows the same reuse-or-create pattern and uses the same ZoomOff disabled
            // message.
            m_markerZoomOff = m_data[NameStrings.MarkerZoomOff] as Keysight.SA.Data.ImmediateAction;
            if (m_markerZoomOff == null)
            {
                m_markerZoomOff = new Keysight.SA.Data.ImmediateAction();
                m_markerZoomOff.IsArray = true;
                m_markerZoomOff.MethodParameters = new Keysight.Ccl.Api.UI.DataElement[] { selMarkNum };
                m_data.Add(NameStrings.MarkerZoomOff, m_markerZoomOff);
                m_markerZoomOff.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.ZoomOff");
                m_markerZoomOff.CallbackDelegate = new MarkerZoomOffDelegate(DoMarkerZoomOff);
            }
            SetScpiCommand(m_markerZoomOff,
                "CALCulate:" +
                measNode +
                ":MARKer<" + ((int)DanMeasurement.MARKER_NUM).ToString() + ">" + ":FUNCtion:ZOOM:CLEar");

            // Zoom count, from 0 up to a maximum of 5. It is not saved or recalled.
            m_markerZoomNum = new Keysight.SA.Data.IntParameter();
            m_markerZoomNum.Key = NameStrings.MarkerZoomNum;
            m_markerZoomNum.Value = m_markerZoomNum.DefaultValue = 0;
            m_markerZoomNum.MaxValue = 5;
            m_markerZoomNum.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.None;

            // Both arrays hold MAX_ZOOM_NUM elements. Neither is saved or recalled.
            m_prevXScalePerDiv = new Keysight.SA.Data.DoubleParameterArray();
            m_prevXScalePerDiv.Key = NameStrings.PrevXScalePerDiv;
            m_prevXScalePerDiv.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.None;
            m_prevXScalePerDiv.Size = DanMeasurement.MAX_ZOOM_NUM;

            m_prevXRef = new Keysight.SA.Data.DoubleParameterArray();
            m_prevXRef.Key = NameStrings.PrevXRef;
            m_prevXRef.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.None;
            m_prevXRef.Size = DanMeasurement.MAX_ZOOM_NUM;

            // Resets every element of both arrays to 0.0 with empty key, name and message, so each
            // construction starts with cleared values.
            for (int i = 0; i < (int)DanMeasurement.MAX_ZOOM_NUM; i++)
            {
                m_prevXScalePerDiv[i].CustomerVisible = true;
                m_prevXScalePerDiv[i].DisabledErrorMessage = "";
                m_prevXScalePerDiv[i].DisplayName = "";
                m_prevXScalePerDiv[i].FormatProvider = null;
                m_prevXScalePerDiv[i].Key = "";
                m_prevXScalePerDiv[i].Value = m_prevXScalePerDiv[i].DefaultValue = 0.0;

                m_prevXRef[i].CustomerVisible = true;
                m_prevXRef[i].DisabledErrorMessage = "";
                m_prevXRef[i].DisplayName = "";
                m_prevXRef[i].FormatProvider = null;
                m_prevXRef[i].Key = "";
                m_prevXRef[i].Value = m_prevXRef[i].DefaultValue = 0.0;
            }
        } //MarkerZoomStateFactory

        /// <summary>
        /// The callbacks pass the marker number straight to the marker data handler without
        /// checking it.
        /// </summary>
        public void DoMarkerZoom(int selectedMarker)
        {
            m_meas.MarkerDataHandler.MarkerZoom(selectedMarker);
        }

        public void DoPrevMarkerZoom(int selectedMarker)
        {
            m_meas.MarkerDataHandler.MarkerPreviousZoom(selectedMarker);
        }

        public void DoMarkerZoomOff(int selectedMarker)
        {
            m_meas.MarkerDataHandler.MarkerZoomOff(selectedMarker);
        }
    }//end class

    /// <summary>
    /// Defines the header text fields and include switches for measurement result files. All of
    /// them are saved and recalled with the Distlist save type and set through :MMEMory:RESults
    /// SCPI commands.
    /// </summary>
    [System.ComponentModel.DesignerCategory("")]
    public class MeasResultStateFactory : BriroDor.Application.StateFactoryBase
    {
        //Measurement Results
        private Keysight.SA.Data.IStringParameter m_headerTitle;

        private Keysight.SA.Data.IStringParameter m_headerClient;

        private Keysight.SA.Data.IStringParameter m_headerOperator;

        private Keysight.SA.Data.IStringParameter m_headerProductDesc;

        private Keysight.SA.Data.IStringParameter m_headerComment;

        private Keysight.SA.Data.IBooleanParameter m_measSetupState;
        private Keysight.SA.Data.IBooleanParameter m_distListState;
        private Keysight.SA.Data.IBooleanParameter m_traceState;

        /// <summary>
        /// The factory name starts with measNode, so each measurement node gets its own factory
        /// name.
        /// </summary>
        public MeasResultStateFactory(string measNode)
            : base(measNode + "MeasResultStateFactory")
        {
            //Measurement Results
            //Distubances Title
            m_headerTitle = new Keysight.SA.Data.StringParameter();
            m_headerTitle.Key = NameStrings.MeasResultHeaderTitle;
            // Header text length limits: title 200, client, operator and product description 100
            // each, and comment 1000. All of them default to an empty string.
            m_headerTitle.MaximumLength = 200;
            m_headerTitle.FormattedValue = "";
            m_headerTitle.DefaultValue = "";
            m_headerTitle.Value = "";
            // The Distlist save type makes these values part of the disturbance list save and
            // recall.
            m_headerTitle.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommand(m_headerTitle, ":MMEMory:RESults:TITLe");
            //DisturbanceClient
            m_headerClient = new Keysight.SA.Data.StringParameter();
            m_headerClient.Key = NameStrings.MeasResultHeaderClient;
            m_headerClient.MaximumLength = 100;
            m_headerClient.FormattedValue = "";
            m_headerClient.DefaultValue = "";
            m_headerClient.Value = "";
            m_headerClient.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommand(m_headerClient, ":MMEMory:RESults:CLIent");
            //DisturbanceOperator
            m_headerOperator = new Keysight.SA.Data.StringParameter();
            m_headerOperator.Key = NameStrings.MeasResultHeaderOperator;
            m_headerOperator.MaximumLength = 100;
            m_headerOperator.FormattedValue = "";
            m_headerOperator.DefaultValue = "";
            m_headerOperator.Value = "";
            m_headerOperator.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommand(m_headerOperator, ":MMEMory:RESults:OPERator");
            //DisturbanceProductDesc
            m_headerProductDesc = new Keysight.SA.Data.StringParameter();
            m_headerProductDesc.Key = NameStrings.MeasResultHeaderProductDesc;
            m_headerProductDesc.MaximumLength = 100;
            m_headerProductDesc.FormattedValue = "";
            m_headerProductDesc.DefaultValue = "";
            m_headerProductDesc.Value = "";
            m_headerProductDesc.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommand(m_headerProductDesc, ":MMEMory:RESults:PDEScription");
            //DisturbanceComment
            m_headerComment = new Keysight.SA.Data.StringParameter();
            m_headerComment.Key = NameStrings.MeasResultHeaderComment;
            m_headerComment.MaximumLength = 1000;
            m_headerComment.FormattedValue = "";
            m_headerComment.DefaultValue = "";
            m_headerComment.Value = "";
            m_headerComment.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommand(m_headerComment, ":MMEMory:RESults:COMMent");
            //DisturbanceMeasSetupStateState
            m_measSetupState = new Keysight.SA.Data.BooleanParameter();
            m_measSetupState.Key = NameStrings.MeasResultMeasSetupState;
            // The measurement setup and disturbance list sections default to included. The trace
            // section further down defaults to excluded.
            m_measSetupState.Value = m_measSetupState.DefaultValue = true;
            m_measSetupState.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            // The boolean switches are registered with SetScpiCommandAlias rather than
            // SetScpiCommand, unlike the text fields.
            SetScpiCommandAlias(m_measSetupState, ":MMEMory:RESults:MSETup");
            //DisturbancesListState
            m_distListState = new Keysight.SA.Data.BooleanParameter();
            m_distListState.Key = NameStrings.MeasResultDisturbanceListState;
            m_distListState.Value = m_distListState.DefaultValue = true;
            m_distListState.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommandAlias(m_distListState, ":MMEMory:RESults:DLISt");
            //DisturbancesTraceState
            m_traceState = new Keysight.SA.Data.BooleanParameter();
            m_traceState.Key = NameStrings.MeasResultDisturbanceTraceState;
            // The trace section is excluded by default, so it has to be turned on explicitly.
            m_traceState.Value = m_traceState.DefaultValue = false;
            m_traceState.SaveRecallType = BriroDor.InstInterfaces.SaveTypes.Distlist;
            SetScpiCommandAlias(m_traceState, ":MMEMory:RESults:TRACe");
        }
    }//end class
}
