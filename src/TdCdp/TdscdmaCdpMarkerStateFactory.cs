/*
 * Builds the TD-SCDMA code-domain marker set on top of CommonMarkerStateFactory and registers it
 * as SCPI commands. It creates the chip and display X arrays, the per-marker continuous peak
 * search flags, and the peak-search actions. The chip and display arrays take their readouts from
 * TdscdmaCdpMarkerDataHandler methods, under the keys that handler fetches. Each action only
 * raises a public event, so the searching itself is left to subscribers, and an action with no
 * subscriber does nothing.
 */
using Keysight.SA.Data;
using System;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.TdCdp
{
    [DesignerCategory("")]
    public class TdscdmaCdpMarkerStateFactory : CommonMarkerStateFactory
    {
        /// <summary>
        /// Twelve markers, the same count the handler uses; it sizes every array here and forms the
        /// &lt;12&gt; suffix in the marker SCPI paths.
        /// </summary>
        private static int MARKER_NUM = 12;

        #region DataObjects

        private IDoubleParameterArray _markerXChipArray;
        private IDoubleParameterArray _markerXDisplayDataArray;
        private IBooleanParameterArray _continuousPeakSearch;

        #endregion

        #region ImmediateActions

        private ImmediateAction _markerMax;
        private ImmediateAction _markerMin;
        private ImmediateAction _markerNext;
        private ImmediateAction _markerNextLower;
        private ImmediateAction _markerNextHigher;
        private ImmediateAction _markerNextLeft;
        private ImmediateAction _markerNextRight;
        private ImmediateAction _markerPkToPk;
        private ImmediateAction _markerAllOff;

        #endregion

        /// <summary>
        /// Kept for its readout methods, which back the chip and display arrays.
        /// </summary>
        private readonly TdscdmaCdpMarkerDataHandler _dataHandler;

        /// <summary>
        /// Each peak-search event passes on the int that its action receives.
        /// </summary>
        public event PeakSearchDel MarkerMaxCalled;

        public event PeakSearchDel MarkerMinCalled;

        public event PeakSearchDel NextLowerCalled;

        public event PeakSearchDel NextHigherCalled;

        public event PeakSearchDel NextLeftCalled;

        public event PeakSearchDel NextRightCalled;

        public event PeakSearchDel PkToPkCalled;

        public event MarkerAllOffDel MarkerAllOffCalled;

        /// <summary>
        /// The handler must be stored before InitializeDataObjects binds its methods to the arrays.
        /// SetupScpiCommands runs last because it registers the objects that the first two steps
        /// create.
        /// </summary>
        public TdscdmaCdpMarkerStateFactory(
            string scpiName,
            Type markerYType,
            Type markerXType,
            Enum markerTraceDefaultValue,
            TdscdmaCdpMarkerDataHandler dataHandler) : base(scpiName, MARKER_NUM, markerYType, markerXType, markerTraceDefaultValue, dataHandler)
        {
            _dataHandler = dataHandler;
            InitializeDataObjects();
            InitializeImmediateActions();
            SetupScpiCommands(scpiName);
        }

        /// <summary>
        /// Initializes all data objects
        /// </summary>
        private void InitializeDataObjects()
        {
            // NoSave keeps these positions out of saved state; their values are produced by the
            // handler's readouts.
            _markerXChipArray = new ExtendedDoubleParameterArray(_dataHandler.GetMarkerScpiXChip)
                {
                    Key = "MarkerChip",
                    Size = MARKER_NUM,
                    DefaultValue = 0,
                    SaveRecallType = DataObjectSaveRecallType.NoSave
                };
            _markerXDisplayDataArray = new ExtendedDoubleParameterArray(_dataHandler.GetMarkerDisplayScpiXData)
                {
                    Key = "MarkerXDisplayValue",
                    Size = MARKER_NUM,
                    DefaultValue = 0,
                    SaveRecallType = DataObjectSaveRecallType.NoSave
                };
            _continuousPeakSearch = new BooleanParameterArray
                {
                    Key = "ContinuousPeakSearch",
                    DefaultValue = false,
                    Size = MARKER_NUM
                };

            // Each element is keyed by its zero-based slot but shown as Marker1 to Marker12. NaN
            // is allowed because the handler readouts return NaN for markers that are off or on
            // other traces.
            for (int i = 0; i < MARKER_NUM; ++i)
            {
                _markerXChipArray[i].Key = i.ToString();
                _markerXChipArray[i].DisplayName = "Marker" + (i + 1).ToString();
                _markerXChipArray[i].NanAllowed = true;
                _markerXChipArray[i].DefaultValue = 0;
                // Zero decimals and the F0 format show whole values, and the RPG and step
                // providers move by 1 and by 10.
                _markerXChipArray[i].Accuracy = AccuracyFactory.Fixed(0);
                _markerXChipArray[i].FormatString = "{0:F0}";
                _markerXChipArray[i].AllowReentrantCalls = true;     
                _markerXChipArray[i].RpgProvider = new ConstantStepProvider(1);
                _markerXChipArray[i].StepProvider = new ConstantStepProvider(10);
                _markerXChipArray[i].FormattedValueSuffix = "symbols";

                _markerXDisplayDataArray[i].Key = i.ToString();
                _markerXDisplayDataArray[i].DisplayName = "Marker" + (i + 1).ToString();
                _markerXDisplayDataArray[i].NanAllowed = true;
                _markerXDisplayDataArray[i].DefaultValue = 0;
                _markerXDisplayDataArray[i].Value = 0;
                // Unlike the chip array, the display array is bounded from 0 to int.MaxValue.
                _markerXDisplayDataArray[i].MinValue = 0;
                _markerXDisplayDataArray[i].MaxValue = 2147483647;
                _markerXDisplayDataArray[i].Accuracy = AccuracyFactory.Fixed(0);
                _markerXDisplayDataArray[i].FormatString = "{0:F0}";
                _markerXDisplayDataArray[i].AllowReentrantCalls = true;
                _markerXDisplayDataArray[i].RpgProvider = new ConstantStepProvider(1);
                _markerXDisplayDataArray[i].StepProvider = new ConstantStepProvider(10);

                _continuousPeakSearch[i].DefaultValue = false;
                _continuousPeakSearch[i].Value = false;
            }
        }

        /// <summary>
        /// Initializes all immediate actions
        /// </summary>
        private void InitializeImmediateActions()
        {
            // Every action except all-off is an array action. Each delegate checks its event for
            // null, so an action with no subscriber is a no-op.
            _markerMax = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel maxAction = delegate(int param)
                {
                    if (MarkerMaxCalled != null)
                    {
                        MarkerMaxCalled(param);
                    }
                };
            _markerMax.CallbackDelegate = maxAction;

            _markerMin = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel minAction = delegate(int param)
                {
                    if (MarkerMinCalled != null)
                    {
                        MarkerMinCalled(param);
                    }
                };
            _markerMin.CallbackDelegate = minAction;

            _markerNext = new ImmediateAction
                {
                    IsArray = true
                };
            // _markerNext and _markerNextLower share this delegate, so both commands raise
            // NextLowerCalled.
            PeakSearchDel nextAction = delegate(int param)
            {
                if (NextLowerCalled != null)
                {
                    NextLowerCalled(param);
                }
            };
            _markerNext.CallbackDelegate = nextAction;

            _markerNextLower = new ImmediateAction
                {
                    IsArray = true,
                    CallbackDelegate = nextAction
                };

            _markerNextHigher = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel higherAction = delegate(int param)
                {
                    if (NextHigherCalled != null)
                    {
                        NextHigherCalled(param);
                    }
                };
            _markerNextHigher.CallbackDelegate = higherAction;

            _markerNextLeft = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel leftAction = delegate(int param)
                {
                    if (NextLeftCalled != null)
                    {
                        NextLeftCalled(param);
                    }
                };
            _markerNextLeft.CallbackDelegate = leftAction;

            _markerNextRight = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel rightAction = delegate(int param)
                {
                    if (NextRightCalled != null)
                    {
                        NextRightCalled(param);
                    }
                };
            _markerNextRight.CallbackDelegate = rightAction;

            _markerPkToPk = new ImmediateAction
                {
                    IsArray = true
                };
            PeakSearchDel pkToPkAction = delegate(int param)
                {
                    if (PkToPkCalled != null)
                    {
                        PkToPkCalled(param);
                    }
                };
            _markerPkToPk.CallbackDelegate = pkToPkAction;

            // All-off is a single, non-array action whose delegate takes no argument.
            _markerAllOff = new ImmediateAction
                {
                    IsArray = false
                };
            MarkerAllOffDel allOffDel = delegate
            {
                if (MarkerAllOffCalled != null)
                {
                    MarkerAllOffCalled();
                }
            };
            _markerAllOff.CallbackDelegate = allOffDel;
        }
       
        
        
        /// <summary>
        /// Builds the marker command paths from the measurement name; with scpiName X, the maximum
        /// search becomes :CALCulate:X:MARKer&lt;12&gt;:MAXimum.
        /// </summary>
        private void SetupScpiCommands(string scpiName)
        {
            string MarkerString = ":CALCulate:" + scpiName + ":MARKer<" + MARKER_NUM + ">";
            SetScpiCommand(_continuousPeakSearch, MarkerString + ":CPEak[:STATe]", true, true, false);
            SetScpiCommand(_markerMax, MarkerString + ":MAXimum");
            SetScpiCommand(_markerMin, MarkerString + ":MINimum");
            SetScpiCommand(_markerNext, MarkerString + ":MAXimum:NEXT");
            SetScpiCommand(_markerNextLower, MarkerString + ":MAXimum:LOWer");
            SetScpiCommand(_markerNextHigher, MarkerString + ":MAXimum:HIGHer");
            SetScpiCommand(_markerNextLeft, MarkerString + ":MAXimum:LEFT");
            SetScpiCommand(_markerNextRight, MarkerString + ":MAXimum:RIGHt");
            SetScpiCommand(_markerPkToPk, MarkerString + ":PTPeak");
            // All-off has no marker count in its path, matching its non-array action.
            SetScpiCommand(_markerAllOff, ":CALCulate:" + scpiName + ":MARKer<>:AOFF");
            // Exposes the chip array as the SYMBol command, which reads through
            // GetMarkerScpiXChip.
            SetScpiCommand(_markerXChipArray, "CALCulate:" + scpiName + ":MARKer<" + MARKER_NUM + ">:SYMBol", false);
        }
    }
}
