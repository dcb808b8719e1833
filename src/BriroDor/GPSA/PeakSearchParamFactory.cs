/*
 * Builds the peak-search state for a GPSA measurement. It creates immediate actions for peak
 * search, next-peak moves, minimum search and peak-to-peak, plus parameters for excursion,
 * threshold, continuous peak, the peak table, sorting, readout and delta-to-limit, and fixed-size
 * arrays for peak table X, Y and delta values. The constructor reads the marker count and table
 * size from the shared data dictionary, configures each parameter with its key, range and default,
 * builds a PeakQuery, and then calls ConnectScpi. ConnectScpi binds each parameter and action to
 * SCPI command and query strings, so it must run only after every field exists.
 */
using System;
using System.ComponentModel;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Data;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.MacUtilities;
using BriroDor.Measurements;
using BriroDor.Physics;
using BriroDor.Types;

namespace BriroDor.GPSA
{
    /// <summary>
    /// The base constructor receives the group name "PeakSearchGroup". The base class also supplies
    /// the _scpiExtender and DataDictionary members that ConnectScpi uses.
    /// </summary>
    internal class PeakSearchParamFactory : StateFactoryBase
    {
        #region private fields

        /// <summary>
        /// Each marker action is flagged IsArray in the constructor and later bound to a
        /// CALCulate:MARKer command in ConnectScpi.
        /// </summary>
        private ImmediateAction _peakSearch;
        private ImmediateAction _peakSearchAll;
        private ImmediateAction _nextPeak;
        private ImmediateAction _nextLeft;
        private ImmediateAction _nextRight;
        private ImmediateAction _minSearch;
        private ImmediateAction _pkToPk;

        private PeakCriteriaEnumParam _peakSearchCriteria;
        private IRelativeAmplitudeParameter _excursion;
        private IBooleanParameter _excursionOn;
        private IAmplitudeParameter _threshold;
        private IBooleanParameter _thresholdOn;
        private IBooleanParameter _pkThresLineState;
        /// <summary>
        /// Holds one continuous-peak flag per marker, sized from _maxNumMarkers, with every flag
        /// starting false.
        /// </summary>
        private IBooleanParameterArray _continuousPeak;
        private IBooleanParameter _continuousPeakDisplay;
        private IBooleanParameter _peakTableOn;

        //peak to Table View Manual State switch
        private IBooleanParameter _peakTableView;
        private PeakSortEnumParam m_peakSort;
        private IEnumParameter _peakReadout;

        //Peak Table On/Off states
        private IBooleanParameter _deltaToLimitOn;
        private IEnumParameter _deltaLimitLine;

        //Peak Table Values
        private ITimeFreqParameterArray _peakListX;
        private IAmplitudeParameterArray _peakListY;
        private IDoubleParameterArray _peakListDelta;

        /// <summary>
        /// Both values are copied once in the constructor and fix the array sizes. Changing the
        /// dictionary entries afterwards does not resize anything.
        /// </summary>
        private int _maxNumMarkers;
        private int _peakTableSize;

        private GpsaEngine _engine;
        private IDataDictionary _data;
        private GPSAMeasurement _gpsaMeas;
        private IBooleanParameter _peakArrayChanged;

        private PeakQuery _peakQuery;
        #endregion

        #region constructor

