using System;
using System.Collections.Generic;
using System.Linq;

namespace BriroDor.Measurements.SpuriousEmission
{
    /// <summary>
    /// Class handling Spurious Emission parameters and their keys.
    /// </summary>
    public class SpuriousEmissionNameStrings
    {
        /// <summary>
        /// Constructor for the SpuriousEmissionNameStrings
        /// </summary>
        public SpuriousEmissionNameStrings()
        {
        }

        // * * * Parameter Names * * *

        /// <summary>
        /// Enforce Auto-atten when PRE is turned on.
        /// </summary>
        public static readonly string EnforceAutoAtten = "SpurEnforceAutoAtten";     

        /// <summary>
        /// Autoscaling of Y Axis
        /// </summary>
        /// <reqid>1142790, 1142768</reqid>
        public static readonly string AutoScaling = "SpurAutoScaling";
        /// <summary>
        /// Parameter to select the Measurement Type. SPECTRUM, LIST, or SUMMARY.
        /// </summary>
        /// <reqid>1142792,1142791</reqid>
        public static readonly string MeasType = "SpurMeasurementType";
        /// <summary>
        /// Spur line selected. This is the selected line for DELTA MARKERS.
        /// </summary>
        public static readonly string Spur = "SpurSelectedSpuriousNumber";

        /// <summary>
        /// Spreads the instrument settings, such as x-scale and attenuation.
        /// </summary>
        /// <reqid>1142770</reqid>
        public static readonly string ReportModeSelection = "SpurReportMode";

        /// <summary>
        /// Fast spurious measurement selector
        /// </summary>
        public static readonly string FastSpuriousMeas = "SpurFastSpuriousMeas";

        /// <summary>
        /// Selected range number for showing Range Table. Range Number Starts from 1.
        /// </summary>
        public static readonly string SelectedRangeNumber = "SpurSelectedRangeNumber";

        #region Range Table
        /// <summary>
        /// Parameter to hold ON/OFF state for all Ranges
        /// </summary>
        public static readonly string RangeStateList = "SpurRangeStateList";
        /// <summary>
        /// Parameter to hold ON/OFF state for all Ranges
        /// </summary>
        public static readonly string RangeStateArray = "SpurRangeStateArray";
        /// <summary>
        /// Range Start Frequency parameter in 'List' form.
        /// For UI display
        /// </summary>
        public static readonly string RangeStartFrequencyUIArray = "SpurRangeStartFrequecnyUIArray";

        /// <summary>
        /// Range Start Frequency parameter in 'List' form.
        /// For internal use. This PrameterList will be used from the configurer, statemachine, and executer
        /// </summary>
        public static readonly string RangeStartFrequencyArray = "SpurRangeStartFrequecnyArray";

        /// <summary>
        /// The UI array holds the stop frequencies shown to the user. The matching non-UI array is
        /// the copy read by the measurement and is the one saved with results.
        /// </summary>
        public static readonly string RangeStopFrequencyUIArray = "SpurRangeStopFrequencyUIArray";

        public static readonly string RangeStopFrequencyArray = "SpurRangeStopFrequencyArray";

        /// <summary>
        /// Resolution bandwidth for each range, one element per range. All per-range arrays are
        /// indexed by the same range position.
        /// </summary>
        public static readonly string RangeResBwArray = "SpurRangeResolutionBandwidthArray";

        /// <summary>
        /// The Mode arrays hold the auto or manual choice per range. The matching List keys carry
        /// the summary choice, which can be 'MULTIPLE' when the ranges differ.
        /// </summary>
        public static readonly string RangeResBwModeArray = "SpurRangeResolutionBandwidthModeArray";

        public static readonly string RangeResBwModeList = "SpurRangeResolutionBandwidthModeList";

        /// <summary>
        /// The field name is misspelled, but the key string is spelled correctly. References use
        /// the field name as it stands.
        /// </summary>
        public static readonly string RnageVideoBwArray = "SpurRangeVideoBandwidthArray";

        public static readonly string RangeVideoBwModeArray = "SpurRangeVideoBandwidthModeArray";

