/*
 * Sets up twelve markers: arrays of X-position parameters, a continuous-peak-search flag array and
 * peak-search actions, all registered under SCPI command paths built from the given name. The
 * constructor hands the marker count and data handler to the base class, then creates the
 * parameter arrays, then the actions, and only then binds both to command strings. The X arrays
 * get their values through getter methods of the data handler. The peak-search actions do no
 * searching themselves: each one passes the marker index on to a public event, so whoever
 * subscribes does the work.
 */
using System;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using DataationCDMA = Keysight.SA.Dataation.CDMA.Generated;

namespace BriroDor.Measurements.TdEvm
{
    // Factory class for TDSCDMA EVM Marker State
    // classes.
    [DesignerCategory("")]
    public class TdscdmaEvmMarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Marker count used for the base class, for every array's Size, for the setup loop bound
        /// and inside the SCPI paths as "MARKer&lt;12&gt;"; a change here changes all of them
        /// together.
        /// </summary>
        private static int MARKER_NUM = 12;

        /// <summary>
        /// Per-marker X position in chips, read through the data handler's chip getter.
        /// </summary>
        private IDoubleParameterArray m_markerXChipArray;
        private IDoubleParameterArray m_markerXDisplayDataArray;
        private ITimeParameterArray m_markerXTimeDisplayDataArray;
        /// <summary>
        /// Per-marker continuous peak search on/off flags, all starting false.
        /// </summary>
        private IBooleanParameterArray m_continuousPeakSearch;

        /// <summary>
        /// Each action below raises the matching event, except the all-off action, which takes no
        /// marker index.
        /// </summary>
        private ImmediateAction m_markerMax;
        private ImmediateAction m_markerMin;
        private ImmediateAction m_markerNext;
        private ImmediateAction m_markerNextLower;
        private ImmediateAction m_markerNextHigher;
        private ImmediateAction m_markerNextLeft;
        private ImmediateAction m_markerNextRight;
        private ImmediateAction m_markerPkToPk;

        private ImmediateAction m_markerAllOff;

        /// <summary>
        /// Kept so InitializeDataObjects can bind the handler's getter methods to the X arrays.
        /// </summary>
        private readonly TdscdmaEvmMarkerDataHandler _dataHandler;
        /// <summary>
        /// Subscribers do the actual peak search for the marker index they receive; an event with
        /// no subscriber makes its command do nothing.
        /// </summary>
        public event PeakSearchDel MarkerMaxCalled;
        public event PeakSearchDel MarkerMinCalled;
        public event PeakSearchDel NextLowerCalled;
        public event PeakSearchDel NextHigherCalled;
        public event PeakSearchDel NextLeftCalled;
        public event PeakSearchDel NextRightCalled;
        public event PeakSearchDel PkToPkCalled;
        public event MarkerAllOffDel MarkerAllOffCalled;

        public TdscdmaEvmMarkerStateFactory (string scpiName, Type markerYType, Type markerXType,
            Enum markerTraceDefaultValue, TdscdmaEvmMarkerDataHandler dataHandler)
            : base(scpiName, MARKER_NUM, markerYType, markerXType, markerTraceDefaultValue, dataHandler)
        {
            // Must be assigned before InitializeDataObjects, which builds delegates from this
            // handler's methods; SetupScpiCommands must come last because it reads the fields the
            // two init methods assign.
            _dataHandler = dataHandler;
            InitializeDataObjects();
            InitializeImmediateActions();
            SetupScpiCommands(scpiName);
        }