        public PeakSearchParamFactory(GpsaEngine engine, GPSAMeasurement gpsaMeas, IDataDictionary state)
            : base("PeakSearchGroup")
        {
            _engine = engine;
            _gpsaMeas = gpsaMeas;
            _data = state;
            // "NumMarkers" and "PeakTableSize" must already be in state before construction,
            // because the arrays below are sized from them.
            _maxNumMarkers = (int)_data["NumMarkers"];
            _peakTableSize = (int)_data["PeakTableSize"];

            _peakSearch = new ImmediateAction();
            _peakSearch.IsArray = true;
            _data.Add("PeakSearchAction", _peakSearch);
            // The peak search action carries a single integer method parameter, which starts at 1.
            IntDataElement dataElement = new IntDataElement(1);
            _peakSearch.MethodParameters = new DataElement[] { dataElement };

            _peakSearchAll = new ImmediateAction();
            _peakSearchAll.IsArray = true;
            _data.Add("PeakSearchAllAction", _peakSearchAll);

            _nextPeak = new ImmediateAction();
            _nextPeak.IsArray = true;
            _data.Add("NextPeakAction", _nextPeak);

            _nextLeft = new ImmediateAction();
            _nextLeft.IsArray = true;
            _data.Add("NextPeakLeftAction", _nextLeft);

            _nextRight = new ImmediateAction();
            _nextRight.IsArray = true;
            _data.Add("NextPeakRightAction", _nextRight);

            _minSearch = new ImmediateAction();
            _minSearch.IsArray = true;
            _data.Add("MinSearchAction", _minSearch);

            _pkToPk = new ImmediateAction();
            _pkToPk.IsArray = true;
            _data.Add("PeakToPeakAction", _pkToPk);

            _peakSearchCriteria = new PeakCriteriaEnumParam();
            _peakSearchCriteria.Key = "PeakSearchCriteria";
            _peakSearchCriteria.DefaultValue = PeakCriteriaType.Amplitude;

            _excursion = new RelativeAmplitudeParameter();
            _excursion.Key = "PeakExcursion";
            _excursion.DisplayName = "Peak Excursion";
            _excursion.FormatString = "{0:F2} dB";
            _excursion.MaxValue = 100.0;
            // Excursion is limited to 0 through 100 dB. Both the step key and the knob move it in
            // 1 dB increments, and it defaults to 6 dB.
            _excursion.MinValue = 0.0; //positive numbers for up, negative numbers for down; only positive numbers supported for now
            _excursion.StepProvider = new LinearSequenceProvider(1.0);
            _excursion.RpgProvider = new LinearSequenceProvider(1.0);
            _excursion.RpgTicksPerRevolution = 48;
            _excursion.DefaultValue = 6.0;

            _excursionOn = new BooleanParameter();
            _excursionOn.Key = "PeakExcursionOn";
            _excursionOn.DefaultValue = true;

            _threshold = new AmplitudeParameter();
            // The threshold takes the "Y Axis Unit" and "Impedance" parameters from the shared
            // dictionary. The peak table Y elements below are given the same entries.
            _threshold.AmplitudeUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
            _threshold.Impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
            _threshold.Key = "PeakThreshold";
            _threshold.DisplayName = "Peak Threshold";
            _threshold.FormatString = "{0:F2} dBm";
            // The threshold range runs from -200 to 0 with a default of -90, and it moves in
            // 1-unit steps.
            _threshold.MaxValue = 0.0;
            _threshold.MinValue = -200.0;
            _threshold.StepProvider = new LinearSequenceProvider(1.0);
            _threshold.RpgProvider = new LinearSequenceProvider(1.0);
            _threshold.RpgTicksPerRevolution = 48;
            _threshold.DefaultValue = -90.0;

            _thresholdOn = new BooleanParameter();
            _thresholdOn.Key = "PeakThresholdOn";
            _thresholdOn.DefaultValue = true;

            _pkThresLineState = new BooleanParameter();
            _pkThresLineState.Key = "PeakThreshLineState";
            _pkThresLineState.DefaultValue = false;
            // Both the default and the current value are set, so the threshold line starts off
            // immediately rather than only after a reset.
            _pkThresLineState.Value = false;

            _continuousPeak = new BooleanParameterArray();
            _continuousPeak.Size = _maxNumMarkers;
            _continuousPeak.Key = "ContinuousPeak";
            // Each marker's flag gets both its default and its current value set to false.
            for (int i = 0; i < _continuousPeak.Size; i++)
            {
                _continuousPeak[i].DefaultValue = false;
                _continuousPeak[i].Value = false;
            }

            _continuousPeakDisplay = new BooleanParameter();
            _continuousPeakDisplay.Key = "ContinuousPeakDisplay";
            // The chained assignment sets DefaultValue to false first, then copies that value into
            // Value.
            _continuousPeakDisplay.Value = _continuousPeakDisplay.DefaultValue = false;

            _peakTableOn = new BooleanParameter();
            // This parameter's key is "PeakTableState", while _peakTableView below uses the key
            // "PeakTableOn". Only _peakTableView is bound to the SCPI TABLe:STATe path.
            _peakTableOn.Key = "PeakTableState";
            _peakTableOn.DefaultValue = false; 
            _peakTableOn.Value = _peakTableOn.DefaultValue;

            _peakTableView = new BooleanParameter();
            _peakTableView.Key = "PeakTableOn";
            _peakTableView.DefaultValue = false;
            _peakTableView.Value = _peakTableView.DefaultValue;
            // Sets the message shown when the table view parameter is disabled, looked up from the
            // common resource catalog.
            _peakTableView.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ThreatsnotSupportedDetails);

            m_peakSort = new PeakSortEnumParam();
            m_peakSort.Key = "PeakSort";
            m_peakSort.DefaultValue = PkSortType.AmplitudeDescending;

            _peakReadout = new EnumParameter<PkTblReadoutType>(true, null);
            _peakReadout.Key = "PeakReadout";
            _peakReadout.DefaultValue = PkTblReadoutType.Marker;