        public static readonly string RangeVideoBwModeList = "SpurRangeVideoBandwidthModeList";

        /// <summary>
        /// Ratio of video to resolution bandwidth for each range.
        /// </summary>
        public static readonly string RangeVbwRbwRatioArray = "SpurRangeVbwRbwRatioArray";

        public static readonly string RangeVbwAvgType = "SpurRangeVbwAvgType";

        public static readonly string RangeVbwAvgTypeMode = "SpurRangeVbwAvgTypeMode";

        public static readonly string RangeFilterTypeArray = "SpurRangeFilterTypeArray";

        /// <summary>
        /// Used for choice string 'MULTIPLE'.
        /// </summary>
        public static readonly string RangeFilterTypeList = "SpurRangeFilterTypeList";

        /// <summary>
        /// Start and stop limits for each range define the limit line across that range.
        /// </summary>
        public static readonly string RangeStartLimitArray = "SpurRangeStartLimitArray";

        public static readonly string RangeStopLimitArray = "SpurRangeStopLimitArray";

        public static readonly string RangeLimitModeArray = "SpurRangeLimitModeArray";

        public static readonly string RangeLimitModeList = "SpurRangeLimitModeList";

        /// <summary>
        /// Peak excursion and threshold for each range set which peaks count as spurs in that
        /// range.
        /// </summary>
        public static readonly string RangePeakExcursionArray = "SpurRangePeakExcursionArray";

        public static readonly string RangePeakThresholdArray = "SpurRangePeakThresholdArray";

        /// <summary>
        /// Attenuation and RF power range keys are not in the saved result keys.
        /// </summary>
        public static readonly string RangeAttenuationArray="SpurRangeAttenuationArray";

        public static readonly string RangeAttenuationModeArray = "SpurRangeAttenuationModeArray";

        public static readonly string RangeAttenuationModeList = "SpurRangeAttenuationModeList";

        public static readonly string RangeRfPowerRangeArray = "SpurRangeRfPowerRangeArray";

        public static readonly string RangeRfPowerRangeModeArray = "SpurRangeRfPowerRangeModeArray";

        public static readonly string RangeRfPowerRangeModeList = "SpurRangeRfPowerRangeModeList";

        /// <summary>
        /// Parameter to hold the choced string for the detector1.
        /// </summary>
        public static readonly string RangeDetector1Array = "SpurRangeDetector1Array";

        /// <summary>
        /// Parameter to hold the choced string for the detector2.
        /// </summary>
        public static readonly string RangeDetector2Array = "SpurRangeDetector2Array";

        /// <summary>
        /// Used for choice string 'MULTIPLE' for the detector1.
        /// </summary>
        public static readonly string RangeDetector1List = "SpurRangeDetector1List";

        /// <summary>
        /// Used for choice string 'MULTIPLE' for the detector2.
        /// </summary>
        public static readonly string RangeDetector2List = "SpurRangeDetector2List";

        public static readonly string RangeSweepTimeArray = "SpurRangeSweepTimeArray";

        /// <summary>
        /// The key value is spelled "Sweeo" and stored settings use that exact text. Changing it
        /// would break any lookup that uses the saved key.
        /// </summary>
        public static readonly string RangeSweepTimeModeArray = "SpurRangeSweeoTimeModeArray";

        public static readonly string RangeSweepTimeModeList = "SpurRangeSweepTimeModeList";

        /// <summary>
        /// The List key is for display summary and the Array key holds the per-range values. Only
        /// the Array and Mode Array keys are saved with results.
        /// </summary>
        public static readonly string RangePointsList = "SpurRangePointsList";

        public static readonly string RangePointsArray = "SpurRangePointsArray";

        public static readonly string RangePointsModeArray = "SpurRangePointsModeArray";

        public static readonly string RangePointsModeList = "SpurRangePointsModeList";

        public static readonly string RangeIfGainAutoArray = "SpurRangeIfGainAutoArray";

        public static readonly string RangeIfGainAutoList = "SpurRangeIfGainAutoList";

