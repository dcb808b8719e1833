/*
 * Creates and configures the per-range parameters, whose sizes and lengths are set from
 * c_NumberOfRanges, along with their defaults, bounds and save/recall types.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpuriousEmission
{

    public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase
    {
        /// <summary>
        /// The selected range number is one-based, from 1 up to c_NumberOfRanges, matching the
        /// array sizes.
        /// </summary>
        private void InitializeComponent()
        {
            _selectedRangeNumber = new IntParameter();
            _rangeStateList = new ListParameter();
            _rangeStateArray = new BooleanParameterArray();
            _rangeStartFrequencyArray = new FrequencyParameterArray();
            _rangeStopFrequencyArray = new FrequencyParameterArray();
            _rangeCenterFrequencyArray = new FrequencyParameterArray();
            _rangeSpanArray = new FrequencyParameterArray();
            _rangeRbwArray = new FrequencyParameterArray();
            _rangeRbwModeList = new ListParameter();
            _rangeRbwModeArray = new BooleanParameterArray();
            _rangeVbwArray = new FrequencyParameterArray();
            _rangeVbwModeList = new ListParameter();
            _rangeVbwModeArray = new BooleanParameterArray();
            _rangeVbwRbwRatioArray = new DoubleParameterArray();
            _rangeVbwAvgTypeMode = new BooleanParameter();
            _rangeFilterTypeList = new ListParameter();
            _rangeStartLimitArray = new AmplitudeParameterArray();
            _rangeStopLimitArray = new AmplitudeParameterArray();
            _rangeLimitModeList = new ListParameter();
            _rangeLimitModeArray = new BooleanParameterArray();
            _rangePeakExcursionArray = new RelativeAmplitudeParameterArray();
            _rangePeakThresholdArray = new AmplitudeParameterArray();
            _rangeAttenuationArray = new RelativeAmplitudeParameterArray();
            _rangeAttenuationModeList = new ListParameter();
            _rangeAttenuationModeArray = new BooleanParameterArray();
            _rangeRfPowerRangeArray = new AmplitudeParameterArray();
            _rangeRfPowerRangeModeList = new ListParameter();
            _rangeRfPowerRangeModeArray = new BooleanParameterArray();
            _rangeDetector1List = new ListParameter();
            _rangeDetector2List = new ListParameter();
            _rangeSweepTimeModeList = new ListParameter();
            _rangeSweepTimeModeArray = new BooleanParameterArray();
            _rangePointsList = new ListParameter();
            _rangePointsModeList = new ListParameter();
            _rangePointsModeArray = new BooleanParameterArray();
            _rangeIfGainAutoList = new ListParameter();
            _rangeIfGainAutoArray = new BooleanParameterArray();
            _rangeIfGainStateList = new ListParameter();
            _rangeIfGainStateArray = new BooleanParameterArray();

            // 
            // _selectedRangeNumber
            // 
            _selectedRangeNumber.CustomerVisible = true;
            _selectedRangeNumber.DefaultValue = 1;
            _selectedRangeNumber.DisabledErrorMessage = "";
            _selectedRangeNumber.DisplayName = "Range";
            _selectedRangeNumber.EntryQuantizer = null;
            _selectedRangeNumber.FormatString = "{0:D}";
            _selectedRangeNumber.FormattedValue = "1";
            _selectedRangeNumber.Key = "_selectedRangeNumber";
            _selectedRangeNumber.MaxValue = c_NumberOfRanges;
            _selectedRangeNumber.MinValue = 1;
            _selectedRangeNumber.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_selectedRangeNumber, null);
            _scpiExtender.SetScpiQuery(_selectedRangeNumber, null);
            _selectedRangeNumber.Value = 1;
            // 
            // _rangeStateList
            // 
            _rangeStateList.CustomerVisible = true;
            _rangeStateList.DisabledErrorMessage = "";
            _rangeStateList.DisplayName = "";
            _rangeStateList.FormatProvider = null;
            _rangeStateList.FormattedValue = "ListValue";
            _rangeStateList.Key = "_rangeStateList";
            _rangeStateList.MaxLength = c_NumberOfRanges;
            _rangeStateList.MaxLengthErrorMessage = "";
            _rangeStateList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeStateList, null);
            _scpiExtender.SetScpiQuery(_rangeStateList, null);
            // 
            // _rangeStateArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeStateArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeStateArray, null, false);
            _rangeStateArray.CustomerVisible = true;
            _rangeStateArray.DefaultValue = false;
            _rangeStateArray.DisabledErrorMessage = "";
            _rangeStateArray.Key = "_rangeStateArray";
            _rangeStateArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeStateArray.Size = c_NumberOfRanges;
            // 
            // _rangeStartFrequencyArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeStartFrequencyArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeStartFrequencyArray, null, false);
            _rangeStartFrequencyArray.CustomerVisible = true;
            _rangeStartFrequencyArray.DefaultValue = 0;
            _rangeStartFrequencyArray.DisabledErrorMessage = "";
            _rangeStartFrequencyArray.Key = "_rangeStartFrequencyArray";
            _rangeStartFrequencyArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeStartFrequencyArray.Size = c_NumberOfRanges;
            // 
            // _rangeStopFrequencyArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeStopFrequencyArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeStopFrequencyArray, null, false);
            _rangeStopFrequencyArray.CustomerVisible = true;
            _rangeStopFrequencyArray.DefaultValue = 0;
            _rangeStopFrequencyArray.DisabledErrorMessage = "";
            _rangeStopFrequencyArray.Key = "_rangeStopFrequencyArray";
            _rangeStopFrequencyArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeStopFrequencyArray.Size = c_NumberOfRanges;
            // 
            // _rangeCenterFrequencyArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeCenterFrequencyArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeCenterFrequencyArray, null, false);
            _rangeCenterFrequencyArray.CustomerVisible = true;
            _rangeCenterFrequencyArray.DefaultValue = 0;
            _rangeCenterFrequencyArray.DisabledErrorMessage = "";
            _rangeCenterFrequencyArray.Size = c_NumberOfRanges;
            // 
            // _rangeSpanArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeSpanArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeSpanArray, null, false);
            _rangeSpanArray.CustomerVisible = true;
            _rangeSpanArray.DefaultValue = 0;
            _rangeSpanArray.DisabledErrorMessage = "";
            _rangeSpanArray.Size = c_NumberOfRanges;
            // 
            // _rangeRbwArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeRbwArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeRbwArray, null, false);
            _rangeRbwArray.CustomerVisible = true;
            _rangeRbwArray.DefaultValue = 0;
            _rangeRbwArray.DisabledErrorMessage = "";
            _rangeRbwArray.Key = "_rangeRbwArray";
            _rangeRbwArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeRbwArray.Size = c_NumberOfRanges;
            // 
            // _rangeRbwModeList
            // 
            _rangeRbwModeList.CustomerVisible = true;
            _rangeRbwModeList.DisabledErrorMessage = "";
            _rangeRbwModeList.DisplayName = "";
            _rangeRbwModeList.FormatProvider = null;
            _rangeRbwModeList.FormattedValue = "ListValue";
            _rangeRbwModeList.Key = "_rangeRbwModeList";
            _rangeRbwModeList.MaxLength = c_NumberOfRanges;
            _rangeRbwModeList.MaxLengthErrorMessage = "";
            _rangeRbwModeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeRbwModeList, null);
            _scpiExtender.SetScpiQuery(_rangeRbwModeList, null);
            // 
            // _rangeRbwModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeRbwModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeRbwModeArray, null, false);
            _rangeRbwModeArray.CustomerVisible = true;
            _rangeRbwModeArray.DefaultValue = false;
            _rangeRbwModeArray.DisabledErrorMessage = "";
            _rangeRbwModeArray.Key = "_rangeRbwModeArray";
            _rangeRbwModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeRbwModeArray.Size = c_NumberOfRanges;
            // 
            // _rangeVbwArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeVbwArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeVbwArray, null, false);
            _rangeVbwArray.CustomerVisible = true;
            _rangeVbwArray.DefaultValue = 0;
            _rangeVbwArray.DisabledErrorMessage = "";
            _rangeVbwArray.Key = "_rangeVbwArray";
            _rangeVbwArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeVbwArray.Size = c_NumberOfRanges;
            // 
            // _rangeVbwModeList
            // 
            _rangeVbwModeList.CustomerVisible = true;
            _rangeVbwModeList.DisabledErrorMessage = "";
            _rangeVbwModeList.DisplayName = "";
            _rangeVbwModeList.FormatProvider = null;
            _rangeVbwModeList.FormattedValue = "ListValue";
            _rangeVbwModeList.Key = "_rangeVbwModeList";
            _rangeVbwModeList.MaxLength = c_NumberOfRanges;
            _rangeVbwModeList.MaxLengthErrorMessage = "";
            _rangeVbwModeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeVbwModeList, null);
            _scpiExtender.SetScpiQuery(_rangeVbwModeList, null);
            // 
            // _rangeVbwModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeVbwModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeVbwModeArray, null, false);
            _rangeVbwModeArray.CustomerVisible = true;
            _rangeVbwModeArray.DefaultValue = true;
            _rangeVbwModeArray.DisabledErrorMessage = "";
            _rangeVbwModeArray.Key = "_rangeVbwModeArray";
            _rangeVbwModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeVbwModeArray.Size = c_NumberOfRanges;
            // 
            // _rangeVbwRbwRatioArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeVbwRbwRatioArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeVbwRbwRatioArray, null, false);
            _rangeVbwRbwRatioArray.CustomerVisible = true;
            _rangeVbwRbwRatioArray.DefaultValue = 0.1;
            _rangeVbwRbwRatioArray.DisabledErrorMessage = "";
            _rangeVbwRbwRatioArray.Key = "_rangeVbwRbwRatioArray";
            _rangeVbwRbwRatioArray.SaveRecallType = SettingSaveRecallTypes.None;
            _rangeVbwRbwRatioArray.Size = c_NumberOfRanges;
            // 
            // _rangeVbwAvgTypeMode
            // 
            _scpiExtender.SetScpiCommand(_rangeVbwAvgTypeMode, null);
            _scpiExtender.SetScpiQuery(_rangeVbwAvgTypeMode, null);
            _rangeVbwAvgTypeMode.CustomerVisible = true;
            _rangeVbwAvgTypeMode.DefaultValue = false;
            _rangeVbwAvgTypeMode.Value = false;
            _rangeVbwAvgTypeMode.DisabledErrorMessage = "";
            _rangeVbwAvgTypeMode.Key = "_rangeVbwAvgTypeMode";
            _rangeVbwAvgTypeMode.SaveRecallType = SettingSaveRecallTypes.None;
            // 
            // _rangeFilterTypeList
            // 
            _rangeFilterTypeList.CustomerVisible = true;
            _rangeFilterTypeList.DisabledErrorMessage = "";
            _rangeFilterTypeList.DisplayName = "";
            _rangeFilterTypeList.FormatProvider = null;
            _rangeFilterTypeList.FormattedValue = "ListValue";
            _rangeFilterTypeList.Key = "_rangeFilterTypeList";
            _rangeFilterTypeList.MaxLength = c_NumberOfRanges;
            _rangeFilterTypeList.MaxLengthErrorMessage = "";
            _rangeFilterTypeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeFilterTypeList, null);
            _scpiExtender.SetScpiQuery(_rangeFilterTypeList, null);
            // 
            // _rangeStartLimitArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeStartLimitArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeStartLimitArray, null, false);
            _rangeStartLimitArray.CustomerVisible = true;
            _rangeStartLimitArray.DefaultValue = -50;
            _rangeStartLimitArray.DisabledErrorMessage = "";
            _rangeStartLimitArray.Key = "_rangeStartLimitArray";
            _rangeStartLimitArray.MaximumValue = 50;
            _rangeStartLimitArray.MinimumValue = -200;
            _rangeStartLimitArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeStartLimitArray.Size = c_NumberOfRanges;
            // 
            // _rangeStopLimitArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeStopLimitArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeStopLimitArray, null, false);
            _rangeStopLimitArray.CustomerVisible = true;
            _rangeStopLimitArray.DefaultValue = -50;
            _rangeStopLimitArray.DisabledErrorMessage = "";
            _rangeStopLimitArray.Key = "_rangeStopLimitArray";
            _rangeStopLimitArray.MaximumValue = 50;
            _rangeStopLimitArray.MinimumValue = -200;
            _rangeStopLimitArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeStopLimitArray.Size = c_NumberOfRanges;
            // 
            // _rangeLimitModeList
            // 
            _rangeLimitModeList.CustomerVisible = true;
            _rangeLimitModeList.DisabledErrorMessage = "";
            _rangeLimitModeList.DisplayName = "";
            _rangeLimitModeList.FormatProvider = null;
            _rangeLimitModeList.FormattedValue = "ListValue";
            _rangeLimitModeList.Key = "_rangeLimitModeList";
            _rangeLimitModeList.MaxLength = c_NumberOfRanges;
            _rangeLimitModeList.MaxLengthErrorMessage = "";
            _rangeLimitModeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeLimitModeList, null);
            _scpiExtender.SetScpiQuery(_rangeLimitModeList, null);
            // 
            // _rangeLimitModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeLimitModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeLimitModeArray, null, false);
            _rangeLimitModeArray.CustomerVisible = true;
            _rangeLimitModeArray.DefaultValue = true;
            _rangeLimitModeArray.DisabledErrorMessage = "";
            _rangeLimitModeArray.Key = "_rangeLimitModeArray";
            _rangeLimitModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeLimitModeArray.Size = c_NumberOfRanges;
            // 
            // _rangePeakExcursionArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangePeakExcursionArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangePeakExcursionArray, null, false);
            _rangePeakExcursionArray.CustomerVisible = true;
            _rangePeakExcursionArray.DefaultValue = 6;
            _rangePeakExcursionArray.DisabledErrorMessage = "";
            _rangePeakExcursionArray.Key = "_rangePeakExcursionArray";
            _rangePeakExcursionArray.MaximumValue = 100;
            _rangePeakExcursionArray.MinimumValue = 0;
            _rangePeakExcursionArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangePeakExcursionArray.Size = c_NumberOfRanges;
            // 
            // _rangePeakThresholdArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangePeakThresholdArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangePeakThresholdArray, null, false);
            _rangePeakThresholdArray.CustomerVisible = true;
            _rangePeakThresholdArray.DefaultValue = -90;
            _rangePeakThresholdArray.DisabledErrorMessage = "";
            _rangePeakThresholdArray.Key = "_rangePeakThresholdArray";
            _rangePeakThresholdArray.MaximumValue = 0;
            _rangePeakThresholdArray.MinimumValue = -200;
            _rangePeakThresholdArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangePeakThresholdArray.Size = c_NumberOfRanges;
            // 
            // _rangeAttenuationArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeAttenuationArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeAttenuationArray, null, false);
            _rangeAttenuationArray.CustomerVisible = true;
            _rangeAttenuationArray.DefaultValue = 10;
            _rangeAttenuationArray.DisabledErrorMessage = "";
            _rangeAttenuationArray.Key = "_rangeAttenuationArray";
            _rangeAttenuationArray.MaximumValue = 70;
            _rangeAttenuationArray.MinimumValue = 0;
            _rangeAttenuationArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeAttenuationArray.Size = c_NumberOfRanges;
            // 
            // _rangeAttenuationModeList
            // 
            _rangeAttenuationModeList.CustomerVisible = true;
            _rangeAttenuationModeList.DisabledErrorMessage = "";
            _rangeAttenuationModeList.DisplayName = "";
            _rangeAttenuationModeList.FormatProvider = null;
            _rangeAttenuationModeList.FormattedValue = "ListValue";
            _rangeAttenuationModeList.Key = "_rangeAttenuationModeList";
            _rangeAttenuationModeList.MaxLength = c_NumberOfRanges;
            _rangeAttenuationModeList.MaxLengthErrorMessage = "";
            _rangeAttenuationModeList.SaveRecallType = SettingSaveRecallTypes.None;
            _scpiExtender.SetScpiCommand(_rangeAttenuationModeList, null);
            _scpiExtender.SetScpiQuery(_rangeAttenuationModeList, null);
            // 
            // _rangeAttenuationModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeAttenuationModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeAttenuationModeArray, null, false);
            _rangeAttenuationModeArray.CustomerVisible = true;
            _rangeAttenuationModeArray.DefaultValue = true;
            _rangeAttenuationModeArray.DisabledErrorMessage = "";
            _rangeAttenuationModeArray.Key = "_rangeAttenuationModeArray";
            _rangeAttenuationModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeAttenuationModeArray.Size = c_NumberOfRanges;
            // 
            // _rangeRfPowerRangeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeRfPowerRangeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeRfPowerRangeArray, null, false);
            _rangeRfPowerRangeArray.CustomerVisible = true;
            _rangeRfPowerRangeArray.DefaultValue = 0;
            _rangeRfPowerRangeArray.DisabledErrorMessage = "";
            _rangeRfPowerRangeArray.Key = "_rangeRfPowerRangeArray";
            _rangeRfPowerRangeArray.MaximumValue = 100;
            _rangeRfPowerRangeArray.MinimumValue = -100;
            _rangeRfPowerRangeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeRfPowerRangeArray.Size = c_NumberOfRanges;
            // 
            // _rangeRfPowerRangeModeList
            // 
            _rangeRfPowerRangeModeList.CustomerVisible = true;
            _rangeRfPowerRangeModeList.DisabledErrorMessage = "";
            _rangeRfPowerRangeModeList.DisplayName = "";
            _rangeRfPowerRangeModeList.FormatProvider = null;
            _rangeRfPowerRangeModeList.FormattedValue = "ListValue";
            _rangeRfPowerRangeModeList.Key = "_rangeRfPowerRangeModeList";
            _rangeRfPowerRangeModeList.MaxLength = c_NumberOfRanges;
            _rangeRfPowerRangeModeList.MaxLengthErrorMessage = "";
            _rangeRfPowerRangeModeList.SaveRecallType = SettingSaveRecallTypes.None;
            _scpiExtender.SetScpiCommand(_rangeRfPowerRangeModeList, null);
            _scpiExtender.SetScpiQuery(_rangeRfPowerRangeModeList, null);
            // 
            // _rangeRfPowerRangeModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeRfPowerRangeModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeRfPowerRangeModeArray, null, false);
            _rangeRfPowerRangeModeArray.CustomerVisible = true;
            _rangeRfPowerRangeModeArray.DefaultValue = true;
            _rangeRfPowerRangeModeArray.DisabledErrorMessage = "";
            _rangeRfPowerRangeModeArray.Key = "_rangeRfPowerRangeModeArray";
            _rangeRfPowerRangeModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeRfPowerRangeModeArray.Size = c_NumberOfRanges;
            // 
            // _rangeDetector1List
            // 
            _rangeDetector1List.CustomerVisible = true;
            _rangeDetector1List.DisabledErrorMessage = "";
            _rangeDetector1List.DisplayName = "";
            _rangeDetector1List.FormatProvider = null;
            _rangeDetector1List.FormattedValue = "ListValue";
            _rangeDetector1List.Key = "_rangeDetector1List";
            _rangeDetector1List.MaxLength = c_NumberOfRanges;
            _rangeDetector1List.MaxLengthErrorMessage = "";
            _rangeDetector1List.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeDetector1List, null);
            _scpiExtender.SetScpiQuery(_rangeDetector1List, null);
            // 
            // _rangeDetector2List
            // 
            _rangeDetector2List.CustomerVisible = true;
            _rangeDetector2List.DisabledErrorMessage = "";
            _rangeDetector2List.DisplayName = "";
            _rangeDetector2List.FormatProvider = null;
            _rangeDetector2List.FormattedValue = "ListValue";
            _rangeDetector2List.Key = "_rangeDetector2List";
            _rangeDetector2List.MaxLength = c_NumberOfRanges;
            _rangeDetector2List.MaxLengthErrorMessage = "";
            _rangeDetector2List.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeDetector2List, null);
            _scpiExtender.SetScpiQuery(_rangeDetector2List, null);
            // 
            // _rangeSweepTimeModeList
            // 
            _rangeSweepTimeModeList.CustomerVisible = true;
            _rangeSweepTimeModeList.DisabledErrorMessage = "";
            _rangeSweepTimeModeList.DisplayName = "";
            _rangeSweepTimeModeList.FormatProvider = null;
            _rangeSweepTimeModeList.FormattedValue = "ListValue";
            _rangeSweepTimeModeList.Key = "_rangeSweepTimeModeList";
            _rangeSweepTimeModeList.MaxLength = c_NumberOfRanges;
            _rangeSweepTimeModeList.MaxLengthErrorMessage = "";
            _rangeSweepTimeModeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeSweepTimeModeList, null);
            _scpiExtender.SetScpiQuery(_rangeSweepTimeModeList, null);
            // 
            // _rangeSweepTimeModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeSweepTimeModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeSweepTimeModeArray, null, false);
            _rangeSweepTimeModeArray.CustomerVisible = true;
            _rangeSweepTimeModeArray.DefaultValue = true;
            _rangeSweepTimeModeArray.DisabledErrorMessage = "";
            _rangeSweepTimeModeArray.Key = "_rangeSweepTimeModeArray";
            _rangeSweepTimeModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeSweepTimeModeArray.Size = c_NumberOfRanges;
            // 
            // _rangePointsList
            // 
            _rangePointsList.CustomerVisible = true;
            _rangePointsList.DisabledErrorMessage = "";
            _rangePointsList.DisplayName = "";
            _rangePointsList.FormatProvider = null;
            _rangePointsList.FormattedValue = "ListValue";
            _rangePointsList.Key = "_rangePointsList";
            _rangePointsList.MaxLength = c_NumberOfRanges;
            _rangePointsList.MaxLengthErrorMessage = "";
            _rangePointsList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangePointsList, null);
            _scpiExtender.SetScpiQuery(_rangePointsList, null);
            // 
            // _rangePointsModeList
            // 
            _rangePointsModeList.CustomerVisible = true;
            _rangePointsModeList.DisabledErrorMessage = "";
            _rangePointsModeList.DisplayName = "";
            _rangePointsModeList.FormatProvider = null;
            _rangePointsModeList.FormattedValue = "ListValue";
            _rangePointsModeList.Key = "_rangePointsModeList";
            _rangePointsModeList.MaxLength = c_NumberOfRanges;
            _rangePointsModeList.MaxLengthErrorMessage = "";
            _rangePointsModeList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangePointsModeList, null);
            _scpiExtender.SetScpiQuery(_rangePointsModeList, null);
            // 
            // _rangePointsModeArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangePointsModeArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangePointsModeArray, null, false);
            _rangePointsModeArray.CustomerVisible = true;
            _rangePointsModeArray.DefaultValue = false;
            _rangePointsModeArray.DisabledErrorMessage = "";
            _rangePointsModeArray.Key = "_rangePointsModeArray";
            _rangePointsModeArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangePointsModeArray.Size = c_NumberOfRanges;
            // 
            // _rangeIfGainAutoList
            // 
            _rangeIfGainAutoList.CustomerVisible = true;
            _rangeIfGainAutoList.DisabledErrorMessage = "";
            _rangeIfGainAutoList.DisplayName = "";
            _rangeIfGainAutoList.FormatProvider = null;
            _rangeIfGainAutoList.FormattedValue = "ListValue";
            _rangeIfGainAutoList.Key = "_rangeIfGainAutoList";
            _rangeIfGainAutoList.MaxLength = c_NumberOfRanges;
            _rangeIfGainAutoList.MaxLengthErrorMessage = "";
            _rangeIfGainAutoList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeIfGainAutoList, null);
            _scpiExtender.SetScpiQuery(_rangeIfGainAutoList, null);
            // 
            // _rangeIfGainAutoArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeIfGainAutoArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeIfGainAutoArray, null, false);
            _rangeIfGainAutoArray.CustomerVisible = true;
            _rangeIfGainAutoArray.DefaultValue = false;
            _rangeIfGainAutoArray.DisabledErrorMessage = "";
            _rangeIfGainAutoArray.Key = "_rangeIfGainAutoArray";
            _rangeIfGainAutoArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeIfGainAutoArray.Size = c_NumberOfRanges;
            // 
            // _rangeIfGainStateList
            // 
            _rangeIfGainStateList.CustomerVisible = true;
            _rangeIfGainStateList.DisabledErrorMessage = "";
            _rangeIfGainStateList.DisplayName = "";
            _rangeIfGainStateList.FormatProvider = null;
            _rangeIfGainStateList.FormattedValue = "ListValue";
            _rangeIfGainStateList.Key = "_rangeIfGainStateList";
            _rangeIfGainStateList.MaxLength = c_NumberOfRanges;
            _rangeIfGainStateList.MaxLengthErrorMessage = "";
            _rangeIfGainStateList.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _scpiExtender.SetScpiCommand(_rangeIfGainStateList, null);
            _scpiExtender.SetScpiQuery(_rangeIfGainStateList, null);
            // 
            // _rangeIfGainStateArray
            // 
            _scpiExtender.SetArrayScpiCommand(_rangeIfGainStateArray, null, false);
            _scpiExtender.SetArrayScpiQuery(_rangeIfGainStateArray, null, false);
            _rangeIfGainStateArray.CustomerVisible = true;
            _rangeIfGainStateArray.DefaultValue = false;
            _rangeIfGainStateArray.DisabledErrorMessage = "";
            _rangeIfGainStateArray.Key = "_rangeIfGainStateArray";
            _rangeIfGainStateArray.SaveRecallType = SettingSaveRecallTypes.Rev20;
            _rangeIfGainStateArray.Size = c_NumberOfRanges;
        }
    }
}