        private void InitializeDataObjects()
        {
            // Each X array is built around a handler getter, so its values come from the handler;
            // NoSettingChecking is applied to all three arrays.
            m_markerXChipArray = new ExtendedDoubleParameterArray(_dataHandler.GetMarkerScpiXChip)
                {Key = "MarkerChip", DefaultValue = 0.0, Size = MARKER_NUM, SaveRecallType = DataationCDMA.RecallType.NoSettingChecking};
            m_markerXDisplayDataArray = new ExtendedDoubleParameterArray(_dataHandler.GetMarkerDisplayScpiXData)
                {Key = "MarkerXDisplayValue", DefaultValue = 0.0, Size = MARKER_NUM, SaveRecallType = DataationCDMA.RecallType.NoSettingChecking};
            m_markerXTimeDisplayDataArray = new ExtendedTimeParameterArray(_dataHandler.GetMarkerTimeDisplayScpiXData)
                {Key = "MarkerXTimeDisplayValue", DefaultValue = 0.0, Size = MARKER_NUM, SaveRecallType = DataationCDMA.RecallType.NoSettingChecking};

            // Unlike the X arrays, this one gets no getter and no recall type.
            m_continuousPeakSearch = new BooleanParameterArray
                {Key = "ContinuousPeakSearch", DefaultValue = false, Size = MARKER_NUM};

            // Runs once per marker: the index goes into each element's Key ("0" to "11") and index
            // plus one into the DisplayName ("Marker1" to "Marker12").
            for (var markerIndex = 0; markerIndex < MARKER_NUM; markerIndex++)
            {
                m_markerXChipArray[markerIndex].Key              = markerIndex.ToString();
                m_markerXChipArray[markerIndex].DisplayName      = "Marker" + (markerIndex + 1);
                // NaN is allowed so a marker can hold no position; the chip array sets no Min, Max
                // or Value, unlike the two display arrays below.
                m_markerXChipArray[markerIndex].NanAllowed       = true;
                m_markerXChipArray[markerIndex].DefaultValue     = 0.0;
                // Zero decimal places plus the "{0:F0}" format show whole chips, e.g. 37 shows as
                // "37 chips"; the knob steps by 1 and step keys by 10.
                m_markerXChipArray[markerIndex].Accuracy         = AccuracyFactory.Fixed(0);
                m_markerXChipArray[markerIndex].FormatString     = "{0:F0}";
                m_markerXChipArray[markerIndex].AllowReentrantCalls = true;
                m_markerXChipArray[markerIndex].RpgProvider      = new ConstantStepProvider(1.0);
                m_markerXChipArray[markerIndex].StepProvider     = new ConstantStepProvider(10.0);
                m_markerXChipArray[markerIndex].FormattedValueSuffix = "chips";

                m_markerXDisplayDataArray[markerIndex].Key              = markerIndex.ToString();
                m_markerXDisplayDataArray[markerIndex].DisplayName      = "Marker" + (markerIndex + 1);
                m_markerXDisplayDataArray[markerIndex].NanAllowed       = true;
                m_markerXDisplayDataArray[markerIndex].DefaultValue     = 0.0;
                m_markerXDisplayDataArray[markerIndex].Value            = 0.0;
                // The display value is limited to 0 through Int32.MaxValue and also starts at 0.
                m_markerXDisplayDataArray[markerIndex].MinValue         = 0.0;
                m_markerXDisplayDataArray[markerIndex].MaxValue         = Int32.MaxValue;
                m_markerXDisplayDataArray[markerIndex].Accuracy         = AccuracyFactory.Fixed(0);
                m_markerXDisplayDataArray[markerIndex].FormatString     = "{0:F0}";
                m_markerXDisplayDataArray[markerIndex].AllowReentrantCalls = true;
                m_markerXDisplayDataArray[markerIndex].RpgProvider      = new ConstantStepProvider(1.0);
                m_markerXDisplayDataArray[markerIndex].StepProvider     = new ConstantStepProvider(10.0);

                m_markerXTimeDisplayDataArray[markerIndex].Key              = markerIndex.ToString();
                m_markerXTimeDisplayDataArray[markerIndex].DisplayName      = "Marker" + (markerIndex + 1);
                m_markerXTimeDisplayDataArray[markerIndex].NanAllowed       = true;
                m_markerXTimeDisplayDataArray[markerIndex].DefaultValue     = 0.0;
                m_markerXTimeDisplayDataArray[markerIndex].Value            = 0.0;
                m_markerXTimeDisplayDataArray[markerIndex].MinValue         = 0.0;
                m_markerXTimeDisplayDataArray[markerIndex].MaxValue         = Int32.MaxValue;
                // Time positions keep eight digits of accuracy and are shown with the "{0:A8}"
                // format plus an "s" suffix; the knob and step keys use the step providers set
                // below.
                m_markerXTimeDisplayDataArray[markerIndex].Accuracy         = AccuracyFactory.Fixed(8);
                m_markerXTimeDisplayDataArray[markerIndex].FormatString     = "{0:A8}s";
                m_markerXTimeDisplayDataArray[markerIndex].AllowReentrantCalls = true;
                m_markerXTimeDisplayDataArray[markerIndex].RpgProvider      = new TdscdmaDigitStepProvider(4);
                m_markerXTimeDisplayDataArray[markerIndex].StepProvider     = new ThreePPDStepProvider();

                // Both the default and the current value are set, so every flag starts off.
                m_continuousPeakSearch[markerIndex].DefaultValue = false;
                m_continuousPeakSearch[markerIndex].Value        = false;
            }

        }