        public static readonly string RangeIfGainStateArray = "SpurRangeIfGainStateArray";

        public static readonly string RangeIfGainStateList = "SpurRangeIfGainStateList";

        #endregion

        /// <summary>
        /// Parameter for auto-sweeptime based on restbw and vbw settings.
        /// </summary>
        public static readonly string AutoSweepTimeRules = "SpurAutoSweepTimeRules";

        /// <summary>
        /// SweepTypeAuto parameter for the spurious emission measurement
        /// </summary>
        public static readonly string SweepTypeAuto = "SpurSweepTypeAuto";

        /// <summary>
        /// The Actual array holds the sweep type applied to each range. The Auto key, not this
        /// array, is saved with results.
        /// </summary>
        public static readonly string SweepTypeActualArray = "SpurSweepTypeActualArray";

        /// <summary>
        /// Unlike most keys here, this key has no "Spur" prefix. The dictionary lookup needs this
        /// exact text.
        /// </summary>
        public static readonly string SweepTypeArray = "SweepTypeArray";

        /// <summary>
        /// Marker arrays hold one element per marker. SelectedMarker picks which element the other
        /// marker keys act on.
        /// </summary>
        public static readonly string MarkerTraceArray = "SpurMarkerTraceArray";
        public static readonly string MarkerAbsXArray = "SpurMarkerAbsXArray";
        public static readonly string MarkerXValueArray = "SpurMarkerXValueArray";
        /// <summary>
        /// Parameter to hold the X-value of the marker.
        /// This is necessary to read-out the Y-value at the specified X position to quick draw the marker at the exact location rather than
        /// wait to update until Update marker value, where the graph controller checks the X-index to determine when to load up the marker values.
        /// </summary>
        public static readonly string MarkerXIndexArray = "SpurMarkerXIndexArray";
        public static readonly string MarkerYValueArray = "SpurMarkerYValueArray";
        public static readonly string SelectedMarker = "SpurSelectedMarker";
        public static readonly string MarkerTypeArray = "SpurMarkerTypeArray";
        /// <summary>
        /// For each marker, names the marker that its delta readings are taken relative to.
        /// </summary>
        public static readonly string RelativeToMarkerArray = "SpurRelativeToMarkerArray";
        public static readonly string MarkerStateArray = "SpurMarkerStateArray";
        public static readonly string MarkerCoupling = "SpurMarkerCoupling";
        public static readonly string IsAnyMarkerOn = "SpurIsAnyMarkerOn";
        public static readonly string IsMarkerFctnOnArray = "SpurIsMarkerFunctionOnArray";
        public static readonly string ContinuousPeakSearch = "SpurContinuousPeakSearch";        
        /// <summary>
        /// When a new measurement execution is started (ApplicationContext.SwitchToMeasurement), all parameters in the dictionary are initialized. The measurement parameter, InExecute, is used to indicate the measurement that a new measurement has just started and initialization is necessary. After the initialization, the measurement will set this flag to false.
        /// </summary>
        public static readonly string InExecute = "SpurInExecuteFlag";

        /// <summary>
        /// Range currently being swept, as opposed to the range whose data is being displayed.
        /// </summary>
        public static readonly string ExecutingRangeNumber = "SpurExecutingRangeNumber";
        /// <summary>
        /// Range state machine sets its step number to this parameter and its value is used by other parameters' value functions or execute methods.
        /// </summary>
        public static readonly string DisplayRangeNumber = "SpurDisplayRangeNumber";
        /// <summary>
        /// Range state machine sets its step number to this parameter and its value is used by other parameters' value functions or execute methods.
        /// </summary>
        public static readonly string DisplayResultRangeNumber = "DisplayResultRangeNumber";