            // The delegate turns each DeltaToLimitLine value into its enum member name, for
            // example LimLine1 becomes "LimLine1".
            _deltaLimitLine = new EnumParameter<DeltaToLimitLine>(true, delegate(Enum x) { return x.ToString(); });
            _deltaLimitLine.Key = "DeltaLimitLine";
            _deltaLimitLine.DefaultValue = DeltaToLimitLine.LimLine1;
            _deltaLimitLine.Value = DeltaToLimitLine.LimLine1;

            _deltaToLimitOn = new BooleanParameter();
            _deltaToLimitOn.Key = "DeltaToLimitOn";
            _deltaToLimitOn.Value = false;
            _deltaToLimitOn.DefaultValue = false;

            _peakListX = new TimeFreqParameterArray();
            _peakListX.Size = _peakTableSize;
            _peakListX.Key = "PeakListX";
            // Each X element gets its own key with the index appended ("PeakListX0", "PeakListX1",
            // ...), is stored in hertz, and accepts NaN for empty rows.
            for (int i = 0; i < _peakTableSize; i++)
            {
                _peakListX[i].InternalUnit = TimeFrequencyUnit.hertz;
                _peakListX[i].Key = "PeakListX" + i;
                _peakListX[i].NanAllowed = true;
                _peakListX[i].FormatString = "{0:A12}Hz";
                _peakListX[i].DefaultValue = Double.NaN;
            }

            _peakListY = new AmplitudeParameterArray();
            _peakListY.Size = _peakTableSize;
            _peakListY.Key = "PeakListY";
            for (int i = 0; i < _peakTableSize; i++)
            {
                // Y elements have no range limit (negative to positive infinity) and accept NaN,
                // so any measured amplitude or an empty row can be stored.
                _peakListY[i].AmplitudeUnit = _data.SafeGet<IAmplitudeUnitParameter>("Y Axis Unit");
                _peakListY[i].Impedance = _data.SafeGet<IImpedanceParameter>("Impedance");
                _peakListY[i].MinValue = double.NegativeInfinity;
                _peakListY[i].MaxValue = double.PositiveInfinity;
                _peakListY[i].NanAllowed = true;
                _peakListY[i].DefaultValue = Double.NaN;
                _peakListY[i].Key = "PeakListY" + i;
                _peakListY[i].FormatString = "{0:F2} dBm";
            }

            _peakListDelta = new DoubleParameterArray();
            _peakListDelta.Size = _peakTableSize;
            _peakListDelta.Key = "PeakListDeltaLimit";
            for (int i = 0; i < _peakTableSize; i++)
            {
                // Delta-to-limit values are likewise unbounded and NaN-capable, and they are
                // formatted with three decimals.
                _peakListDelta[i].MinValue = double.NegativeInfinity;
                _peakListDelta[i].MaxValue = double.PositiveInfinity;
                _peakListDelta[i].NanAllowed = true;
                _peakListDelta[i].DefaultValue = Double.NaN;
                _peakListDelta[i].Key = "PeakListDeltaLimit" + i;
                _peakListDelta[i].FormatString = "{0:F3}";
            }

            // PeakQuery receives the same engine and state dictionary that this factory uses.
            _peakQuery = new PeakQuery(engine, state);

            // The "PeakListChanged" flag is created here with no default or value assigned.
            _peakArrayChanged = new BooleanParameter();
            _peakArrayChanged.Key = "PeakListChanged";
			
            // Runs last because every parameter and action it binds must already be constructed.
            ConnectScpi();
        }

        #endregion


        #region private methods

