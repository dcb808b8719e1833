/*
 * Builds every parameter behind the spurious-emission range table and leaves the per-range arrays
 * and their SCPI list views holding consistent starting values. ConfigureComponent reads RBW and
 * VBW discrete sets and the frequency limits from the platform database. It then sets keys,
 * save/recall types and SCPI commands, and sets display, limit and knob behaviour on each range
 * element in one loop. The order of the remaining steps matters: list templates are taken from
 * element 0 after the loop, sweep-time defaults are overwritten, and a default table is built,
 * calibrated and applied. Only after that are the lists synced from the arrays, so the lists
 * mirror the final array values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements.SpuriousEmission
{
    public partial class SpuriousEmissionRangeParamStateFactory : StateFactoryBase
    {
        #region Private helper methods

        /// <summary>
        /// Configures, in place, fields declared elsewhere in the partial class; only the MSR UI
        /// arrays, the VBW average type, the filter-type, detector, sweep-time and points arrays,
        /// the min/max frequency parameters and the sweep-type parameter are created here. The
        /// platform database must hold double[] entries for both bandwidth sets and boxed doubles
        /// under FreqMin and FreqMax. Hashtable returns null for a missing key, so unboxing a
        /// missing FreqMax throws NullReferenceException, and a value stored as another type throws
        /// InvalidCastException.
        /// </summary>
        private void ConfigureComponent(IDataDictionary dataDictionary, MeasMode measMode)
        {
            // "Pull" dependencies from data dictionary 
            Hashtable platformDatabase = dataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            // get the discrete settings for resolution and video bandwidth
            double[] rbwSetTenPercent = (double[]) platformDatabase["RbwSetTenPercent"];

            // Create an ExplicitSequence with those settings
            ExplicitSequence rbwSetSequence = new ExplicitSequence(rbwSetTenPercent);

            // Create an ExplicitSequenceProvider object with that ExplicitSequence
            ExplicitSequenceProvider rbwSetSequenceProvider = new ExplicitSequenceProvider(rbwSetSequence);

            // Get the set of VBWs
            double[] vbwSetRpgTenPercent = (double[]) platformDatabase["VbwSetRpgTenPercent"];

            // Create an ExplicitSequence with those settings
            ExplicitSequence vbwSetSequence = new ExplicitSequence(vbwSetRpgTenPercent);

            // Create an ExplicitSequenceProvider object with that ExplicitSequence
            ExplicitSequenceProvider vbwSetSequenceProvider = new ExplicitSequenceProvider(vbwSetSequence);


            #region Range settings

			// The selected range number gets linear RPG and step providers built with 1, so the
			// knob and step keys move it one range at a time. It is Recallable and answers the
			// VIEW1 range-select command.
			_selectedRangeNumber.Key = SpuriousEmissionNameStrings.SelectedRangeNumber;
			_selectedRangeNumber.RpgProvider = new LinearSequenceProvider(1);
			_selectedRangeNumber.StepProvider = new LinearSequenceProvider(1);
			_selectedRangeNumber.SaveRecallType = SaveRecallType.Recallable;
			SetScpiCommand(_selectedRangeNumber, ":DISPlay:SPURious:VIEW1:RANGe[:SELect]");

			// The pattern from here on is that each "List" parameter is NoSave and carries a SCPI
			// command, while its matching per-range "Array" is Saveable and has none. Saved state
			// therefore lives in the arrays, and the lists are refilled from them at the end of
			// this method.
			_rangeStateList.Key = SpuriousEmissionNameStrings.RangeStateList;
			_rangeStateList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeStateList, "[:SENSe]:SPURious[:RANGe][:LIST]:STATe");

			// Range on/off states are persisted through this array, not through _rangeStateList.
			_rangeStateArray.Key = SpuriousEmissionNameStrings.RangeStateArray;
			_rangeStateArray.SaveRecallType = SaveRecallType.Saveable;
			
			// Start and stop frequency arrays are Saveable, while center and span further down are
			// only Recallable.
			_rangeStartFrequencyArray.Key = SpuriousEmissionNameStrings.RangeStartFrequencyArray;
			_rangeStartFrequencyArray.SaveRecallType = SaveRecallType.Saveable;
			
			_rangeStopFrequencyArray.Key = SpuriousEmissionNameStrings.RangeStopFrequencyArray;
			_rangeStopFrequencyArray.SaveRecallType = SaveRecallType.Saveable;

		    if (measMode == MeasMode.MSR)
	            {

		            // The UI frequency arrays exist only in MSR mode. In other modes
		            // these fields are left as they were, which is why the loop below touches them
		            // only under the same mode check.
		            _rangeStartFrequencyUIArray = new FrequencyParameterArray()
		            {
			            CustomerVisible = true, DefaultValue = 0, DisabledErrorMessage = "", Key = SpuriousEmissionNameStrings.RangeStartFrequencyUIArray, SaveRecallType = SaveRecallType.NoSave, Size = c_NumberOfRanges
		            };
		            // In MSR mode all three UI arrays are created fresh on every call, with NoSave
		            // and Size c_NumberOfRanges, so they never enter saved state. Their
		            // per-element limits and providers are set in the loop below.
		            _rangeStopFrequencyUIArray = new FrequencyParameterArray()
		            {
			            CustomerVisible = true, DefaultValue = 0, DisabledErrorMessage = "", Key = SpuriousEmissionNameStrings.RangeStopFrequencyUIArray, SaveRecallType = SaveRecallType.NoSave, Size = c_NumberOfRanges
		            };
		            _rangeCenterFrequencyUIArray = new FrequencyParameterArray()
		            {
			            CustomerVisible = true, DefaultValue = 0, DisabledErrorMessage = "", Key = SpuriousEmissionNameStrings.RangeCenterFrequencyUIArray, SaveRecallType = SaveRecallType.NoSave, Size = c_NumberOfRanges
		            };

	            }
			// Center frequency and span share the Recallable save type with the selected range
			// number, unlike the Saveable start/stop arrays above.
			_rangeCenterFrequencyArray.Key = SpuriousEmissionNameStrings.RangeCenterFrequencyArray;
			_rangeCenterFrequencyArray.SaveRecallType = SaveRecallType.Recallable;
			
            _rangeSpanArray.Key = SpuriousEmissionNameStrings.RangeSpanArray;
			_rangeSpanArray.SaveRecallType = SaveRecallType.Recallable;


			// The RBW value array is Saveable; its quantizer and knob providers are attached per
			// element in the loop.
			_rangeRbwArray.Key = SpuriousEmissionNameStrings.RangeResBwArray;
			_rangeRbwArray.SaveRecallType = SaveRecallType.Saveable;

			_rangeRbwModeArray.Key = SpuriousEmissionNameStrings.RangeResBwModeArray;
			_rangeRbwModeArray.SaveRecallType = SaveRecallType.Saveable;

			// The RBW auto list answers two spellings of the same SCPI path, BANDwidth as the main
			// command and BWIDth as an alias.
			_rangeRbwModeList.Key = SpuriousEmissionNameStrings.RangeResBwModeList;
			_rangeRbwModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeRbwModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BANDwidth[:RESolution]:AUTO");
            SetScpiCommandAlias(_rangeRbwModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BWIDth[:RESolution]:AUTO");
			
            _rangeVbwArray.Key = SpuriousEmissionNameStrings.RnageVideoBwArray;
			_rangeVbwArray.SaveRecallType = SaveRecallType.Saveable;

			// Same two-spelling registration as the RBW list, here for the VBW auto state.
			_rangeVbwModeList.Key = SpuriousEmissionNameStrings.RangeVideoBwModeList;
			_rangeVbwModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeVbwModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BANDwidth:VIDeo:AUTO");
            SetScpiCommandAlias(_rangeVbwModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BWIDth:VIDeo:AUTO");

            _rangeVbwModeArray.Key = SpuriousEmissionNameStrings.RangeVideoBwModeArray;
			_rangeVbwModeArray.SaveRecallType = SaveRecallType.Saveable;
			
            // The VBW/RBW ratio array is NoSave, so its elements hold the 0.1 set in the loop
            // after every configure rather than a recalled value.
            _rangeVbwRbwRatioArray.Key = SpuriousEmissionNameStrings.RangeVbwRbwRatioArray;
			_rangeVbwRbwRatioArray.SaveRecallType = SaveRecallType.NoSave;

			// A new parameter is created on each call with default(AverageType), which is the enum
			// member whose underlying value is zero, as both default and current value. Its SCPI
			// command sits under the DIAGnostic tree rather than the SENSe spurious tree.
			_rangeVbwAvgType = new EnumParameter<AverageType>(true) { Key = SpuriousEmissionNameStrings.RangeVbwAvgType, DefaultValue = default(AverageType), Value = default(AverageType), SaveRecallType = SaveRecallType.Saveable };
			SetScpiCommand(_rangeVbwAvgType, "DIAGnostic:SPUR:VBW:AVERage:TYPE");

            // The companion mode parameter is NoSave, so only the average type itself is
            // persisted.
            _rangeVbwAvgTypeMode.Key = SpuriousEmissionNameStrings.RangeVbwAvgTypeMode;
            _rangeVbwAvgTypeMode.SaveRecallType = SaveRecallType.NoSave;

			// Here the spelling order is reversed from the RBW and VBW lists: BWIDth is the main
			// command and BANDwidth is the alias.
			_rangeFilterTypeList.Key = SpuriousEmissionNameStrings.RangeFilterTypeList;
			_rangeFilterTypeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeFilterTypeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BWIDth:SHAPe");
            SetScpiCommandAlias(_rangeFilterTypeList, "[:SENSe]:SPURious[:RANGe][:LIST]:BANDwidth:SHAPe");

			// The filter-type array is created here with Gaussian as its starting enum value. Size
			// is set afterwards to give one element per range.
			_rangeFilterTypeArray = EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian, true);
			_rangeFilterTypeArray.Key = SpuriousEmissionNameStrings.RangeFilterTypeArray;
			_rangeFilterTypeArray.SaveRecallType = SaveRecallType.Saveable;
			_rangeFilterTypeArray.Size = c_NumberOfRanges;

			_rangeStartLimitArray.Key = SpuriousEmissionNameStrings.RangeStartLimitArray;
			_rangeStartLimitArray.SaveRecallType = SaveRecallType.Saveable;
			
            _rangeStopLimitArray.Key = SpuriousEmissionNameStrings.RangeStopLimitArray;
			_rangeStopLimitArray.SaveRecallType = SaveRecallType.Saveable;

			_rangeLimitModeList.Key = SpuriousEmissionNameStrings.RangeLimitModeList;
			_rangeLimitModeList.SaveRecallType = SaveRecallType.NoSave;
			// Each range's automatic stop-limit state is exposed as one list under this CALCulate
			// path.
			SetScpiCommand(_rangeLimitModeList, ":CALCulate:SPURious[:RANGe][:LIST]:LIMit:ABSolute[:UPPer]:DATA:STOP:AUTO");
			
            _rangeLimitModeArray.Key = SpuriousEmissionNameStrings.RangeLimitModeArray;
			_rangeLimitModeArray.SaveRecallType = SaveRecallType.Saveable;
			
			// Peak excursion and peak threshold arrays are Saveable; their per-range values and
			// limits are set in the loop.
			_rangePeakExcursionArray.Key = SpuriousEmissionNameStrings.RangePeakExcursionArray;
			_rangePeakExcursionArray.SaveRecallType = SaveRecallType.Saveable;
			
            _rangePeakThresholdArray.Key = SpuriousEmissionNameStrings.RangePeakThresholdArray;
			_rangePeakThresholdArray.SaveRecallType = SaveRecallType.Saveable;

			_rangeAttenuationArray.Key = SpuriousEmissionNameStrings.RangeAttenuationArray;
			_rangeAttenuationArray.SaveRecallType = SaveRecallType.Saveable;

			// The attenuation auto list is NoSave and SCPI-bound, while the per-range attenuation
			// and auto arrays below are Saveable.
			_rangeAttenuationModeList.Key = SpuriousEmissionNameStrings.RangeAttenuationModeList;
			_rangeAttenuationModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeAttenuationModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:ATTenuation:AUTO");

			_rangeAttenuationModeArray.Key = SpuriousEmissionNameStrings.RangeAttenuationModeArray;
			_rangeAttenuationModeArray.SaveRecallType = SaveRecallType.Saveable;

			_rangeRfPowerRangeArray.Key = SpuriousEmissionNameStrings.RangeRfPowerRangeArray;
			_rangeRfPowerRangeArray.SaveRecallType = SaveRecallType.Saveable;

			_rangeRfPowerRangeModeList.Key = SpuriousEmissionNameStrings.RangeRfPowerRangeModeList;
			_rangeRfPowerRangeModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeRfPowerRangeModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:RANGe:AUTO");

			_rangeRfPowerRangeModeArray.Key = SpuriousEmissionNameStrings.RangeRfPowerRangeModeArray;
			_rangeRfPowerRangeModeArray.SaveRecallType = SaveRecallType.Saveable;

			// Detector lists expose the per-range detector enums over SCPI; DETector and DETector2
			// map to the two arrays built next.
			_rangeDetector1List.Key = SpuriousEmissionNameStrings.RangeDetector1List;
			_rangeDetector1List.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeDetector1List, "[:SENSe]:SPURious[:RANGe][:LIST]:DETector[:FUNCtion]");

			// Detector 1 starts at Peak on every range. The loop later sets DefaultValue and Value
			// per element to the same Peak.
			_rangeDetector1Array = EnumParameterArray<Detector1Selection>.EasyCreateEnumParameterArray(Detector1Selection.Peak, true);
			_rangeDetector1Array.Key = SpuriousEmissionNameStrings.RangeDetector1Array;
			_rangeDetector1Array.SaveRecallType = SaveRecallType.Saveable;
			_rangeDetector1Array.Size = c_NumberOfRanges;

			_rangeDetector2List.Key = SpuriousEmissionNameStrings.RangeDetector2List;
			_rangeDetector2List.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeDetector2List, "[:SENSe]:SPURious[:RANGe][:LIST]:DETector2[:FUNCtion]");

			// Detector 2 starts at Off, and the loop reasserts Off on each element.
			_rangeDetector2Array = EnumParameterArray<Detector2Selection>.EasyCreateEnumParameterArray(Detector2Selection.Off, true);
			_rangeDetector2Array.Key = SpuriousEmissionNameStrings.RangeDetector2Array;
			_rangeDetector2Array.SaveRecallType = SaveRecallType.Saveable;
			_rangeDetector2Array.Size = c_NumberOfRanges;

			// The sweep-time array is created new with Size c_NumberOfRanges and no default.
			// Element values come from the loop and from the fixed per-index block after it.
			_rangeSweepTimeArray = new TimeParameterArray() {CustomerVisible = true, DisabledErrorMessage = "", Key = SpuriousEmissionNameStrings.RangeSweepTimeArray, SaveRecallType = SaveRecallType.Saveable, Size = c_NumberOfRanges};

			_rangeSweepTimeModeList.Key = SpuriousEmissionNameStrings.RangeSweepTimeModeList;
			_rangeSweepTimeModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangeSweepTimeModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:SWEep:TIME:AUTO");

			_rangeSweepTimeModeArray.Key = SpuriousEmissionNameStrings.RangeSweepTimeModeArray;
			_rangeSweepTimeModeArray.SaveRecallType = SaveRecallType.Saveable;
			
            _rangePointsList.Key = SpuriousEmissionNameStrings.RangePointsList;
			_rangePointsList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangePointsList, "[:SENSe]:SPURious[:RANGe][:LIST]:SWEep:POINts");

            // The array-level default, minimum and maximum come from the c_RangePoints constants,
            // while the loop sets 601, 101 and 20001 on every element.
            _rangePointsArray = new IntParameterArray() { CustomerVisible = true, DefaultValue = c_RangePointsDef, DisabledErrorMessage = "", Key = SpuriousEmissionNameStrings.RangePointsArray, MaximumValue = c_RangePointsMax, MinimumValue = c_RangePointsMin, SaveRecallType = SaveRecallType.Saveable, Size = c_NumberOfRanges };

			_rangePointsModeList.Key = SpuriousEmissionNameStrings.RangePointsModeList;
			_rangePointsModeList.SaveRecallType = SaveRecallType.NoSave;
			SetScpiCommand(_rangePointsModeList, "[:SENSe]:SPURious[:RANGe][:LIST]:SWEep:POINts:AUTO");

			_rangePointsModeArray.Key = SpuriousEmissionNameStrings.RangePointsModeArray;
			_rangePointsModeArray.SaveRecallType = SaveRecallType.Saveable;

			// Key and save type are set whether or not IF gain exists, so the parameter is always
			// present. Only its SCPI command depends on IFGainIsAvailable.
			_rangeIfGainAutoList.Key = SpuriousEmissionNameStrings.RangeIfGainAutoList;
			_rangeIfGainAutoList.SaveRecallType = SaveRecallType.NoSave;
			if (IoUtils.IFGainIsAvailable)
			{
				SetScpiCommand(_rangeIfGainAutoList, "[:SENSe]:SPURious:IF:GAIN:AUTO[:STATe]");
			}

			_rangeIfGainAutoArray.Key = SpuriousEmissionNameStrings.RangeIfGainAutoArray;
			_rangeIfGainAutoArray.SaveRecallType = SaveRecallType.Saveable;
			
			_rangeIfGainStateList.Key = SpuriousEmissionNameStrings.RangeIfGainStateList;
			_rangeIfGainStateList.SaveRecallType = SaveRecallType.NoSave;
			// Same availability check as the IF gain auto list; without IF gain hardware neither
			// IF gain list gets a SCPI command.
			if (IoUtils.IFGainIsAvailable)
			{
				SetScpiCommand(_rangeIfGainStateList, "[:SENSe]:SPURious:IF:GAIN[:STATe]");
			}

			_rangeIfGainStateArray.Key = SpuriousEmissionNameStrings.RangeIfGainStateArray;
			_rangeIfGainStateArray.SaveRecallType = SaveRecallType.Saveable;

			#endregion


			// Both bound parameters are recreated on every call with a default of 0 and are
			// Recallable, so a previous instance is discarded here.
			_minStartFreq = new FrequencyParameter();
			_minStartFreq.Key = SpuriousEmissionNameStrings.MinStartFrequency;
			_minStartFreq.DefaultValue = 0;
			_minStartFreq.SaveRecallType = SaveRecallType.Recallable;
			
            _maxStopFreq = new FrequencyParameter();
			_maxStopFreq.Key = SpuriousEmissionNameStrings.MaxStopFrequency;
			_maxStopFreq.DefaultValue = 0;
			_maxStopFreq.SaveRecallType = SaveRecallType.Recallable;

            #region Set element properties
            // Runs for indices 0 through c_NumberOfRanges - 1, so every range gets identical
            // element settings. Later steps then change values per range.
            for (int rangeNum = 0; rangeNum < c_NumberOfRanges; rangeNum++)
            {
                // Every range starts off: Value is false and the formatted text is "Off".
                // WrapAround lets the toggle cycle back.
                _rangeStateArray[rangeNum].CustomerVisible = true;
                _rangeStateArray[rangeNum].DisabledErrorMessage = "";
                _rangeStateArray[rangeNum].DisplayName = "";
                _rangeStateArray[rangeNum].FormatProvider = null;
                _rangeStateArray[rangeNum].FormattedValue = "Off";
                // Elements carry an empty Key; the identifying key is the one set on the array
                // before the loop.
                _rangeStateArray[rangeNum].Key = "";
                _rangeStateArray[rangeNum].Value = false;
                _rangeStateArray[rangeNum].WrapAround = true;

                _rangeStartFrequencyArray[rangeNum].Accuracy = AccuracyFactory.Complex(12,0);
                _rangeStartFrequencyArray[rangeNum].CustomerVisible = true;
                _rangeStartFrequencyArray[rangeNum].DisabledErrorMessage = "";
                _rangeStartFrequencyArray[rangeNum].DisplayName = "Start Freq";
                _rangeStartFrequencyArray[rangeNum].DynamicMax = null;
                _rangeStartFrequencyArray[rangeNum].DynamicMin = null;
                _rangeStartFrequencyArray[rangeNum].EntryQuantizer = null;
                _rangeStartFrequencyArray[rangeNum].FormatString = "{0:A13}Hz";
                _rangeStartFrequencyArray[rangeNum].FormattedValue = "0.000000000 GHz";
                _rangeStartFrequencyArray[rangeNum].Key = "";
                // Start may go no higher than FreqMax minus c_MinSpan, so a stop at least
                // c_MinSpan above it still fits. For example, with FreqMin 0, FreqMax 10 GHz and a
                // c_MinSpan of 1 kHz, start tops out at 9.999999 GHz.
                _rangeStartFrequencyArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"] - c_MinSpan;
                _rangeStartFrequencyArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"];
                _rangeStartFrequencyArray[rangeNum].NanAllowed = false;
                // Both providers receive the start and stop elements of the same range index, so
                // knob and step changes on start are worked out with that range's stop in view.
                _rangeStartFrequencyArray[rangeNum].RpgProvider = new StartStopFrequencyRpgProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);
                _rangeStartFrequencyArray[rangeNum].StepProvider = new StartStopFrequencyStepProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);

                _rangeStopFrequencyArray[rangeNum].Accuracy = AccuracyFactory.Complex(12,0);
                _rangeStopFrequencyArray[rangeNum].CustomerVisible = true;
                _rangeStopFrequencyArray[rangeNum].DisabledErrorMessage = "";
                _rangeStopFrequencyArray[rangeNum].DisplayName = "Stop Freq";
                _rangeStopFrequencyArray[rangeNum].DynamicMax = null;
                _rangeStopFrequencyArray[rangeNum].DynamicMin = null;
                _rangeStopFrequencyArray[rangeNum].EntryQuantizer = null;
                _rangeStopFrequencyArray[rangeNum].FormatString = "{0:A13}Hz";
                _rangeStopFrequencyArray[rangeNum].FormattedValue = "0.000000000 GHz";
                _rangeStopFrequencyArray[rangeNum].Key = "";
                // Stop mirrors start: it may not fall below FreqMin plus c_MinSpan. In the example
                // above that floor is 1 kHz, keeping stop at least one minimum span above the
                // lowest start.
                _rangeStopFrequencyArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"];
                _rangeStopFrequencyArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"] + c_MinSpan;
                _rangeStopFrequencyArray[rangeNum].NanAllowed = false;
                // Stop's providers get the same start/stop pair as start's providers, in the same
                // argument order.
                _rangeStopFrequencyArray[rangeNum].RpgProvider = new StartStopFrequencyRpgProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);
                _rangeStopFrequencyArray[rangeNum].StepProvider = new StartStopFrequencyStepProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);

                if (measMode == MeasMode.MSR)
                {
					// The MSR UI start elements copy the storage start limits. Their providers are
					// built on the storage start/stop elements, not on the UI elements, so knob
					// steps are computed from the stored values.
					_rangeStartFrequencyUIArray[rangeNum].Accuracy = AccuracyFactory.Complex(12, 0);
					_rangeStartFrequencyUIArray[rangeNum].CustomerVisible = true;
					_rangeStartFrequencyUIArray[rangeNum].DisabledErrorMessage = "";
					_rangeStartFrequencyUIArray[rangeNum].DisplayName = "Start Freq";
					_rangeStartFrequencyUIArray[rangeNum].DynamicMax = null;
					_rangeStartFrequencyUIArray[rangeNum].DynamicMin = null;
					_rangeStartFrequencyUIArray[rangeNum].EntryQuantizer = null;
					_rangeStartFrequencyUIArray[rangeNum].FormatString = "{0:A13}Hz";
					_rangeStartFrequencyUIArray[rangeNum].FormattedValue = "0.000000000 GHz";
					_rangeStartFrequencyUIArray[rangeNum].Key = "";
					_rangeStartFrequencyUIArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"] - c_MinSpan;
					_rangeStartFrequencyUIArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"];
					_rangeStartFrequencyUIArray[rangeNum].NanAllowed = false;
					_rangeStartFrequencyUIArray[rangeNum].RpgProvider = new StartStopFrequencyRpgProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);
					_rangeStartFrequencyUIArray[rangeNum].StepProvider = new StartStopFrequencyStepProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);

					_rangeStopFrequencyUIArray[rangeNum].Accuracy = AccuracyFactory.Complex(12, 0);
					_rangeStopFrequencyUIArray[rangeNum].CustomerVisible = true;
					_rangeStopFrequencyUIArray[rangeNum].DisabledErrorMessage = "";
					_rangeStopFrequencyUIArray[rangeNum].DisplayName = "Stop Freq";
					_rangeStopFrequencyUIArray[rangeNum].DynamicMax = null;
					_rangeStopFrequencyUIArray[rangeNum].DynamicMin = null;
					_rangeStopFrequencyUIArray[rangeNum].EntryQuantizer = null;
					_rangeStopFrequencyUIArray[rangeNum].FormatString = "{0:A13}Hz";
					_rangeStopFrequencyUIArray[rangeNum].FormattedValue = "0.000000000 GHz";
					_rangeStopFrequencyUIArray[rangeNum].Key = "";
					_rangeStopFrequencyUIArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"];
					// The UI stop floor is FreqMin plus half of c_MinSpan, which is lower than the
					// FreqMin plus c_MinSpan floor on _rangeStopFrequencyArray.
					_rangeStopFrequencyUIArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"] + c_MinSpan/2;
					_rangeStopFrequencyUIArray[rangeNum].NanAllowed = false;
					_rangeStopFrequencyUIArray[rangeNum].RpgProvider = new StartStopFrequencyRpgProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);
					_rangeStopFrequencyUIArray[rangeNum].StepProvider = new StartStopFrequencyStepProvider(_rangeStartFrequencyArray[rangeNum], _rangeStopFrequencyArray[rangeNum]);

					// The UI center element uses Complex(14, 0) accuracy and the A14 format,
					// matching the storage center array rather than the start/stop settings.
					_rangeCenterFrequencyUIArray[rangeNum].Accuracy = AccuracyFactory.Complex(14, 0);
					_rangeCenterFrequencyUIArray[rangeNum].CustomerVisible = true;
					_rangeCenterFrequencyUIArray[rangeNum].DisabledErrorMessage = "";
					_rangeCenterFrequencyUIArray[rangeNum].DisplayName = "Range Center Freq";
					_rangeCenterFrequencyUIArray[rangeNum].DynamicMax = null;
					_rangeCenterFrequencyUIArray[rangeNum].DynamicMin = null;
					_rangeCenterFrequencyUIArray[rangeNum].EntryQuantizer = null;
					_rangeCenterFrequencyUIArray[rangeNum].FormatString = "{0:A14}Hz";
					_rangeCenterFrequencyUIArray[rangeNum].FormattedValue = "0.000000000 GHz";
					_rangeCenterFrequencyUIArray[rangeNum].Key = "";
					_rangeCenterFrequencyUIArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"] - c_MinSpan/2;
					_rangeCenterFrequencyUIArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"] + c_MinSpan/2;
					_rangeCenterFrequencyUIArray[rangeNum].NanAllowed = false;
					// Center knob and step behaviour is derived from the span element of the same
					// range, so the step size follows that range's span.
					_rangeCenterFrequencyUIArray[rangeNum].RpgProvider = new CenterFreqAndSpanRpgProvider(_rangeSpanArray[rangeNum]);
					_rangeCenterFrequencyUIArray[rangeNum].StepProvider = new CenterFreqAndSpanStepProvider(_rangeSpanArray[rangeNum]);

                }
				_rangeCenterFrequencyArray[rangeNum].Accuracy = AccuracyFactory.Complex(14, 0);
				_rangeCenterFrequencyArray[rangeNum].CustomerVisible = true;
				_rangeCenterFrequencyArray[rangeNum].DisabledErrorMessage = "";
				_rangeCenterFrequencyArray[rangeNum].DisplayName = "Range Center Freq";
				_rangeCenterFrequencyArray[rangeNum].DynamicMax = null;
				_rangeCenterFrequencyArray[rangeNum].DynamicMin = null;
				_rangeCenterFrequencyArray[rangeNum].EntryQuantizer = null;
				_rangeCenterFrequencyArray[rangeNum].FormatString = "{0:A14}Hz";
				_rangeCenterFrequencyArray[rangeNum].FormattedValue = "0.000000000 GHz";
				_rangeCenterFrequencyArray[rangeNum].Key = "";
				// The center range is kept half a minimum span inside the instrument limits. With
				// FreqMin 0, FreqMax 10 GHz and a 1 kHz c_MinSpan, center runs from 500 Hz to
				// 9.9999995 GHz, so a range of minimum span still fits at either end.
				_rangeCenterFrequencyArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"] - c_MinSpan/2;
				_rangeCenterFrequencyArray[rangeNum].MinValue = (double)platformDatabase["FreqMin"] + c_MinSpan/2;
				_rangeCenterFrequencyArray[rangeNum].NanAllowed = false;
				// Like the UI center, the storage center's providers are tied to
				// _rangeSpanArray[rangeNum].
				_rangeCenterFrequencyArray[rangeNum].RpgProvider = new CenterFreqAndSpanRpgProvider(_rangeSpanArray[rangeNum]);
				_rangeCenterFrequencyArray[rangeNum].StepProvider = new CenterFreqAndSpanStepProvider(_rangeSpanArray[rangeNum]);

                _rangeSpanArray[rangeNum].Accuracy = AccuracyFactory.Complex(12,0);
                _rangeSpanArray[rangeNum].CustomerVisible = true;
                _rangeSpanArray[rangeNum].DisabledErrorMessage = "";
                _rangeSpanArray[rangeNum].DisplayName = "Range Span";
                _rangeSpanArray[rangeNum].DynamicMax = null;
                _rangeSpanArray[rangeNum].DynamicMin = null;
				// Span is the only frequency element given an entry quantizer; entered spans are
				// passed through SpurRangeSpanQuantizer.
				_rangeSpanArray[rangeNum].EntryQuantizer = new SpurRangeSpanQuantizer();
				_rangeSpanArray[rangeNum].FormatString = "{0:A13}Hz";
                _rangeSpanArray[rangeNum].FormattedValue = "0.000000000 GHz";
                _rangeSpanArray[rangeNum].Key = "";
                // The largest span covers the whole instrument range. For example, FreqMin 0 and
                // FreqMax 10 GHz allow up to 10 GHz, while the floor is c_RangeSpanMin.
                _rangeSpanArray[rangeNum].MaxValue = (double)platformDatabase["FreqMax"] - (double)platformDatabase["FreqMin"];
                _rangeSpanArray[rangeNum].MinValue = c_RangeSpanMin;
                _rangeSpanArray[rangeNum].NanAllowed = false;
                // Span's own providers take the span element itself, the same type the center
                // element uses.
                _rangeSpanArray[rangeNum].RpgProvider = new CenterFreqAndSpanRpgProvider(_rangeSpanArray[rangeNum]);
                _rangeSpanArray[rangeNum].StepProvider = new CenterFreqAndSpanStepProvider(_rangeSpanArray[rangeNum]);

                // RBW shows two fixed decimals and is bounded by c_RangeRbwMin and c_RangeRbwMax.
                _rangeRbwArray[rangeNum].Accuracy = AccuracyFactory.Fixed(2);
                _rangeRbwArray[rangeNum].CustomerVisible = true;
                _rangeRbwArray[rangeNum].DisabledErrorMessage = "";
				_rangeRbwArray[rangeNum].DisplayNameGetMethod = () => { return ResourceCatalog.SoftpanelResources.ResBw; };  //Dynamically updates on language changes
				_rangeRbwArray[rangeNum].DynamicMax = null;
                _rangeRbwArray[rangeNum].DynamicMin = null;
                // One rbwSetSequenceProvider instance, built from the platform's RBW set, is
                // shared by every range element, so entered RBWs snap to that set.
                _rangeRbwArray[rangeNum].EntryQuantizer = rbwSetSequenceProvider;
                _rangeRbwArray[rangeNum].FormatString = "{0:A5}Hz";
                _rangeRbwArray[rangeNum].FormattedValue = "0.0000 Hz";
                _rangeRbwArray[rangeNum].Key = "";
                _rangeRbwArray[rangeNum].MaxValue = c_RangeRbwMax;
                _rangeRbwArray[rangeNum].MinValue = c_RangeRbwMin;
                _rangeRbwArray[rangeNum].NanAllowed = false;
                // Unlike VBW, the RBW providers receive the range index and the data dictionary,
                // so their behaviour can differ per range.
                _rangeRbwArray[rangeNum].RpgProvider = new RbwRpgProvider(rangeNum, dataDictionary);
                _rangeRbwArray[rangeNum].StepProvider = new RbwStepProvider(rangeNum, dataDictionary);

                // RBW mode starts false with "Off" text on every range.
                _rangeRbwModeArray[rangeNum].CustomerVisible = true;
                _rangeRbwModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeRbwModeArray[rangeNum].DisplayName = "";
                _rangeRbwModeArray[rangeNum].FormatProvider = null;
                _rangeRbwModeArray[rangeNum].FormattedValue = "Off";
                _rangeRbwModeArray[rangeNum].Key = "";
                _rangeRbwModeArray[rangeNum].Value = false;
                _rangeRbwModeArray[rangeNum].WrapAround = true;

                _rangeVbwArray[rangeNum].CustomerVisible = true;
                _rangeVbwArray[rangeNum].DisabledErrorMessage = "";
                _rangeVbwArray[rangeNum].DisplayName = "VBW";
                _rangeVbwArray[rangeNum].DynamicMax = null;
                _rangeVbwArray[rangeNum].DynamicMin = null;
                // VBW entries snap to the shared sequence built from VbwSetRpgTenPercent, the same
                // way RBW uses its set.
                _rangeVbwArray[rangeNum].EntryQuantizer = vbwSetSequenceProvider;
                _rangeVbwArray[rangeNum].FormatString = "{0:A5}Hz";
                _rangeVbwArray[rangeNum].FormattedValue = "0.0000 Hz";
                _rangeVbwArray[rangeNum].Key = "";
                _rangeVbwArray[rangeNum].MaxValue = c_RangeVbwMax;
                _rangeVbwArray[rangeNum].MinValue = c_RangeVbwMin;
                _rangeVbwArray[rangeNum].NanAllowed = false;
                // The VBW RPG provider gets only the data dictionary and the step provider gets
                // nothing, so neither is tied to a range index.
                _rangeVbwArray[rangeNum].RpgProvider = new VbwRpgProvider(dataDictionary);
                _rangeVbwArray[rangeNum].StepProvider= new VbwStepProvider();

                // VBW mode starts true, both as default and as value, unlike RBW mode, which
                // starts false.
                _rangeVbwModeArray[rangeNum].CustomerVisible = true;
                _rangeVbwModeArray[rangeNum].DefaultValue = true;
                _rangeVbwModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeVbwModeArray[rangeNum].DisplayName = "";
                _rangeVbwModeArray[rangeNum].FormatProvider = null;
                _rangeVbwModeArray[rangeNum].FormattedValue = "Off";
                _rangeVbwModeArray[rangeNum].Key = "";
                _rangeVbwModeArray[rangeNum].Value = true;
                _rangeVbwModeArray[rangeNum].WrapAround = true;

                // The ratio starts at 0.1 as default and value. Its RPG and step providers and its
                // quantizer are null, and the array is NoSave.
                _rangeVbwRbwRatioArray[rangeNum].CustomerVisible = true;
                _rangeVbwRbwRatioArray[rangeNum].DefaultValue = 0.1;
                _rangeVbwRbwRatioArray[rangeNum].DisabledErrorMessage = "";
                _rangeVbwRbwRatioArray[rangeNum].DisplayName = "";
                _rangeVbwRbwRatioArray[rangeNum].DynamicMax = null;
                _rangeVbwRbwRatioArray[rangeNum].DynamicMin = null;
                _rangeVbwRbwRatioArray[rangeNum].EntryQuantizer = null;
                _rangeVbwRbwRatioArray[rangeNum].Key = "";
                _rangeVbwRbwRatioArray[rangeNum].NanAllowed = false;
                _rangeVbwRbwRatioArray[rangeNum].RpgProvider = null;
                _rangeVbwRbwRatioArray[rangeNum].StepProvider = null;
                _rangeVbwRbwRatioArray[rangeNum].Value = 0.1;

                // Start and stop limits use two-decimal accuracy. Their providers are built with
                // 0.1 for the knob and 1 for the step key.
                _rangeStartLimitArray[rangeNum].Accuracy = AccuracyFactory.Fixed(2);
                _rangeStartLimitArray[rangeNum].CustomerVisible = true;
                _rangeStartLimitArray[rangeNum].DefaultValue = c_RangeStartLimitDef;
                _rangeStartLimitArray[rangeNum].DisplayName = "Start Limit";
                _rangeStartLimitArray[rangeNum].DynamicMax = null;
                _rangeStartLimitArray[rangeNum].DynamicMin = null;
                _rangeStartLimitArray[rangeNum].EntryQuantizer = null;
                _rangeStartLimitArray[rangeNum].FormatString = "{0:A5}dBm";
                _rangeStartLimitArray[rangeNum].FormattedValue = "-50.0 dBm";
                _rangeStartLimitArray[rangeNum].Key = "";
                _rangeStartLimitArray[rangeNum].MaxValue = c_RangeStartLimitMax;
                _rangeStartLimitArray[rangeNum].MinValue = c_RangeStartLimitMin;
                _rangeStartLimitArray[rangeNum].NanAllowed = false;
                _rangeStartLimitArray[rangeNum].RpgProvider = new LinearSequenceProvider(0.1);
                _rangeStartLimitArray[rangeNum].StepProvider = new LinearSequenceProvider(1);
                // The current value is set to -50, which matches the "-50.0 dBm" text above, while
                // DefaultValue comes from c_RangeStartLimitDef.
                _rangeStartLimitArray[rangeNum].Value = -50;

                _rangeStopLimitArray[rangeNum].Accuracy = AccuracyFactory.Fixed(2);
                _rangeStopLimitArray[rangeNum].CustomerVisible = true;
                _rangeStopLimitArray[rangeNum].DefaultValue = c_RangeStopLimitDef;
                _rangeStopLimitArray[rangeNum].DisplayName = "Stop Limit";
                _rangeStopLimitArray[rangeNum].DynamicMax = null;
                _rangeStopLimitArray[rangeNum].DynamicMin = null;
                _rangeStopLimitArray[rangeNum].EntryQuantizer = null;
                _rangeStopLimitArray[rangeNum].FormatString = "{0:A5}dBm";
                _rangeStopLimitArray[rangeNum].FormattedValue = "-50.0 dBm";
                _rangeStopLimitArray[rangeNum].Key = "";
                _rangeStopLimitArray[rangeNum].MaxValue = c_RangeStopLimitMax;
                _rangeStopLimitArray[rangeNum].MinValue = c_RangeStopLimitMin;
                _rangeStopLimitArray[rangeNum].NanAllowed = false;
                _rangeStopLimitArray[rangeNum].RpgProvider = new LinearSequenceProvider(0.1);
                _rangeStopLimitArray[rangeNum].StepProvider = new LinearSequenceProvider(1);
                // The stop limit is given the same -50 value; its default comes from
                // c_RangeStopLimitDef.
                _rangeStopLimitArray[rangeNum].Value = -50;

                // Limit mode starts true ("On") on every range, unlike the RBW mode and points
                // mode flags.
                _rangeLimitModeArray[rangeNum].CustomerVisible = true;
                _rangeLimitModeArray[rangeNum].DefaultValue = true;
                _rangeLimitModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeLimitModeArray[rangeNum].DisplayName = "";
                _rangeLimitModeArray[rangeNum].FormatProvider = null;
                _rangeLimitModeArray[rangeNum].FormattedValue = "On";
                _rangeLimitModeArray[rangeNum].Key = "";
                _rangeLimitModeArray[rangeNum].Value = true;
                _rangeLimitModeArray[rangeNum].WrapAround = true;

                // Peak excursion starts at 6 dB and, unlike most elements, carries the non-empty
                // key "m_relAmpParam".
                _rangePeakExcursionArray[rangeNum].Accuracy = AccuracyFactory.Fixed(2);
                _rangePeakExcursionArray[rangeNum].CustomerVisible = true;
                _rangePeakExcursionArray[rangeNum].DefaultValue = c_RangePeakExcursionDef;
                _rangePeakExcursionArray[rangeNum].DisabledErrorMessage = "";
                _rangePeakExcursionArray[rangeNum].DisplayName = "Pk Excrsn";
                _rangePeakExcursionArray[rangeNum].DynamicMax = null;
                _rangePeakExcursionArray[rangeNum].DynamicMin = null;
                _rangePeakExcursionArray[rangeNum].EntryQuantizer = null;
                _rangePeakExcursionArray[rangeNum].FormatString = "{0:A5}dB";
                _rangePeakExcursionArray[rangeNum].FormattedValue = "6.0000 dB";
                _rangePeakExcursionArray[rangeNum].Key = "m_relAmpParam";
                _rangePeakExcursionArray[rangeNum].MaxValue = c_RangePeakExcursionMax;
                _rangePeakExcursionArray[rangeNum].MinValue = c_RangePeakExcursionMin;
                _rangePeakExcursionArray[rangeNum].NanAllowed = false;
                _rangePeakExcursionArray[rangeNum].RpgProvider = new LinearSequenceProvider(0.1);
                _rangePeakExcursionArray[rangeNum].StepProvider = new LinearSequenceProvider(1);
                _rangePeakExcursionArray[rangeNum].Value = 6;

                // The peak threshold is held internally in dBm, starts at -90 and carries the key
                // "m_ampParam".
                _rangePeakThresholdArray[rangeNum].Accuracy = AccuracyFactory.Fixed(2);
                _rangePeakThresholdArray[rangeNum].CustomerVisible = true;
                _rangePeakThresholdArray[rangeNum].DefaultValue = c_RangePeakThresholdDef;
                _rangePeakThresholdArray[rangeNum].DisabledErrorMessage = "";
                _rangePeakThresholdArray[rangeNum].DisplayName = "Pk Thrshold";
                _rangePeakThresholdArray[rangeNum].DynamicMax = null;
                _rangePeakThresholdArray[rangeNum].DynamicMin = null;
                _rangePeakThresholdArray[rangeNum].EntryQuantizer = null;
                _rangePeakThresholdArray[rangeNum].FormatString = "{0:A5}dBm";
                _rangePeakThresholdArray[rangeNum].FormattedValue = "-90.0000 dBm";
                _rangePeakThresholdArray[rangeNum].InternalUnit = AntennaAmplitudeUnit.dBm;
                _rangePeakThresholdArray[rangeNum].Key = "m_ampParam";
                _rangePeakThresholdArray[rangeNum].MaxValue = c_RangePeakThresholdMax;
                _rangePeakThresholdArray[rangeNum].MinValue = c_RangePeakThresholdMin;
                _rangePeakThresholdArray[rangeNum].NanAllowed = false;
                _rangePeakThresholdArray[rangeNum].RpgProvider = new LinearSequenceProvider(0.1);
                _rangePeakThresholdArray[rangeNum].StepProvider = new LinearSequenceProvider(1);
                _rangePeakThresholdArray[rangeNum].Value = -90;

                // Attenuation uses the standard "F0" format, so it shows no decimals. It allows
                // reentrant calls, while its mode element below does not.
                _rangeAttenuationArray[rangeNum].Accuracy = AccuracyFactory.Fixed(0);
                _rangeAttenuationArray[rangeNum].AllowReentrantCalls = true;
                _rangeAttenuationArray[rangeNum].CustomerVisible = true;
                _rangeAttenuationArray[rangeNum].DefaultValue = c_RangeAttenuationDef;
                _rangeAttenuationArray[rangeNum].DisabledErrorMessage = "";
                _rangeAttenuationArray[rangeNum].DisplayName = "Mech Atten";
                _rangeAttenuationArray[rangeNum].DynamicMax = null;
                _rangeAttenuationArray[rangeNum].DynamicMin = null;
                _rangeAttenuationArray[rangeNum].EntryQuantizer = null;
                _rangeAttenuationArray[rangeNum].FormatString = "{0:F0}dB";
                _rangeAttenuationArray[rangeNum].Key = "";
                _rangeAttenuationArray[rangeNum].MaxValue = c_RangeAttenuationMax;
                _rangeAttenuationArray[rangeNum].MinValue = c_RangeAttenuationMin;
                _rangeAttenuationArray[rangeNum].NanAllowed = false;
                // Value and DefaultValue both come from c_RangeAttenuationDef, so a reset leaves
                // the value unchanged.
                _rangeAttenuationArray[rangeNum].Value = c_RangeAttenuationDef;

                // The attenuation mode starts true ("On"), with reentrant calls disabled.
                _rangeAttenuationModeArray[rangeNum].AllowReentrantCalls = false;
                _rangeAttenuationModeArray[rangeNum].CustomerVisible = true;
                _rangeAttenuationModeArray[rangeNum].DefaultValue = true;
                _rangeAttenuationModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeAttenuationModeArray[rangeNum].DisplayName = "";
                _rangeAttenuationModeArray[rangeNum].FormatProvider = null;
                _rangeAttenuationModeArray[rangeNum].FormattedValue = "On";
                _rangeAttenuationModeArray[rangeNum].Key = "";
                _rangeAttenuationModeArray[rangeNum].Value = true;
                _rangeAttenuationModeArray[rangeNum].WrapAround = true;

                // The RF power range value is bounded to -100 through 100, starts at 0 and shows
                // no decimals.
                _rangeRfPowerRangeArray[rangeNum].Accuracy = AccuracyFactory.Fixed(0);
                _rangeRfPowerRangeArray[rangeNum].AllowReentrantCalls = true;
                _rangeRfPowerRangeArray[rangeNum].CustomerVisible = true;
                _rangeRfPowerRangeArray[rangeNum].DefaultValue = 0;
                _rangeRfPowerRangeArray[rangeNum].DisabledErrorMessage = "";
                _rangeRfPowerRangeArray[rangeNum].DisplayName = "RF Range Value";
                _rangeRfPowerRangeArray[rangeNum].DynamicMax = null;
                _rangeRfPowerRangeArray[rangeNum].DynamicMin = null;
                _rangeRfPowerRangeArray[rangeNum].EntryQuantizer = null;
                _rangeRfPowerRangeArray[rangeNum].FormatString = "{0:F0}dBm";
                _rangeRfPowerRangeArray[rangeNum].Key = "";
                _rangeRfPowerRangeArray[rangeNum].MaxValue = 100;
                _rangeRfPowerRangeArray[rangeNum].MinValue = -100;
                _rangeRfPowerRangeArray[rangeNum].NanAllowed = false;
                _rangeRfPowerRangeArray[rangeNum].Value = 0;

                // The RF power range mode starts true ("On"), with the same reentrancy setting as
                // the attenuation mode.
                _rangeRfPowerRangeModeArray[rangeNum].AllowReentrantCalls = false;
                _rangeRfPowerRangeModeArray[rangeNum].CustomerVisible = true;
                _rangeRfPowerRangeModeArray[rangeNum].DefaultValue = true;
                _rangeRfPowerRangeModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeRfPowerRangeModeArray[rangeNum].DisplayName = "";
                _rangeRfPowerRangeModeArray[rangeNum].FormatProvider = null;
                _rangeRfPowerRangeModeArray[rangeNum].FormattedValue = "On";
                _rangeRfPowerRangeModeArray[rangeNum].Key = "";
                _rangeRfPowerRangeModeArray[rangeNum].Value = true;
                _rangeRfPowerRangeModeArray[rangeNum].WrapAround = true;

                // Reasserts Peak on every element after the array was created with Peak, so both
                // default and current value agree per range.
                _rangeDetector1Array[rangeNum].DefaultValue = Detector1Selection.Peak;
                _rangeDetector1Array[rangeNum].Value = Detector1Selection.Peak;

                // Same reassertion for detector 2, setting both default and value to Off.
                _rangeDetector2Array[rangeNum].DefaultValue = Detector2Selection.Off;
                _rangeDetector2Array[rangeNum].Value = Detector2Selection.Off;

                _rangeSweepTimeArray[rangeNum].CustomerVisible = true;
                _rangeSweepTimeArray[rangeNum].DisabledErrorMessage = "";
				_rangeSweepTimeArray[rangeNum].DisplayName = PlatformUtils.LOCanSweep(platformDatabase) ? "Sweep Time" : "Sweep Time";
                _rangeSweepTimeArray[rangeNum].DynamicMax = null;
                _rangeSweepTimeArray[rangeNum].DynamicMin = null ;
                _rangeSweepTimeArray[rangeNum].FormatString = "{0:A3}s";
                _rangeSweepTimeArray[rangeNum].FormattedValue = "1.00 ms";
                _rangeSweepTimeArray[rangeNum].Key = "";
                _rangeSweepTimeArray[rangeNum].MaxValue = 2000;
				// The sweep-time floor depends on the platform: 0.001 s when
				// PlatformUtils.LOCanSweep is true, otherwise 1e-07 s. The ceiling is 2000 s in
				// both cases.
				_rangeSweepTimeArray[rangeNum].MinValue = PlatformUtils.LOCanSweep(platformDatabase) ? 0.001 : 1e-07;
                _rangeSweepTimeArray[rangeNum].NanAllowed = false;
                // Quantizer, RPG and step providers all receive this range's points element
                // together with its sweep-time element, so sweep-time entry and stepping are
                // worked out against that range's point count.
                _rangeSweepTimeArray[rangeNum].EntryQuantizer = new SweepTimeEntryQuantizer(_rangePointsArray[rangeNum], _rangeSweepTimeArray[rangeNum]);
                _rangeSweepTimeArray[rangeNum].RpgProvider = new SweepTimeRpgProvider(_rangePointsArray[rangeNum], _rangeSweepTimeArray[rangeNum]);
                _rangeSweepTimeArray[rangeNum].StepProvider = new SweepTimeStepProvider(_rangePointsArray[rangeNum], _rangeSweepTimeArray[rangeNum]);

                // Sweep-time mode starts true ("On") on every range.
                _rangeSweepTimeModeArray[rangeNum].CustomerVisible = true;
                _rangeSweepTimeModeArray[rangeNum].DefaultValue = true;
                _rangeSweepTimeModeArray[rangeNum].DisabledErrorMessage = "";
                _rangeSweepTimeModeArray[rangeNum].DisplayName = "";
                _rangeSweepTimeModeArray[rangeNum].FormatProvider = null;
                _rangeSweepTimeModeArray[rangeNum].FormattedValue = "On";
                _rangeSweepTimeModeArray[rangeNum].Key = "";
                _rangeSweepTimeModeArray[rangeNum].Value = true;
                _rangeSweepTimeModeArray[rangeNum].WrapAround = true;

                // Points default and value are 601, within 101 to 20001. The "{0:D}" format prints
                // the whole number with no separators.
                _rangePointsArray[rangeNum].CustomerVisible = true;
                _rangePointsArray[rangeNum].DefaultValue = 601;
                _rangePointsArray[rangeNum].DisabledErrorMessage = "";
                _rangePointsArray[rangeNum].DisplayName = "Points";
                _rangePointsArray[rangeNum].EntryQuantizer = null ;
                _rangePointsArray[rangeNum].FormatString = "{0:D}";
				_rangePointsArray[rangeNum].FormattedValue = "601";
				_rangePointsArray[rangeNum].Key = "";
				_rangePointsArray[rangeNum].MaxValue = 20001;
                _rangePointsArray[rangeNum].MinValue = 101;
                // Points get the denied RPG and step providers instead of linear ones, which sets
                // them apart from the other numeric range elements.
                _rangePointsArray[rangeNum].RpgProvider = new DeniedRpgProvider();
                _rangePointsArray[rangeNum].StepProvider = new DeniedStepProvider();
                _rangePointsArray[rangeNum].Value = 601;

                // Points mode starts false with "Off" text.
                _rangePointsModeArray[rangeNum].CustomerVisible = true;
                _rangePointsModeArray[rangeNum].DisabledErrorMessage = "";
                _rangePointsModeArray[rangeNum].DisplayName = "";
                _rangePointsModeArray[rangeNum].FormatProvider = null;
                _rangePointsModeArray[rangeNum].FormattedValue = "Off";
                _rangePointsModeArray[rangeNum].Key = "";
                _rangePointsModeArray[rangeNum].Value = false;
                _rangePointsModeArray[rangeNum].WrapAround = true;

                // IF gain auto and IF gain state both start false on every range, whether or not
                // IF gain is available.
                _rangeIfGainAutoArray[rangeNum].CustomerVisible = true;
                _rangeIfGainAutoArray[rangeNum].DisabledErrorMessage = "";
                _rangeIfGainAutoArray[rangeNum].DisplayName = "";
                _rangeIfGainAutoArray[rangeNum].FormatProvider = null;
                _rangeIfGainAutoArray[rangeNum].FormattedValue = "Off"; 
                _rangeIfGainAutoArray[rangeNum].Key = "";
                _rangeIfGainAutoArray[rangeNum].Value = false;
                _rangeIfGainAutoArray[rangeNum].WrapAround = true;

                _rangeIfGainStateArray[rangeNum].CustomerVisible = true;
                _rangeIfGainStateArray[rangeNum].DisabledErrorMessage = "";
                _rangeIfGainStateArray[rangeNum].DisplayName = "";
                _rangeIfGainStateArray[rangeNum].FormatProvider = null;
                _rangeIfGainStateArray[rangeNum].FormattedValue = "Off";
                _rangeIfGainStateArray[rangeNum].Key = "";
                _rangeIfGainStateArray[rangeNum].Value = false;
                _rangeIfGainStateArray[rangeNum].WrapAround = true;

            }
            #endregion

            // Each list's ElementType is taken from element 0 after the loop, so the template
            // carries the configured display and limit settings. This needs c_NumberOfRanges to be
            // at least 1.
            _rangeStateList.ElementType = _rangeStateArray[0];
            _rangeRbwModeList.ElementType = _rangeRbwModeArray[0];
            _rangeVbwModeList.ElementType = _rangeVbwModeArray[0];
			// The filter type, detector and points lists get enum and int templates, while the
			// remaining lists get boolean ones.
			_rangeFilterTypeList.ElementType = _rangeFilterTypeArray[0];
            _rangeLimitModeList.ElementType = _rangeLimitModeArray[0];
            _rangeAttenuationModeList.ElementType = _rangeAttenuationModeArray[0];
            _rangeRfPowerRangeModeList.ElementType = _rangeRfPowerRangeModeArray[0];
            _rangeDetector1List.ElementType = _rangeDetector1Array[0];
            _rangeDetector2List.ElementType = _rangeDetector2Array[0];
            _rangeSweepTimeModeList.ElementType = _rangeSweepTimeModeArray[0];
            _rangePointsList.ElementType = _rangePointsArray[0];
            _rangePointsModeList.ElementType = _rangePointsModeArray[0];
            _rangeIfGainAutoList.ElementType = _rangeIfGainAutoArray[0];
            _rangeIfGainStateList.ElementType = _rangeIfGainStateArray[0];

            // HACK required to make data dictionary instance != factory instance
            _rangeSweepTimeArray[0].DefaultValue = 0.001;
            _rangeSweepTimeArray[0].Value = 0.001;
            _rangeSweepTimeArray[1].DefaultValue = 0.001;
            _rangeSweepTimeArray[1].Value = 0.001;
            _rangeSweepTimeArray[2].DefaultValue = 0.001;
            _rangeSweepTimeArray[2].Value = 0.001;
            _rangeSweepTimeArray[3].DefaultValue = 0.001;
            _rangeSweepTimeArray[3].Value = 0.001;
            _rangeSweepTimeArray[4].DefaultValue = 0.001;
            _rangeSweepTimeArray[4].Value = 0.001;
            // Ranges 0 through 4 get 0.001 s, which is the sweep-time floor when the LO can sweep,
            // and ranges 5 through 19 get 0.005 s. These fixed indices require the array to hold
            // at least 20 elements.
            _rangeSweepTimeArray[5].DefaultValue = 0.005;
            _rangeSweepTimeArray[5].Value = 0.005;
            _rangeSweepTimeArray[6].DefaultValue = 0.005;
            _rangeSweepTimeArray[6].Value = 0.005;
            _rangeSweepTimeArray[7].DefaultValue = 0.005;
            _rangeSweepTimeArray[7].Value = 0.005;
            _rangeSweepTimeArray[8].DefaultValue = 0.005;
            _rangeSweepTimeArray[8].Value = 0.005;
            _rangeSweepTimeArray[9].DefaultValue = 0.005;
            _rangeSweepTimeArray[9].Value = 0.005;
            _rangeSweepTimeArray[10].DefaultValue = 0.005;
            _rangeSweepTimeArray[10].Value = 0.005;
            _rangeSweepTimeArray[11].DefaultValue = 0.005;
            _rangeSweepTimeArray[11].Value = 0.005;
            _rangeSweepTimeArray[12].DefaultValue = 0.005;
            _rangeSweepTimeArray[12].Value = 0.005;
            _rangeSweepTimeArray[13].DefaultValue = 0.005;
            _rangeSweepTimeArray[13].Value = 0.005;
            _rangeSweepTimeArray[14].DefaultValue = 0.005;
            _rangeSweepTimeArray[14].Value = 0.005;
            _rangeSweepTimeArray[15].DefaultValue = 0.005;
            _rangeSweepTimeArray[15].Value = 0.005;
            _rangeSweepTimeArray[16].DefaultValue = 0.005;
            _rangeSweepTimeArray[16].Value = 0.005;
            _rangeSweepTimeArray[17].DefaultValue = 0.005;
            _rangeSweepTimeArray[17].Value = 0.005;
            _rangeSweepTimeArray[18].DefaultValue = 0.005;
            _rangeSweepTimeArray[18].Value = 0.005;
            _rangeSweepTimeArray[19].DefaultValue = 0.005;
            _rangeSweepTimeArray[19].Value = 0.005;

            // The sweep type starts as Sweep when PlatformUtils.LOCanSweep is true and as Fft
            // otherwise, with default and value set alike. It is Recallable.
            m_sweepTypeUI = new EnumParameter<AcquisitionTech>(true) { Key = "MeasSweepTypeUI", DefaultValue = PlatformUtils.LOCanSweep(platformDatabase) ? AcquisitionTech.Sweep : AcquisitionTech.Fft, Value = PlatformUtils.LOCanSweep(platformDatabase) ? AcquisitionTech.Sweep : AcquisitionTech.Fft, SaveRecallType = SaveRecallType.Recallable };

            // Build a table of range value defaults
            IList<RangeParameters> defaultValueTable = BuildDefaultValueTable(measMode);

            // Calibration runs on the table before anything is applied. Its last argument is true
            // only in SAMS mode.
            CalibrateTable(defaultValueTable, dataDictionary, measMode == MeasMode.SAMS);

            // Values from the calibrated table are written into the data objects after the loop
            // and the fixed sweep-time block. Any field the table sets therefore replaces what
            // those steps wrote.
            ApplyValuesToDataObjects(measMode, defaultValueTable);

            // List syncing comes last, after ApplyValuesToDataObjects. Each array is handed to its
            // list only once it holds the table values rather than the loop's starting values.
            SetBooleanArrayValueToList(_rangeStateArray, _rangeStateList);
            SetBooleanArrayValueToList(_rangeRbwModeArray, _rangeRbwModeList);
			// Enum and integer arrays use dedicated setters, such as those for filter type,
			// detectors and points, instead of SetBooleanArrayValueToList.
			SetRangeFilterTypeList();
            SetBooleanArrayValueToList(_rangeVbwModeArray, _rangeVbwModeList);
            SetBooleanArrayValueToList(_rangeLimitModeArray, _rangeLimitModeList);
            SetBooleanArrayValueToList(_rangeAttenuationModeArray, _rangeAttenuationModeList);
            SetBooleanArrayValueToList(_rangeRfPowerRangeModeArray, _rangeRfPowerRangeModeList);
            SetRangeDetector1List();
            SetRangeDetector2List();
            SetRangePointsList();
            SetBooleanArrayValueToList(_rangePointsModeArray, _rangePointsModeList);
            SetBooleanArrayValueToList(_rangeSweepTimeModeArray, _rangeSweepTimeModeList);
            SetBooleanArrayValueToList(_rangeIfGainAutoArray, _rangeIfGainAutoList);
            // The IF gain state list is synced even when no SCPI command was attached to it,
            // because the call is not under the IFGainIsAvailable check.
            SetBooleanArrayValueToList(_rangeIfGainStateArray, _rangeIfGainStateList);

        }

        #endregion  // Private helper methods
    }
}