        /// <summary>
        /// These keys hold the per-run computed data: spur count, spur positions, both detector
        /// traces and the limit line.
        /// </summary>
        public static readonly string Span = "SpurSpan";
        public static readonly string NumberOfSpur = "SpurNumberOfSpur";
        public static readonly string XPosArray = "SpurXPosArray";
        public static readonly string ResultTrace1Array = "SpurResultTrace1Array";
        public static readonly string ResultTrace2Array = "SpurResultTrace2Array";
        public static readonly string LimitLineArray = "SpurLimitLineArray";
        /// <summary>
        /// Several keys below have no "Spur" prefix and must be used exactly as written, because
        /// they may be shared by name with other components.
        /// </summary>
        public static readonly string RangeNumberOfValidPointsArray = "RangeNumberOfValidPointsArray";
        public static readonly string ViewSelection = "ViewSelection";
        public static readonly string RangeTableSelection = "RangeTableSelection";
        public static readonly string UnitConversionForYAxisUnit = "UnitConversionForYAxisUnit";

        /// <summary>
        /// Parameter to count the number of spectra points (GateViewSweepPoints) for the gated view
        /// when gate is OFF, GateViewSweepPoints = 0;
        /// when the gate length is 0, GateViewSweepPoints = 1
        /// else GateViewSweepPoints = number of spectra points contained inside the viewing gate
        /// </summary>
        public static readonly string GateViewSweepPoints = "SpurGateViewSweepPoints";
        /// <summary>
        /// Raw zero-span trace that the sync and X-index traces below are derived from.
        /// </summary>
        public static readonly string ZeroSpanTrace = "ZeroSpanTrace";
        /// <summary>
        /// Gets the computed sync trace.
        /// </summary>
        public static readonly string ZeroSpanSyncTrace = "ZeroSpanSyncTrace";
        /// <summary>
        /// Gets the X axis index trace.
        /// </summary>
        public static readonly string ZeroSpanXIndexTrace = "ZeroSpanXIndexTrace";

        /// <summary>
        /// Lowest start and highest stop frequency across the ranges. They bound the X axis of the
        /// merged trace.
        /// </summary>
        public static readonly string MinStartFrequency = "MinStartFrequency";
        public static readonly string MaxStopFrequency = "MaxStopFrequency";
        /// <summary>
        /// Parameter to hold the trace data for the merged trace to recomposite graph
        /// </summary>
        public static readonly string MergedTrace = "MergedTrace";
        /// <summary>
        /// Parameter to hold the trace data for the merged limit line to recomposite graph
        /// </summary>
        public static readonly string MergedLimitLine = "MergedLimitLine";

        /// <summary>
        /// The non-UI keys have no "Array" suffix in their text, so the field name and the key
        /// string differ.
        /// </summary>
        public static readonly string RangeCenterFrequencyUIArray = "RangeCenterFrequencyUIArray";
        public static readonly string RangeCenterFrequencyArray = "RangeCenterFrequency";
        public static readonly string RangeSpanArray = "RangeSpan";

        /// <summary>
        /// Boundary frequencies of fixed-numbered ranges. They are named by range number, so they
        /// depend on the range table's order.
        /// </summary>
        public static readonly string Range4StopFrequency = "Range4StopFrequency";
        public static readonly string Range5StopFrequency = "Range5StopFrequency";
        public static readonly string Range6StopFrequency = "Range6StopFrequency";
        public static readonly string Range7StopFrequency = "Range7StopFrequency";
        public static readonly string Range8StopFrequency = "Range8StopFrequency";
        public static readonly string Range7StartFrequency = "Range7StartFrequency";

        /// <summary>
        /// Carrier and TDD band edge frequencies that the range frequencies above may be set from.
        /// </summary>
        public static readonly string CenterFrequency1 = "CenterFrequency1";
        public static readonly string CenterFrequency2 = "CenterFrequency2";
        public static readonly string TddFrequencyLower = "TddFrequencyLower";
        public static readonly string TddFrequencyUpper = "TddFrequencyUpper";
        public static readonly string MobileCenterFrequency = "MobileCenterFrequency";

        /// <summary>
        /// The field name and the key string are both spelled "Couling", and both must be kept that
        /// way for the key to match.
        /// </summary>
        public static readonly string StoredInputCouling = "StoredInputCouling";


    }
}
