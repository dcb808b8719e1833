/*
 * Connects the measure-at-marker feature of a GPSA measurement to that measurement's shared data
 * dictionary and to the SCPI tree. The constructor looks up each MAM parameter by key and hooks
 * change handlers that keep paired parameters in step: the coupling enum with its boolean twin,
 * and the BWCC dwell and detector switches with entries of the per-detector arrays. AddScpi
 * registers one marker-suffixed command/query pair under CALCulate:MARKer:FUNCtion:MAMarker and a
 * second pair under MEASure:EMI:MARKer. Both pairs route to MAMarkerCommand, which selects the
 * marker and fires the set-marker action, and to MAMarkerQuery, which also fires the measure
 * action and parses the detector results. The three ImmediateAction objects start empty, and the
 * two SCPI methods run whatever their CallbackDelegate holds at call time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using BriroDor.Application;
using Keysight.SA.Data.CdfExtensions;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.PlatformDatabase;
using BriroDor.Measurements;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;

namespace BriroDor.GPSA
{
    public class MaMarkerGroup
    {
        /// <summary>
        /// Receives the numeric suffix of the SCPI node, which is the marker number.
        /// </summary>
        public delegate void MAMarkerCommandDelegate(int suffix);
        /// <summary>
        /// The four outputs are written, in order, into the four numeric parameters that AddScpi
        /// attaches to the query: the three detector values and then the frequency.
        /// </summary>
        public delegate void MAMarkerQueryDelegate(int suffix, out double r1, 
            out double r2, out double r3, out double r4);
        IBooleanParameter _mamActive;
        IBooleanParameter _mamTotalllyActive;
        IBooleanParameter _mamWindow;
        IBooleanParameter _mamWindowGUI;
        IBooleanParameter _mamCenterPresel;
        IEnumParameter _mamPosition;
        IEnumParameter _mamCoupling;
        IBooleanParameter _mamCouplingBool;
        IFrequencyParameter _mamFrequency;
        IAmplitudeParameterArray _mamDetValue;
        IFrequencyParameterArray _mamRbw;
        IEnumParameterArray _mamDetector;
        ITimeParameterArray _mamDetDwell;
        private  ITimeParameter _mamDetDwellBwcc;
        private IBooleanParameter _mamDetectorAverageBwcc;
        private IBooleanParameter _mamDetectorQPeakBwcc;
        /// <summary>
        /// When false, AddScpi registers nothing and the "MeasureAtMarker" key is never added to
        /// the dictionary.
        /// </summary>
        bool _allScpi = true;
        /// <summary>
        /// Invoked by MAMarkerQuery after the marker has been selected, so that detector values are
        /// produced for that marker.
        /// </summary>
        ImmediateAction _measureAtMarker;
        ImmediateAction _measureAtMarkerUI;
        /// <summary>
        /// Invoked by MAMarkerCommand right after SelectedMarker is updated.
        /// </summary>
        ImmediateAction _measureAtMarkerSetMarker;

        IDataDictionary _state;
        Hashtable _platformDatabase;
        /// <summary>
        /// Read from the "NumMarkers" entry and used to build each marker numeric suffix element in
        /// AddScpi.
        /// </summary>
        private int _maxNumMarkers;
        private GPSAMeasurement _gpsaMeas;
        /// <summary>
        /// Holds each single-valued parameter fetched by the constructor, and the next list holds
        /// each array parameter.
        /// </summary>
        private List<IParameter> _paramList;
        private List<IParameterArray> _paramArrayList;

        /// <summary>
        /// The unboxing cast on "NumMarkers" throws unless that entry holds a boxed int.
        /// </summary>
        public MaMarkerGroup(GPSAMeasurement gpsaMeas, bool allScpi = true)
        {
            _state = gpsaMeas.DataDictionary;
            _allScpi = allScpi;
            _gpsaMeas = gpsaMeas;
            _platformDatabase = _state.SafeGet<Hashtable>("PlatformDatabase");
            _maxNumMarkers = (int)_state["NumMarkers"];
            _paramList = new List<IParameter>(); 
            _paramArrayList = new List<IParameterArray>();

            _mamActive = _state.SafeGet<IBooleanParameter>("MAMActive");
            _paramList.Add(_mamActive);
            _mamTotalllyActive = _state.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _paramList.Add(_mamTotalllyActive);
            _mamWindow = _state.SafeGet<IBooleanParameter>("MAMWindow");
            _paramList.Add(_mamWindow);
            _mamWindowGUI = _state.SafeGet<IBooleanParameter>("MAMGUIWindow");
            _paramList.Add(_mamWindowGUI);
            _mamCoupling = _state.SafeGet<IEnumParameter>("MAMCoupling");
            // With the handler subscribed on the next pair, each side of the coupling pair writes
            // to the other, so a change on either side is mirrored.
            _mamCoupling.ValueChanged += OnMamCouplingValueChanged;
            _paramList.Add(_mamCoupling);

            _mamCouplingBool = _state.SafeGet<IBooleanParameter>("MAMCouplingBool");
            _mamCouplingBool.ValueChanged += OnMamCouplingBoolValueChanged;
            _paramList.Add(_mamCouplingBool);

            _mamPosition = _state.SafeGet<IEnumParameter>("MAMPosition");
            _paramList.Add(_mamPosition);
            _mamCenterPresel = _state.SafeGet<IBooleanParameter>("MAMCenterPresel");
            _paramList.Add(_mamCenterPresel);
            _mamDetector = _state.SafeGet<IEnumParameterArray>("MAMDetector");
            _paramArrayList.Add(_mamDetector);
            _mamDetDwell = _state.SafeGet<ITimeParameterArray>("MAMDetDwell");
            _paramArrayList.Add(_mamDetDwell);

            _mamDetDwellBwcc = _state.SafeGet<ITimeParameter>("MAMDetDwellBwcc");
            // Forwards dwell edits into the first entry of the per-detector dwell array.
            _mamDetDwellBwcc.ValueChanged += this.OnmamDetDwellBwccValueChanged;
            _paramList.Add(_mamDetDwellBwcc);

            _mamDetectorAverageBwcc
                = _state.SafeGet<IBooleanParameter>("MAMDetAverageBwcc");
            // Drives the third detector slot from this switch.
            _mamDetectorAverageBwcc.ValueChanged += this.OnMamDetectorAverageBwccValueChanged;
            _paramList.Add(_mamDetectorAverageBwcc);

            _mamDetectorQPeakBwcc = _state.SafeGet<IBooleanParameter>("MAMDetQPeakBwcc");
            // Drives the second detector slot from this switch.
            _mamDetectorQPeakBwcc.ValueChanged += this.OnMamDetectorQPeakBwccValueChanged;
            _paramList.Add(_mamDetectorQPeakBwcc);

            _mamDetValue = _state.SafeGet<IAmplitudeParameterArray>("MAMDetValue");
            _paramArrayList.Add(_mamDetValue);
            _mamRbw = _state.SafeGet<IFrequencyParameterArray>("MAMRbw");
            _paramArrayList.Add(_mamRbw);

            _mamFrequency = _state.SafeGet<IFrequencyParameter>("MAMFrequency");
            _paramList.Add(_mamFrequency);

            _measureAtMarker = new ImmediateAction(); 

            // Added for MeasureAtMarkerUI and MeasureAtMarkerSetMarker commands
            _measureAtMarkerUI = new ImmediateAction();
            _measureAtMarkerSetMarker = new ImmediateAction();

            bool maActivated = MAMarker.CheckMaMAvailable(false); // test only, no ui warning

            string maMmntUnavailable = ApplicationResourceHelper.GetMessage
                (BriroDor.Application.ResourceCatalog.files.Common.CommonResources.MeasurementUnavailable);
        }

        #region MeasureAtMarkerUI reverse options

        /// <summary>
        /// Each node is looked up first and created only when absent, so nodes added by other
        /// groups survive. If a MAMarker or MEASure:EMI:MARKer node already exists, the command and
        /// query built here are not attached to it.
        /// </summary>
        public void AddScpi(ScpiTree tree) // for MeasureAtMarkerUI command
        {
            if (_allScpi)
            {

                // keep any other nodes (this node will be added to first)
                ScpiNode calcNode = tree.FindNode("CALCulate");
                if (calcNode == null)
                {
                    calcNode = new ScpiNode("CALCulate", null); 
                    tree.AddNodeToRoot(calcNode);
                }

                ScpiNode markerNode = tree.FindNode("CALCulate:MARKer");
                if (markerNode == null)
                {
                    markerNode = calcNode.AddChild("MARKer");
                    // A new suffix element is created only when the MARKer node is created here;
                    // otherwise the existing node's suffix element is reused by the actions below.
                    markerNode.NumericSuffix = new SANumericSuffixDataElement(false, _maxNumMarkers, false);
                }

                CommandUIAction act =
                    new CommandUIAction(new MAMarkerCommandDelegate(MAMarkerCommand), null, markerNode.NumericSuffix);
                ScpiCommand cmd = new ScpiCommand(null, act);

                // The DataElements of these four parameters receive r1 to r4 from MAMarkerQuery
                // and are then formatted as the query response.
                ScpiNumericParameter p1 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter p2 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter p3 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter p4 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));

                QueryUIAction act2 =
                    new QueryUIAction(new MAMarkerQueryDelegate(MAMarkerQuery), null, markerNode.NumericSuffix,
                    p1.DataElement, p2.DataElement, p3.DataElement, p4.DataElement);
                ScpiQuery qry = new ScpiQuery(null, act2, p1, p2, p3, p4);

                ScpiNode functionNode = tree.FindNode("CALCulate:MARKer:FUNCtion");
                if (functionNode == null)
                {
                    functionNode = markerNode.AddChild("FUNCtion");
                }
                // The node found by this lookup gets no command or query from this method; only a
                // newly created MAMarker child gets them.
                ScpiNode mamNode = tree.FindNode("CALC:MARK:FUNC:MAM");
                if (mamNode == null)
                {
                    mamNode = functionNode.AddChild("MAMarker", cmd, qry);
                }

                // create MEASure:EMI:MARKer
                ScpiNode measNode = tree.FindNode("MEASure");
                if (measNode == null)
                {
                    measNode = new ScpiNode("MEASure", null);
                    tree.AddNodeToRoot(measNode);
                }

                ScpiNode emiNode = tree.FindNode("MEASure:EMI");
                if (emiNode == null)
                {
                    emiNode = measNode.AddChild("EMI");
                }

                // The MEASure branch gets its own suffix element, so its suffix is parsed
                // independently of the CALCulate:MARKer node.
                SANumericSuffixDataElement measNumericSuffix =
                    new SANumericSuffixDataElement(false, _maxNumMarkers, false);
                CommandUIAction measAct =
                    new CommandUIAction(new MAMarkerCommandDelegate(MAMarkerCommand), null, measNumericSuffix);
                ScpiCommand measCmd = new ScpiCommand(null, measAct);

                ScpiNumericParameter measP1 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter measP2 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter measP3 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));
                ScpiNumericParameter measP4 = new ScpiNumericParameter(
                    new DoubleDataElement(0.0, AccuracyFactory.Relative(5)));

                QueryUIAction measAct2 =
                    new QueryUIAction(new MAMarkerQueryDelegate(MAMarkerQuery), null, measNumericSuffix,
                    measP1.DataElement, measP2.DataElement, measP3.DataElement, measP4.DataElement);
                ScpiQuery measQry = new ScpiQuery(null, measAct2, measP1, measP2, measP3, measP4);

                ScpiNode measureMarkerNode = tree.FindNode("MEASure:EMI:MARKer");
                if (measureMarkerNode == null)
                {
                    measureMarkerNode = emiNode.AddChild("MARKer", measCmd, measQry);
                    measureMarkerNode.NumericSuffix = measNumericSuffix;
                }

                // also register MeasureAtMarkerUI
                _state.Add("MeasureAtMarker", _measureAtMarkerUI);

            }
        }
        #endregion


        /// <summary>
        /// Standard maps to true, and every other enum value maps to false.
        /// </summary>
        void OnMamCouplingValueChanged(object sender, EventArgs e)
        {
            IEnumParameter param = (IEnumParameter)sender;
            if ((BwAndAverageType)param.Value == BwAndAverageType.Standard)
            {
                _mamCouplingBool.Value = true;
            }
            else
            {
                _mamCouplingBool.Value = false;
            }
        }

        /// <summary>
        /// True maps back to Standard and false maps to Normal. For example, setting the coupling
        /// to Normal sets the boolean to false, and that writes Normal again.
        /// </summary>
        void OnMamCouplingBoolValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter param = (IBooleanParameter)sender;
            if (param.Value == true)
            {
                _mamCoupling.Value = BwAndAverageType.Standard;
            }
            else
            {
                _mamCoupling.Value = BwAndAverageType.Normal;
            }
        }


        /// <summary>
        /// For example, turning the switch on sets detector index 1 to QpeakCIS3, and turning it
        /// off sets it back to Peak.
        /// </summary>
        void OnMamDetectorQPeakBwccValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter param = (IBooleanParameter)sender;
            if (param.Value)
            {
               
                _mamDetector[1].Value = DetectorMAM.QpeakCIS3;
            }
            else
            {
                _mamDetector[1].Value = DetectorMAM.Peak;
            }
            
        }
        /// <summary>
        /// Turning the switch on sets detector index 2 to AverageCIS3, and turning it off sets it
        /// back to Peak.
        /// </summary>
        void OnMamDetectorAverageBwccValueChanged(object sender, EventArgs e)
        {
            IBooleanParameter param = (IBooleanParameter)sender;
            if (param.Value)
            {
                _mamDetector[2].Value = DetectorMAM.AverageCIS3;
            }
            else
            {
                _mamDetector[2].Value = DetectorMAM.Peak;
            }
        }


        /// <summary>
        /// The dwell is copied only while entry 0 is enabled. A disabled entry keeps its previous
        /// value, and enabling it later does not copy the dwell.
        /// </summary>
        void OnmamDetDwellBwccValueChanged(object sender, EventArgs e)
        {
            ITimeParameter param = (ITimeParameter)sender;
            if (_mamDetDwell[0].Enabled == true)
            {
                _mamDetDwell[0].Value = param.Value;
            }
        }


        // This command's suffix is 1 based.
        public void MAMarkerCommand(int suffix)
        {
            // Updating SelectedMarker before invoking the callback ensures the set-marker action
            // sees the new marker. For example, MARK3 sets the value 3.
            IIntParameter selectedParam = _state["SelectedMarker"] as IIntParameter;
            selectedParam.Value = suffix;

            // DynamicInvoke is called with no arguments, so the assigned callback must take no
            // parameters.
            _measureAtMarkerSetMarker.CallbackDelegate.DynamicInvoke();
        }

        // The method that gets executed by :MEASure:EMI:MARKer and MeasureAtMarkerUI
        // This command's suffix is 1 based.
        public void MAMarkerQuery(int suffix, out double r1, out double r2, out double r3, out double r4)
        {
            // When the feature is unavailable, all four outputs are -999, and no marker is
            // selected and no measurement runs.
            if (!MAMarker.CheckMaMAvailable())
            {
                r1 = r2 = r3 = r4 = -999; 
                return;
            }

            // These initial values are never observable as returned from this
            // method, but can be useful for debugging purposes.
            r1 = 1.2;
            r2 = 3.4;
            r3 = 5.6; 
            r4 = 7.9;

            // The order matters: select the marker, then measure, then read the values. Reading
            // before the measure call would return the values held from the previous run.
            MAMarkerCommand(suffix); // sets selected marker
            _measureAtMarker.CallbackDelegate.DynamicInvoke();

            // invariant culture, or pressing . on some other machines yields a
            // parse error
            
            string s = "";
            // Only the first space-separated token is parsed, with the invariant culture. For
            // example, "42.5 dBuV" yields "42.5" and then 42.5. Detector array indices 0, 1 and 2
            // fill r1, r2 and r3.
            s = _mamDetValue[0].FormattedValue;
            string[] words = s.Split(' ');
            r1 = (double)Convert.ToDouble(words[0], System.Globalization.CultureInfo.InvariantCulture);

            s = _mamDetValue[1].FormattedValue;
            words = s.Split(' ');
            r2 = (double)Convert.ToDouble(words[0], System.Globalization.CultureInfo.InvariantCulture);

            s = _mamDetValue[2].FormattedValue;
            words = s.Split(' ');
            r3 = (double)Convert.ToDouble(words[0], System.Globalization.CultureInfo.InvariantCulture);

            // The frequency is read as a raw value, so it needs no string parsing.
            r4 = _mamFrequency.Value;

            // the formatted value is e.g. "-25.0 dBm"; only the number is parsed
            // out of this string, since the units are already known
        }

        /// <summary>
        /// Exposes the action whose callback MAMarkerQuery runs after the marker has been selected.
        /// </summary>
        public ImmediateAction MeasureAtMarker
        {
            get { return _measureAtMarker; }
        }
        /// <summary>
        /// This is the action registered under the "MeasureAtMarker" key when AddScpi runs with
        /// _allScpi true.
        /// </summary>
        public ImmediateAction MeasureAtMarkerUI
        {
            get { return _measureAtMarkerUI; }
        }
        /// <summary>
        /// Exposes the action whose callback MAMarkerCommand runs after updating SelectedMarker.
        /// </summary>
        public ImmediateAction MeasureAtMarkerSetMarker
        {
            get { return _measureAtMarkerSetMarker; }
        }
    }
}