        /// <summary>
        /// Binds parameters and marker actions to SCPI strings through the base class's extender.
        /// It also adds each action to the base DataDictionary under the same keys the constructor
        /// used for _data.
        /// </summary>
        private void ConnectScpi()
        {
            ScpiExtender scpiFactory = this._scpiExtender;
            // Each parameter gets an identical command and query path, so the same SCPI node both
            // sets and reads it.
            scpiFactory.SetScpiCommand(_peakSearchCriteria, "CALCulate" + ":MARKer<>" + ":PEAK" + ":SEARch" + ":MODE");
            scpiFactory.SetScpiQuery(_peakSearchCriteria, "CALCulate" + ":MARKer<>" + ":PEAK" + ":SEARch" + ":MODE");

            scpiFactory.SetScpiCommand(_excursionOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":EXCursion" + ":STATe");
            scpiFactory.SetScpiQuery(_excursionOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":EXCursion" + ":STATe");

            scpiFactory.SetScpiCommand(_excursion, "CALCulate" + ":MARKer<>" + ":PEAK" + ":EXCursion");
            scpiFactory.SetScpiQuery(_excursion, "CALCulate" + ":MARKer<>" + ":PEAK" + ":EXCursion");

            scpiFactory.SetScpiCommand(_thresholdOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":THReshold" + ":STATe");
            scpiFactory.SetScpiQuery(_thresholdOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":THReshold" + ":STATe");

            scpiFactory.SetScpiCommand(_threshold, "CALCulate" + ":MARKer<>" + ":PEAK" + ":THReshold");
            scpiFactory.SetScpiQuery(_threshold, "CALCulate" + ":MARKer<>" + ":PEAK" + ":THReshold");

            scpiFactory.SetScpiCommand(_peakTableView, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":STATe");
            scpiFactory.SetScpiQuery(_peakTableView, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":STATe");

            scpiFactory.SetScpiCommand(m_peakSort, "CALCulate" + ":MARKer<>" + ":PEAK" + ":SORT");
            scpiFactory.SetScpiQuery(m_peakSort, "CALCulate" + ":MARKer<>" + ":PEAK" + ":SORT");

            // Peak sort gets a second binding under TRACe<>:MATH:PEAK:SORT, so two separate SCPI
            // paths reach the same m_peakSort parameter.
            scpiFactory.SetScpiCommand(m_peakSort, "TRACe<>" + ":MATH" + ":PEAK" + ":SORT");
            scpiFactory.SetScpiQuery(m_peakSort, "TRACe<>" + ":MATH" + ":PEAK" + ":SORT");

            scpiFactory.SetScpiCommand(_peakReadout, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":READout");
            scpiFactory.SetScpiQuery(_peakReadout, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":READout");

            scpiFactory.SetScpiCommand(_deltaToLimitOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":DTLimit" + ":STATe");
            scpiFactory.SetScpiQuery(_deltaToLimitOn, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":DTLimit" + ":STATe");

            scpiFactory.SetScpiCommand(_deltaLimitLine, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":DTLimit");
            scpiFactory.SetScpiQuery(_deltaLimitLine, "CALCulate" + ":MARKer<>" + ":PEAK" + ":TABLe" + ":DTLimit");

            string trace = "CALCulate";
            // The marker node embeds the marker count in angle brackets. For example, with
            // _maxNumMarkers = 12 it becomes ":MARKer<12>".
            string traceMarker = ":MARKer" + "<" + _maxNumMarkers.ToString() + ">";

            base.DataDictionary.Add("PeakSearchAction", _peakSearch);
            // Following SCPI convention, the bracketed "[:PEAK]" node is optional. With 12 markers
            // the full string is "CALCulate:MARKer<12>:MAXimum[:PEAK]".
            string command = trace + traceMarker + ":MAXimum" + "[:PEAK]";
            scpiFactory.SetImmediateActionCommand(_peakSearch, command);

            base.DataDictionary.Add("PeakSearchAllAction", _peakSearchAll);
            command = trace + traceMarker + ":MAXimum" + ":ALL";
            scpiFactory.SetImmediateActionCommand(_peakSearchAll, command);

            base.DataDictionary.Add("NextPeakAction", _nextPeak);
            command = trace + traceMarker + ":MAXimum" + ":NEXT";
            scpiFactory.SetImmediateActionCommand(_nextPeak, command);

            base.DataDictionary.Add("NextPeakLeftAction", _nextLeft);
            command = trace + traceMarker + ":MAXimum" + ":LEFT";
            scpiFactory.SetImmediateActionCommand(_nextLeft, command);

            base.DataDictionary.Add("NextPeakRightAction", _nextRight);
            command = trace + traceMarker + ":MAXimum" + ":RIGHt";
            scpiFactory.SetImmediateActionCommand(_nextRight, command);

            base.DataDictionary.Add("MinSearchAction", _minSearch);
            // Minimum search uses the same optional [:PEAK] suffix under the MINimum node.
            command = trace + traceMarker + ":MINimum" + "[:PEAK]";
            scpiFactory.SetImmediateActionCommand(_minSearch, command);

            base.DataDictionary.Add("PeakToPeakAction", _pkToPk);
            command = trace + traceMarker + ":PTPeak";
            scpiFactory.SetImmediateActionCommand(_pkToPk, command);

            // Continuous peak search is bound as an array command and query on the
            // CPSearch[:STATe] node, so each marker's flag in _continuousPeak maps to this one
            // path.
            string temp = trace + traceMarker + ":CPSearch" + "[:STATe]";
            scpiFactory.SetArrayScpiCommand(_continuousPeak, temp, false);
            scpiFactory.SetArrayScpiQuery(_continuousPeak, temp, false);
        }
        #endregion
    }
}