        private void InitializeImmediateActions()
        {
            // IsArray marks each peak-search action as taking a marker index, which the callback
            // passes on to its event.
            m_markerMax = new ImmediateAction {IsArray = true};
            // The null check means an action fired with no subscriber just returns.
            var markerMaxQuery = new PeakSearchDel(delegate(int param) { if (MarkerMaxCalled != null) MarkerMaxCalled(param); });
            m_markerMax.CallbackDelegate = markerMaxQuery;

            m_markerMin = new ImmediateAction {IsArray = true};
            var markerMinQuery = new PeakSearchDel(delegate(int param) { if (MarkerMinCalled != null) MarkerMinCalled(param); });
            m_markerMin.CallbackDelegate = markerMinQuery;

            // The plain "next" action and "next lower" share one callback, so both MAXimum:NEXT
            // and MAXimum:LOWer raise NextLowerCalled.
            m_markerNext = new ImmediateAction {IsArray = true};
            var markerLowerQuery = new PeakSearchDel(delegate(int param) { if (NextLowerCalled != null) NextLowerCalled(param); });
            m_markerNext.CallbackDelegate = markerLowerQuery;
            m_markerNextLower = new ImmediateAction {IsArray = true, CallbackDelegate = markerLowerQuery};

            m_markerNextHigher = new ImmediateAction{IsArray = true};
            var markerHigherQuery = new PeakSearchDel(delegate(int param) { if (NextHigherCalled != null) NextHigherCalled(param); });
            m_markerNextHigher.CallbackDelegate = markerHigherQuery;

            m_markerNextLeft = new ImmediateAction {IsArray = true};
            var markerLeftQuery = new PeakSearchDel(delegate(int param) { if (NextLeftCalled != null) NextLeftCalled(param); });
            m_markerNextLeft.CallbackDelegate = markerLeftQuery;

            m_markerNextRight = new ImmediateAction {IsArray = true};
            var markerRightQuery = new PeakSearchDel(delegate(int param) { if (NextRightCalled != null) NextRightCalled(param); });
            m_markerNextRight.CallbackDelegate = markerRightQuery;

            m_markerPkToPk = new ImmediateAction {IsArray = true};
            var markerPkToPkQuery = new PeakSearchDel(delegate(int param) { if (PkToPkCalled != null) PkToPkCalled(param); });
            m_markerPkToPk.CallbackDelegate = markerPkToPkQuery;

            // Not an array action: its callback takes no index and turns all markers off at once.
            m_markerAllOff = new ImmediateAction {IsArray = false};
            var markerAllOffQuery = new MarkerAllOffDel(delegate() { if (MarkerAllOffCalled != null) MarkerAllOffCalled.Invoke(); });
            m_markerAllOff.CallbackDelegate = markerAllOffQuery;
        }

        private void SetupScpiCommands(string scpiName)
        {
            // With scpiName "EVM" this builds ":CALCulate:EVM:MARKer<12>", the shared prefix of
            // the per-marker commands below.
            string ScpiTopString = ":CALCulate:" + scpiName + ":MARKer<" + MARKER_NUM  + ">";

            // The flag array is the only one registered here with three extra boolean arguments.
            SetScpiCommand(m_continuousPeakSearch, ScpiTopString + ":CPEak[:STATe]", true, true, false);
            SetScpiCommand(m_markerMax, ScpiTopString + ":MAXimum");
            SetScpiCommand(m_markerMin, ScpiTopString + ":MINimum");
            SetScpiCommand(m_markerNext, ScpiTopString + ":MAXimum:NEXT");
            SetScpiCommand(m_markerNextLower, ScpiTopString + ":MAXimum:LOWer");
            SetScpiCommand(m_markerNextHigher, ScpiTopString + ":MAXimum:HIGHer");
            SetScpiCommand(m_markerNextLeft, ScpiTopString + ":MAXimum:LEFT");
            SetScpiCommand(m_markerNextRight, ScpiTopString + ":MAXimum:RIGHt");
            SetScpiCommand(m_markerPkToPk, ScpiTopString + ":PTPeak");
            // Built without the shared prefix, using "MARKer<>" with no count, since this action
            // takes no marker index.
            SetScpiCommand(m_markerAllOff, ":CALCulate:" + scpiName + ":MARKer<>:AOFF");
            // The chip X array is the only parameter array whose path is set here; it is passed a
            // single extra false argument.
            SetScpiCommand(m_markerXChipArray, "CALCulate:" + scpiName + ":MARKer<" + MARKER_NUM + ">:CHIP", false);
        }
    }
}
