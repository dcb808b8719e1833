/*
 * Binds a spectrum analyzer's per-marker parameters, all fetched by key from one shared data
 * dictionary, behind IMarkerFunctionality accessors. It adds the marker actions that act on them:
 * turning every marker off, zeroing a delta marker, and building a flat marker-table result.
 * Frequency-count bookkeeping is event driven. A change to any count state attaches or detaches
 * handlers on every marker's mode and bucket base, and those handlers keep each marker's count
 * result in step by copying a value, setting 0 or setting NaN. The nested step providers turn key
 * steps and knob ticks into new marker X and Y values by reading the same dictionary keys. The X
 * providers write the base X parameter and then return whatever the X parameter holds after that
 * write.
 */
using System;
using System.Collections;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using Agilent.Common.Data;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Holds no marker values of its own. Every field refers to a parameter fetched from the state
    /// dictionary, so writes through these references reach any other code holding the same
    /// dictionary entries.
    /// </summary>
    public class MarkerGroup : IMarkerFunctionality
    {
        #region Private vars

        //General Marker Params
        private IIntParameter _selectMarker;                              //Selectd Marker. Numbering is from 1..numMarkers
        private IBooleanParameter _selectedMarkerIsTime;
        private IEnumParameterArray _markerModes;                         //Which mode the current marker is in
        private ITimeFreqParameterArray _markerX;                            //Frequency in Hertz of marker slot i+1
        private ITimeFreqParameterArray _markerXAnnot;                       //Frequency in Hertz of marker annotation i+1
        private IDoubleParameterArray _markerXBase;

        //Marker Z Axis

        private ITimeFreqParameterArray _markerZ;
        private ITimeFreqParameterArray _markerZAnnot;
        private IDoubleParameterArray _markerZBase;
        private IIntParameterArray _markerZPos;                          //Absolute Z position if markers
        private IIntParameterArray _markerZSlotNumber;                        //In view mode, slot number for the marker, -1 if no marker
        private IIntParameterArray _markerZPosUI;

        private IIntParameterArray _refMarker;                           //Reference marker number - 0 if absolute
        private IIntParameterArray _markerTraceNum;                       //The trace that the marker readout is currently measuring
        private IBooleanParameterArray _markerTraceAuto;                  //marker automatically seeks trace

        private IMarkerYParameterArray _markerY;                         //Y power (in dBm) of marker slot i+1

        private IRelativeAmplitudeParameter _yRelative;
        private IDoubleParameter _yPercent;
        private ISwitchableParameterArray _yContainer;
        private IIntParameter _yType;


        private IMarkerYParameterArray _markerTableY;                    //Y value of the marker in marker table (in linear amplitude)
        private IDoubleParameterArray _ySymbol;                          //Yaxis marker symbol
        private IDoubleParameterArray _markerYBase;

        private IBooleanParameterArray _markerStates;                    //Whether the marker is displayed n the GUI
        private IDoubleParameterArray _markerPoint;                          //Bucket number displayed directly in the Marker Table
        private IDoubleParameterArray _markerPointBase;                          //Bucket number displayed directly in the Marker Table
        private IEnumParameterArray _markerReadOut;                      //Readout type for MarkerPoint
        private IBooleanParameterArray _markerReadAuto;                  //auto if true, man if false

        private ImmediateAction _allOff;                                 //All markers OFF
        private ImmediateAction _zeroDelta;

        private IBooleanParameter _coupledState;                         // are markers coupled - coupled means fixed (non-sweep, non-view) markers
                                                                           // coupled markers look like a single marker in the display
        private FixedPositionEnumParam _fixedMarkerPos;
        // note that the actual coupling state is meaningless unless there are at least two active fixed markers (and no active sweep/view markers?)

        //Parameters for Frequency Count Markers

        private IFrequencyParameter _markerCountMinFreq;
        private IFrequencyParameter _markerCountMaxFreq;
        private IBooleanParameterArray _markerCountState;
        private IFrequencyParameterArray _markerCountResults;
        private ITimeParameterArray _markerCountGateTime;
        private IBooleanParameterArray _markerCountGateTimeAuto;
        private IFrequencyParameterArray _markerCountResolution;
        private IBooleanParameterArray _markerCountResolutionAuto;

        private IDoubleParameterArray _traceSpan;
        private IDoubleParameterArray _traceSweepTime;

        private IEnumParameterArray _bwccMode;

        private IBooleanParameterArray _markerLines;

        private IBooleanParameter _markerTableState;
        private IBooleanParameter _markerTableResult;

        private IBooleanParameterArray _markerCoupledToTrace;

        #endregion

        /// <summary>
        /// Platform table, read once in the constructor.
        /// </summary>
        private Hashtable _platform;
        /// <summary>
        /// Shared dictionary that the constructor reads every parameter from. ZeroDeltaMarker, the
        /// presetting check and DataList all go back to it.
        /// </summary>
        private IDataDictionary _state;

        //Event handlers
        private System.EventHandler _fcModeHandler;
        /// <summary>
        /// Both handler delegates are built once in the constructor, and the same two instances are
        /// used for every += and -= on the marker parameters.
        /// </summary>
        private System.EventHandler _fcPointHandler;
        /// <summary>
        /// True while the two frequency-count handlers are attached to every marker's mode and
        /// bucket-base parameters. It stops OnMarkerCountStateChanged from attaching them twice
        /// when a second count marker turns on, and from detaching them while one count marker is
        /// still on.
        /// </summary>
        private bool _fcEventsActive;

        //Params
        private IBooleanParameter _selectEnabled;

        private IBooleanParameter _selectedMarkerToNormal;

        #region Constructors
        /// <summary>
        /// Precondition: the dictionary must hold every key fetched below with a compatible type,
        /// with NumMarkers and NUM_TRACES as boxed ints. The two ImmediateAction entries get new
        /// callbacks here, so after construction AllOffAction runs MarkerAllOff and ZeroDeltaAction
        /// runs ZeroDeltaMarker.
        /// </summary>
        public MarkerGroup(IDataDictionary state, YAxisUnitsParamFactory yUnitParams)
        {
            _platform = (Hashtable)state.SafeGet<Hashtable>("PlatformDatabase");
            _state = state;

            int numMarkers = (int) state["NumMarkers"];
            int numTraces = (int) state["NUM_TRACES"];

            //General Marker Stuff

            _selectMarker = _state.SafeGet<IIntParameter>("SelectedMarker");
            _selectedMarkerIsTime = _state.SafeGet<IBooleanParameter>("SelectedMarkerIsTime");
            _refMarker = _state.SafeGet<IIntParameterArray>("MarkerRef");
            _markerTraceNum = _state.SafeGet<IIntParameterArray>("MarkerTraceNum");
            _markerTraceAuto = _state.SafeGet<IBooleanParameterArray>("MarkerTraceAuto");

            //Markers

            _markerModes = _state.SafeGet<IEnumParameterArray>("MarkerMode");
            _markerStates = _state.SafeGet<IBooleanParameterArray>("MarkerState");

            _markerX = _state.SafeGet<ITimeFreqParameterArray>("MarkerX");
            _markerXAnnot = _state.SafeGet<ITimeFreqParameterArray>("MarkerXAnnot");
            _markerXBase = _state.SafeGet<IDoubleParameterArray>("MarkerXBase");

            _markerY = _state.SafeGet<IMarkerYParameterArray>("MarkerY");
            _yRelative = _state.SafeGet<IRelativeAmplitudeParameter>("MarkerYRelative");
            _yPercent = _state.SafeGet<IDoubleParameter>("MarkerYPercent");
            _yType = _state.SafeGet<IIntParameter>("MarkerYType");
            _yContainer = _state.SafeGet<ISwitchableParameterArray>("MarkerYContainer");

            _markerTableY = _state.SafeGet<IMarkerYParameterArray>("MarkerTableY");
            _ySymbol = _state.SafeGet<IDoubleParameterArray>("MarkerYSmybol");
            _markerYBase = _state.SafeGet<IDoubleParameterArray>("MarkerYBase");

            _markerZ = _state.SafeGet<ITimeFreqParameterArray>("MarkerZ");
            _markerZAnnot = _state.SafeGet<ITimeFreqParameterArray>("MarkerZAnnot");
            _markerZBase = _state.SafeGet<IDoubleParameterArray>("MarkerZBase");
            _markerZPos = _state.SafeGet<IIntParameterArray>("MarkerZPos");
            _markerZSlotNumber = _state.SafeGet<IIntParameterArray>("MarkerZSlotNumber");
            _markerZPosUI = _state.SafeGet<IIntParameterArray>("MarkerZPosUI");

            _markerCoupledToTrace = _state.SafeGet<IBooleanParameterArray>("MarkerCoupledOnTrace");

            _markerPoint = _state.SafeGet<IDoubleParameterArray>("MarkerXPoint");
            _markerPointBase = _state.SafeGet<IDoubleParameterArray>("MarkerXPointBase");
            _markerReadOut = _state.SafeGet<IEnumParameterArray>("MarkerXReadOut");
            _markerReadAuto = _state.SafeGet<IBooleanParameterArray>("MarkerXAuto");

            _allOff = _state.SafeGet<ImmediateAction>("AllOffAction");
            _allOff.CallbackDelegate = new MarkerAllOffDelegate(MarkerAllOff);

            _zeroDelta = _state.SafeGet<ImmediateAction>("ZeroDeltaAction");
            _zeroDelta.CallbackDelegate = new Action(ZeroDeltaMarker);
            //Two kinds of stuff: coupled and frequency count stuff

            _coupledState = _state.SafeGet<IBooleanParameter>("MarkerCoupledState");
            _fixedMarkerPos = _state.SafeGet<FixedPositionEnumParam>("FixedMarkerPositionType");

            _markerLines = _state.SafeGet<IBooleanParameterArray>("MarkerLines");

            _markerCountState = _state.SafeGet<IBooleanParameterArray>("MarkerCountState");
            _markerCountMinFreq = _state.SafeGet<IFrequencyParameter>("MarkerCountMinFreq");
            _markerCountMaxFreq = _state.SafeGet<IFrequencyParameter>("MarkerCountMaxFreq");
            _markerCountResults = _state.SafeGet<IFrequencyParameterArray>("MarkerCountResults");
            _markerCountGateTime = _state.SafeGet<ITimeParameterArray>("Marker Count Gate Time");
            _markerCountGateTimeAuto = (IBooleanParameterArray)state.SafeGet<IBooleanParameterArray>("MarkerCountGateTimeAuto");
            _markerCountResolution = _state.SafeGet<IFrequencyParameterArray>("MarkerCountResolution");
            _markerCountResolutionAuto = _state.SafeGet<IBooleanParameterArray>("MarkerCountResolutionAuto");

            _markerTableState = _state.SafeGet<IBooleanParameter>("MarkerTableState");
            _markerTableResult = _state.SafeGet<IBooleanParameter>("MarkerTableResult");

            _bwccMode = _state.SafeGet<IEnumParameterArray>("MarkerBWCCMode");

            // Unboxing requires the SpanDefault entry to be stored as a double; the cast throws
            // otherwise.
            double tempSpan = (double)_platform["SpanDefault"];

            _traceSpan = _state.SafeGet<IDoubleParameterArray>("TraceSpan");
            _traceSweepTime = _state.SafeGet<IDoubleParameterArray>("TraceSweepTime");

            _selectEnabled = _state.SafeGet<IBooleanParameter>("SelectMarkerEnableState");

            _selectedMarkerToNormal = (IBooleanParameter)_state.SafeGet<IBooleanParameter>("SelectMarkerToNormal");

            //add in the fc test state's value changed to check if the test is on or not for our test
            for (int i = 0; i < _markerCountState.Size; i++)
            {
                // Only the count-state parameters are watched from construction on. The mode and
                // bucket handlers are attached later, and only while at least one count marker is
                // on.
                _markerCountState[i].ValueChanged += new System.EventHandler(OnMarkerCountStateChanged);
            }

            _fcModeHandler = new System.EventHandler(OnFreqCountMarkerModeChanged);
            _fcPointHandler = new System.EventHandler(OnFreqCountMarkerXBktChanged);
        }//end MarkerGroup


        /// <summary>
        /// Recomputes from scratch whether any marker has counting on, no matter which count state
        /// fired, and switches the frequency-count listeners to match. Example: count turns on for
        /// marker 2 with none on before, so both handlers are attached to all markers. Turning
        /// marker 2 off again, with no other count on, detaches them.
        /// </summary>
        private void OnMarkerCountStateChanged (object sender, System.EventArgs e)
        {
            bool anyActive = false;

            //look for any active freq count test so that we can turn
            //on the freq count code for this test
            for (int i = 0; i < _markerCountState.Size; i++)
            {
                if (_markerCountState[i].Value == true)
                {
                    anyActive = true;
                    break;
                }
            }
            if (anyActive && !_fcEventsActive)
            {
                _fcEventsActive = true;
                // The loop bound comes from the mode array but also indexes the bucket-base array,
                // so the bucket-base array must be at least as long.
                for (int i = 0; i < _markerModes.Size; i++)
                {
                    _markerModes[i].ValueChanged += _fcModeHandler;
                    _markerPointBase[i].ValueChanged += _fcPointHandler;
                }
            }

            else if (! anyActive && _fcEventsActive)
            {
                _fcEventsActive = false;
                for (int i = 0; i < _markerModes.Size; i++)
                {
                    _markerModes[i].ValueChanged -= _fcModeHandler;
                    _markerPointBase[i].ValueChanged -= _fcPointHandler;
                }
            }
        }



        #endregion

        #region Public accessor methods

        public IIntParameter SelectMarker
        {
            get { return (_selectMarker); }
        }

        public IEnumParameterArray MarkerModes
        {
            get { return (_markerModes); }
            // Replacing the array does not move listeners already attached by
            // OnMarkerCountStateChanged; they stay on the elements of the previous array.
            set {_markerModes = value;}
        }

        public ITimeFreqParameterArray MarkerXPos
        {
            get { return (_markerX); }
        }

        public ITimeFreqParameterArray MarkerXPosAnnot
        {
            get { return (_markerXAnnot); }
        }

        public IDoubleParameterArray MarkerXBase
        {
            get { return (_markerXBase); }
        }

        public IIntParameterArray RefMarker
        {
            get { return (_refMarker); }
        }

        public IIntParameterArray MarkerTrace
        {
            get { return (_markerTraceNum); }
        }

        public IBooleanParameterArray MarkerTraceAuto
        {
            get { return _markerTraceAuto; }
        }

        public IDoubleParameterArray MarkerYPos
        {
            get { return (_markerY); }
        }

        public IDoubleParameterArray MarkerYContainer
        {
            get { return (_yContainer); }
        }

        public IDoubleParameterArray MarkerYBase
        {
            get { return (_markerYBase); }
        }

        public IDoubleParameterArray MarkerYSymbol
        {
            get { return (_ySymbol); }
        }

        public IBooleanParameterArray State
        {
            get { return (_markerStates); }
        }

        public IDoubleParameterArray MarkerXBucket
        {
            get { return (_markerPoint); }
        }

        public IDoubleParameterArray MarkerXBucketBase
        {
            get { return (_markerPointBase); }
        }

        public IEnumParameterArray MarkerXReadOut
        {
            get { return (_markerReadOut); }
        }

        public IBooleanParameterArray MarkerXScaleAutoMan
        {
            get { return (_markerReadAuto); }
        }

        public IIntParameterArray MarkerZPos
        {
            get { return _markerZPos; }
        }

        public IIntParameterArray MarkerZPosUI
        {
            get { return ((IIntParameterArray)(_markerZPosUI)); }
        }
        public IBooleanParameter MarkerCoupledState
        {
            get { return (_coupledState); }
        }

        public IBooleanParameter MarkerTableState
        {
            get { return (_markerTableState); }
        }

        public FixedPositionEnumParam FixedMarkerPosition
        {
            get { return (_fixedMarkerPos); }
        }

        public IBooleanParameterArray MarkerCountState
        {
            get { return (_markerCountState); }
        }

        public IFrequencyParameterArray MarkerCountResolution
        {
            get { return (_markerCountResolution); }
        }

        public IFrequencyParameterArray MarkerCountResults
        {
            get { return (_markerCountResults); }
            // The count handlers write results through this field, so a replacement array receives
            // their next writes.
            set { _markerCountResults = value; }
        }

        public ITimeParameterArray MarkerCountGateTime
        {
            get { return (_markerCountGateTime); }
        }

        public IBooleanParameterArray MarkerCountGateTimeAuto
        {
            get { return (_markerCountGateTimeAuto); }
        }

        public IEnumParameterArray BWCCMode
        {
            get { return (_bwccMode); }
        }

        public IBooleanParameterArray MarkerLines
        {
            get { return (_markerLines); }
        }

        public IDataDictionary DataList
        {
            // Returns the very dictionary the group was built from, not a copy.
            get { return _state; }
        }

        public IBooleanParameter SelectedMarkerToNormal
        {
            get
            {
                return _selectedMarkerToNormal;
            }
            set
            {
                _selectedMarkerToNormal = value;
            }
        }
        #endregion

        #region MarkerAllOff
        private delegate void MarkerAllOffDelegate();

        /// <summary>
        /// Turns off the display state of each marker, then selects marker 1 and clears coupling.
        /// Modes, count states and positions are left as they are. Markers that are already off are
        /// not written.
        /// </summary>
        public void MarkerAllOff()
        {

            for (int i = 0; i < _markerStates.Size; i++)
            {
                if (_markerStates[i].Value)
                {
                    _markerStates[i].Value = false;
                }
            }
            _selectMarker.Value = 1;

            _coupledState.Value = false;
        }
        #endregion

        #region CheckMarkerAllOff

        /// <summary>
        /// Returns true when no marker's display state is on, including for an empty array. The
        /// loop condition stops at the first marker found on.
        /// </summary>
        public bool CheckMarkerAllOff()
        {
            bool allOff = true;
            for (int i = 0; i < _markerStates.Size && allOff != false; i++)
            {
                if (_markerStates[i].Value)
                {
                    allOff = false;
                }
            }
            return allOff;
        }

        #endregion

        #region MarkerTableQuery

        /// <summary>
        /// Builds the flat marker-table result: six values per marker whose mode is not Off, in
        /// marker order. Mode, trace, X and the Y column come from this group's parameters.
        /// Band-function mode, width/key, the sixth column, unit and impedance come from the
        /// dictionary passed in.
        /// </summary>
        public SAListValue<double> MarkerTableQuery(IDataDictionary data)
        {
            // Column layout per row: marker number, trace number, X, Y in the selected unit, then
            // band width/key and the passed dictionary's MarkerY entry. The last two are NaN when
            // there is no band function.
            int numColumns = 6;
            // Sized as if every marker were on, then trimmed at the end. Example: with 4 markers
            // and only markers 1 and 3 on, this holds 24 slots, outIdx ends at 12, and a 12-value
            // copy is returned.
            double[] tmp = new double[numColumns * MarkerModes.Size];
            int outIdx = 0;
            IEnumParameterArray markerFuntions = data.SafeGet<IEnumParameterArray>("MarkerFunction");
            ITimeFreqParameterArray markerWidthKeys = data.SafeGet<ITimeFreqParameterArray>("MarkerWidthKey");
            IMarkerYParameterArray yStuff = data.SafeGet<IMarkerYParameterArray>("MarkerY");
            IEnumParameter<AntennaAmplitudeUnit> yUnits = data.SafeGet<IEnumParameter<AntennaAmplitudeUnit>>("Y Axis Unit");
            IImpedanceParameter impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            // Conversion of the Y column is applied only when the Y axis unit is not the enum's
            // default value.
            bool convert = yUnits.Value != default(AntennaAmplitudeUnit);

            for (int i = 0; i < MarkerModes.Size; ++i)
            {
                // Off markers leave no row at all, so a row's position need not match its marker
                // number; the first column carries the number.
                if ((MarkerMode)MarkerModes[i].Value != MarkerMode.Off)
                {
                    // Marker numbers in the result are 1-based, like SelectMarker.
                    tmp[outIdx] = i + 1;
                    tmp[outIdx + 1] = MarkerTrace[i].Value;
                    tmp[outIdx + 2] = this.MarkerXPos[i].Value;
                    // Y is passed to ConvertFromDbm, so the stored value must be in dBm. Without
                    // conversion the raw value goes out.
                    tmp[outIdx + 3] = convert ? YAxisConversion.ConvertFromDbm(MarkerYPos[i].Value, yUnits.Value, impedance)
                        : MarkerYPos[i].Value;

                    //Only add width and key for a band function marker.
                    BandFunctionMode mode = (BandFunctionMode)markerFuntions[i].Value;
                    if (mode != BandFunctionMode.Off)
                    {
                        tmp[outIdx + 4] = markerWidthKeys[i].Value;
                        tmp[outIdx + 5] = yStuff[i].Value;
                    }
                    else
                    {
                        // NaN keeps every row six values wide, so a reader can step through the
                        // list by six.
                        tmp[outIdx + 4] = Double.NaN;
                        tmp[outIdx + 5] = Double.NaN;
                    }
                    outIdx += numColumns;
                }
            }

            // Copies only when some marker was off; with no marker on the copy is empty. With
            // every marker on, the full buffer is returned as it is.
            if (outIdx != tmp.Length)
            {
                double[] values = new double[outIdx];
                Array.Copy(tmp, values, outIdx);
                return new SAListValue<double>(values);
            }
            else
            {
                return new SAListValue<double>(tmp);
            }


        }

        #endregion

        public IDoubleParameterArray TraceSpan
        {
            get
            {
                return _traceSpan;
            }
        }

        public IDoubleParameterArray TraceSweepTime
        {
            get
            {
                return _traceSweepTime;
            }
        }

        #region freqCountMarkerHandlers

        /****************************************
        * Freq Count Tests
        ***************************************/

        
        public void OnFreqCountMarkerModeChanged(object sender, System.EventArgs e)
        {


            // Runs on a mode change of any marker while counting is on. Count results are left as
            // they stand while Presetting is true.
            IBooleanParameter presetting = (IBooleanParameter) _state.SafeGet<IBooleanParameter>("Presetting");

            if (presetting.Value == true)
            {

                return;
            }

            //find active count marker
            bool anyActive = false;
            // Only the first marker with counting on is treated as the count marker. Later ones
            // are handled as ordinary markers in the else branch.
            int activeIndex = -1;

            for (int i = 0; i < _markerCountState.Size; i++)
            {
                if (_markerCountState[i].Value == true)
                {
                    anyActive = true;
                    activeIndex = i;
                    break;
                }
            }

            if (anyActive)
            {

                // sender is the mode parameter that changed, so its index in the mode array is the
                // slot whose mode moved.
                int slotNum = _markerModes.FindIndex(sender);
                // This branch updates the count marker itself; the else branch handles any other
                // marker whose mode moved.
                if (slotNum == activeIndex)
                {
                    MarkerMode tmpMode = (MarkerMode) _markerModes[slotNum].Value;
                    switch (tmpMode)
                    {
                        case MarkerMode.Off:
                            // Turning the count marker off also ends counting on it and clears
                            // results, as done in ToggleMarkerCountOff.
                            ToggleMarkerCountOff(slotNum);
                            break;

                        case MarkerMode.Delta:
                            //See if previously in ref mode with this point
                            int refMarkerIdx = ((IIntParameter) _refMarker[activeIndex]).Value - 1;
                            // The reference number is 1-based, so it must be nonzero here. When
                            // the reference sits on the same bucket (both truncated to int), the
                            // count result moves to the reference and this delta's own result
                            // restarts at 0. Example: reference 1 and delta 2 both at bucket 500
                            // gives slot 1 the old result of slot 2, and slot 2 becomes 0.0.
                            if((int) _markerPointBase[refMarkerIdx].Value ==
                                (int) _markerPointBase[slotNum].Value)
                            {

                                _markerCountResults[refMarkerIdx].Value =
                                    _markerCountResults[slotNum].Value;
                                _markerCountResults[slotNum].Value = 0.0;
                            }

                            break;

                        case MarkerMode.RefPoint:
                            // Only a move from Delta into RefPoint sets the result to the marker's
                            // X base; other routes into RefPoint keep the current result.
                            if ((MarkerMode) _markerModes[slotNum].PreviousValue == MarkerMode.Delta)
                            {
                                _markerCountResults[slotNum].Value = _markerXBase[slotNum].Value;
                            }

                            break;

                        case MarkerMode.Normal:
                            // NaN marks that the count marker, now a plain marker, has no count
                            // result to show.
                            _markerCountResults[slotNum].Value = double.NaN;
                            break;
                    }
                }
                else
                {
                    //NaN any non count markers
                    if (!double.IsNaN ((double)((IDoubleParameter)_markerCountResults[slotNum]).Value))
                    {
                        // Other markers lose any result they hold, except RefPoint markers, which
                        // keep theirs.
                        if ((MarkerMode)_markerModes[slotNum].Value != MarkerMode.RefPoint)
                        {
                            _markerCountResults[slotNum].Value = double.NaN;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Runs on a bucket-base change of any marker while counting is on. A RefPoint marker's
        /// result follows its new X base, and any other moved marker's result becomes NaN. Unlike
        /// the mode handler, this one also runs during a preset. It acts on whichever marker moved,
        /// not only the count marker.
        /// </summary>
        public void OnFreqCountMarkerXBktChanged(object sender, System.EventArgs e)
        {

            bool anyActive = false;
            int activeIndex = -1;

            for (int i = 0; i < _markerCountState.Size; i++)
            {
                if (_markerCountState[i].Value == true)
                {
                    anyActive = true;
                    activeIndex = i;
                    break;
                }
            }

            if (anyActive)
            {
                int slotNum = _markerPointBase.FindIndex(sender);

                // A negative slot means sender was not found in the bucket-base array, and the
                // change is ignored.
                if (slotNum >= 0)
                {
                    if ((MarkerMode)_markerModes[slotNum].Value == MarkerMode.RefPoint)
                    {
                        _markerCountResults[slotNum].Value = _markerXBase[slotNum].Value;
                    }
                    else
                    {
                        _markerCountResults[slotNum].Value = double.NaN;
                    }
                }
            }
        }
        #endregion

        #region Zero Delta

        /******************************************
        * Zeros out the selected Marker if it is in Delta mode.  If the selected  marker is not in Delta mode then nothing happens.
        */
        private void ZeroDeltaMarker()
        {
            // Delegates to the shared utility with the same dictionary. ZeroDeltaAction reaches
            // this through the callback set in the constructor.
            MarkerUtilities.ZeroDeltaMarker(_state);
        }
        #endregion

        #region Freq Count routines

        /// <summary>
        /// Ends counting on one marker and clears its result unless it is a RefPoint marker.
        /// Clearing the count state goes through the ValueChanged subscription made in the
        /// constructor. When the parameter raises ValueChanged and no other count is on, the mode
        /// and bucket listeners are detached.
        /// </summary>
        private void ToggleMarkerCountOff(int mkrIndex)
        {
            _markerCountState[mkrIndex].Value = false;

            if ((MarkerMode)_markerModes[mkrIndex].Value != MarkerMode.RefPoint)
            {
                _markerCountResults[mkrIndex].Value = double.NaN;
            }

            /**
             *  If the marker is in Delta mode, its reference marker 
             *  is cleared too unless that one is a RefPoint marker
             */
            if (((MarkerMode)_markerModes[mkrIndex].Value).Equals(MarkerMode.Delta))
            {
                // For a Delta marker, the 1-based reference number becomes an index. The
                // reference's result is cleared as well, because the Delta case of the mode
                // handler may have moved the count there.
                int refIdx = ((IIntParameter)(RefMarker[mkrIndex])).Value - 1;

                if ((MarkerMode)_markerModes[refIdx].Value != MarkerMode.RefPoint)
                {
                    _markerCountResults[refIdx].Value = double.NaN;
                }
            }
        }

        #endregion

                #region Listeners

        /// <summary>
        /// Key-step provider for one marker's X. Each call moves the marker's X base by one
        /// computed step and reports the resulting X.
        /// </summary>
        public class MarkerXStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDataDictionary m_parms;
            private int m_markerIndex;

            public MarkerXStepProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Only the sign of stepCount matters: 3 and 1 both give one step up, and 0 counts as a
            /// step down. Returns curVal unchanged when X is read only.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                if (!MarkerXStep.IsXChangeAllowed(m_markerIndex, m_parms))
                {
                    return curVal;
                }

                if(double.IsNaN(curVal))
                {
                    // A NaN X is stepped only for a Delta marker; in any other mode it is returned
                    // unchanged.
                    IEnumParameterArray theModes = (IEnumParameterArray)m_parms["MarkerMode"];

                    MarkerMode aMode = (MarkerMode)theModes[m_markerIndex].Value;
                    if (aMode != MarkerMode.Delta)
                    {
                        return curVal;
                    }
                }

                IIntParameterArray theTraceNums = (IIntParameterArray)m_parms["MarkerTraceNum"];
                // Marker trace numbers are 1-based. The resulting index picks that trace's span
                // and sweep time.
                int trace = theTraceNums[m_markerIndex].Value - 1;
                double tSpan = ((IDoubleParameterArray)m_parms["TraceSpan"])[trace].Value;
                double tSweepTime = ((IDoubleParameterArray)m_parms["TraceSweepTime"])[trace].Value;
                
                double xStep;

                IEnumParameterArray theReadOuts = (IEnumParameterArray)m_parms["MarkerXReadOut"];
                MarkerReadOutType readOut = (MarkerReadOutType)theReadOuts[m_markerIndex].Value;

                IBooleanParameterArray theMarkerXAutoMan = (IBooleanParameterArray)m_parms["MarkerXAuto"];

                IBooleanParameter cfStateParam = (IBooleanParameter)m_parms["Center Frequency Step State"];


                // The center-frequency step is used only when three conditions hold: the span is
                // positive, the readout is frequency or readout scaling is auto, and the
                // step-state flag is false. Otherwise the step is a tenth of the span, or a tenth
                // of the sweep time at zero span. Example: a manual time readout at span 2 MHz
                // gives 200 kHz. At span 0 with a 10 ms sweep it gives 1 ms.
                if ((tSpan > 0) &&
                    ((readOut == MarkerReadOutType.Frequency) || (theMarkerXAutoMan[m_markerIndex].Value)) &&
                    (!cfStateParam.Value))
                {
                    //normal span
                    xStep = ((IFrequencyParameter)m_parms["Center Frequency Step"]).Value;
                }
                else
                {
                    xStep = (tSpan > 0) ? 0.1 * tSpan : 0.1 * tSweepTime;
                }



                int posNeg = stepCount > 0 ? 1 : -1;
                IDoubleParameterArray theMarkerXArray = (IDoubleParameterArray)m_parms["MarkerXBase"];
                // The base value is written, not X itself. The returned value is read back from
                // MarkerX after the write.
                theMarkerXArray[m_markerIndex].Value += posNeg * xStep;


                IDoubleParameterArray theMarkerX = (IDoubleParameterArray)m_parms["MarkerX"];


                return theMarkerX[m_markerIndex].Value;
            }

        }// End MarkerXStepProvider


        /// <summary>
        /// Knob provider for one marker's X. Each tick moves the X base by one sweep-point spacing
        /// from MarkerXStep.CalcVal.
        /// </summary>
        public class MarkerXRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDataDictionary m_parms;
            private int m_markerIndex;

            public MarkerXRpgProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            /// <summary>
            /// Returns curVal unchanged when the base X is NaN or X is read only. Example: span 1
            /// MHz over 1001 points gives 1 kHz per tick, so 5 ticks from 100 MHz land at 100.005
            /// MHz.
            /// </summary>
            public double GetNextValue(double curVal, int rpgTicks)
            {
                IDoubleParameterArray theMarkerXArray = (IDoubleParameterArray)m_parms["MarkerXBase"];
                double markerXPos = theMarkerXArray[m_markerIndex].Value;

				if (double.IsNaN(markerXPos) || !MarkerXStep.IsXChangeAllowed(m_markerIndex, m_parms))
                {
                    return curVal;
                }

                double xStep = MarkerXStep.CalcVal(m_markerIndex, m_parms);

                double newMarkerXPos = markerXPos + xStep * rpgTicks;

                // Snaps values within 1e-15 of zero to exactly 0. Stepping back to the origin then
                // does not leave a tiny floating residue from repeated additions.
                if (Math.Abs(newMarkerXPos) < 1e-15)
                {
                    theMarkerXArray[m_markerIndex].Value = 0.0;
                }
                else
                {
                    theMarkerXArray[m_markerIndex].Value = newMarkerXPos;
                }

                IDoubleParameterArray theMarkerX = (IDoubleParameterArray)m_parms["MarkerX"];


                return theMarkerX[m_markerIndex].Value;
            }
        }// End MarkerXRpgProvider

        public class MarkerXStep
        {
            /// <summary>
            /// Returns the spacing between adjacent sweep points of the marker's trace. That is
            /// span/(points-1), or sweep time/(points-1) at zero span, and 0 with one point or
            /// fewer. Sweep points and sweep time come from GpsaDataInjector, while span is read
            /// from TraceSpan.
            /// </summary>
            public static double CalcVal(int markerIndex, IDataDictionary param)
            {
                GpsaDataInjector gpsaInjector = param.SafeGet<GpsaDataInjector>("GpsaDataInjector");
                
                IIntParameterArray theTraceNums = (IIntParameterArray)param["MarkerTraceNum"];
                int trace = theTraceNums[markerIndex].Value - 1;

                //Get the sweep points for this trace
                IIntParameter theSweepPoints = gpsaInjector.GetSweepPoints(param, trace);
                int sweepPoints = theSweepPoints.Value;

                double tSpan = ((IDoubleParameterArray)param["TraceSpan"])[trace].Value;

                ITimeParameter theSweepTime = gpsaInjector.GetSweepTime(param, trace);
                double tSweepTime = theSweepTime.Value;

                //sweep points = 1 => ZeroSpan mode, also dont want to divide by zero
                if (sweepPoints <= 1)
                {
                    // Returning 0 avoids dividing by zero. Knob ticks then rewrite X with the same
                    // value.
                    return 0;
                }
                else if (tSpan == 0)
                {
                    //if swept, zero-span the zero span. 
                    return tSweepTime / (sweepPoints - 1);
                }
                else
                {
                    // Example: span 10 MHz and 401 points give 25 kHz per point.
                    return tSpan / (sweepPoints - 1);
                }
            }

            /// <summary>
            /// X is read only in one case: the marker is a RefPoint and its band function is not
            /// Off. Every other combination allows a change. Both X providers check this before
            /// moving X.
            /// </summary>
            public static bool IsXChangeAllowed(int markerIndex, IDataDictionary param)
            {

                IEnumParameterArray theModeArray = (IEnumParameterArray)param["MarkerMode"];
                IEnumParameterArray theMarkerFunctions = (IEnumParameterArray)param["MarkerFunction"];

                //If marker is in Reference Mode and has a band function on, the x-value is read only
                if ((((MarkerMode)theModeArray[markerIndex].Value).Equals(MarkerMode.RefPoint))
                    &&
                    (!((BandFunctionMode)theMarkerFunctions[markerIndex].Value).Equals(BandFunctionMode.Off)))
                {
                    return false;
                }

                return true;
            }
        }


        /// <summary>
        /// Key-step provider for a marker's Y. It returns a new value instead of writing a
        /// parameter, and it does not keep the marker index.
        /// </summary>
        public class MarkerYStepProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDataDictionary m_parms;

            public MarkerYStepProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
            }

            /// <summary>
            /// One step is one division on a log scale, else 1.0. stepCount only sets the
            /// direction, and 0 counts as up. NaN is returned unchanged. Example: on a log scale
            /// with 10 per division, an up step takes -20 to -10.
            /// </summary>
            public double GetNextValue(double curVal, int stepCount)
            {
                if (double.IsNaN(curVal))
                {
                    return curVal;
                }

                double yStep;

                ScaleTypeEnumParam theScaleType = 
                    (ScaleTypeEnumParam) m_parms["Y Scale Type"];
                if (theScaleType.Value == ScaleType.Log)
                {
                    IRelativeAmplitudeParameter theYScalePerDiv =
                        (IRelativeAmplitudeParameter) m_parms["YScalePerDiv"];
                    yStep = theYScalePerDiv.Value;
                }
                else
                {
                    yStep = 1.0;
                }

                if (stepCount < 0)
                {
                    return curVal - yStep;
                }

                return curVal + yStep;
            }

        }// End MarkerYStepProvider


        /// <summary>
        /// Knob provider for a marker's Y. Besides returning the new value, each call sets the Y
        /// parameter's ticks per revolution to match the scale type.
        /// </summary>
        public class MarkerYRpgProvider : INumericStepProvider, INumericStepProvider<double>
        {
            private IDataDictionary m_parms;
            private int m_markerIndex;

            /// <summary>
            /// Ticks per revolution written to the Y parameter: 24 on a linear scale, 192 on a log
            /// scale.
            /// </summary>
            private const int RPG_LIN_RATE = 24;
            private const int RPG_LOG_RATE = 192;

            public MarkerYRpgProvider(int markerIndex, IDataDictionary state)
            {
                m_parms = state;
                m_markerIndex = markerIndex;
            }

            public double GetNextValue(double curVal, int numTicks)
            {
                if (double.IsNaN(curVal))
                {
                    return curVal;
                }

                IMarkerYParameterArray theYArray = (IMarkerYParameterArray)m_parms["MarkerY"];
                IEnumParameter theScaleType = (IEnumParameter)m_parms["Y Scale Type"];
                IDoubleParameter theScacePerDivParm = (IDoubleParameter)m_parms["YScalePerDiv"];

                double delta;
                if (((ScaleType)theScaleType.Value) == ScaleType.Log)
                {
                    theYArray[m_markerIndex].RpgTicksPerRevolution = RPG_LOG_RATE;
                    // A log step is one hundredth of a division, with a floor of 0.01. Example: 10
                    // per division gives 0.1 per tick, while 0.5 per division would give 0.005 and
                    // is raised to 0.01.
                    delta = (double)theScacePerDivParm.Value / 100.0;
                    if (delta < 0.01)
                    {
                        delta = 0.01;
                    }// else, 1dB/dB2 works
                }
                else//ScaleType.Lin
                {
                    theYArray[m_markerIndex].RpgTicksPerRevolution = RPG_LIN_RATE;
                    // A linear scale uses a fixed 0.1 per tick, independent of the per-division
                    // setting.
                    delta = 0.1;
                }

                // Unlike the key-step providers, the tick count scales the move: 3 ticks at 0.1
                // add 0.3.
                return curVal + numTicks * delta;
            }
        }// End MarkerYRpgProvider
        
        #endregion Listeners
    }//end MarkerGroup


}//end BriroDor.GPSA
