/*
 * Builds the peak search state for the complex spectrum measurement: eight marker immediate
 * actions and the parameters that shape a peak search. The constructor adds each action to the
 * shared data dictionary under a fixed key and marks it customer visible and array-indexed. It
 * then wires each action's callback to a MarkerImmediate routine that receives that same
 * dictionary and the invoked index. Next it creates the criteria, excursion, threshold and
 * continuous peak parameters, whose enabled state, and for some their defaults, follow one license
 * check. Last, it binds actions and parameters to SCPI commands, which needs every field already
 * assigned.
 */
using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using System.ComponentModel;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;
using Keysight.SA.AppCommon;
using Keysight.Ccl.Api.UI;
using BriroDor.Common;

namespace BriroDor.Measurements.ComplexSpectrum
{
    //                   ----------
    //                  StateFactoryPeakSearch
    //                   ----------
    // Purpose: Contains all parameters and immediates objects needed to
    // create set and query peaks.
    //
    
    [DesignerCategory("")]   // Used in the VS state factory designer
    public class StateFactoryPeakSearch : StateFactoryBase
    {
        /// <summary>
        /// Collects the eight actions only so the constructor can give all of them the same
        /// settings in one loop.
        /// </summary>
        private List<ImmediateAction> _ImmActionList;
        private ImmediateAction _MarkerMax;
        private ImmediateAction _MarkerMin;
        private ImmediateAction _MarkerNextPeak;
        private ImmediateAction _MarkerNextRightPeak;
        private ImmediateAction _MarkerNextLeftPeak;
        private ImmediateAction _MarkerToCenterFreq;
        private ImmediateAction _MarkerToRefLev;
        private ImmediateAction _pkToPk;
        private IEnumParameter _peakSearchCriteria;
        private IRelativeAmplitudeParameter _excursion;
        private IBooleanParameter _excursionState;
        private IBooleanParameter _excursionAF;
        private IAmplitudeParameter _threshold;
        private IBooleanParameter _thresholdState;
        private IBooleanParameter _pkThresLineState;
        private IBooleanParameterArray _continuousPeak;
        private IBooleanParameter _continuousPeakDisplay;

        #region immediates

        /// <summary>
        /// The data argument is both where the actions are registered and the dictionary every
        /// callback later hands to MarkerImmediate, so the two must be the same instance.
        /// </summary>
        public StateFactoryPeakSearch(IDataDictionary data, ScpiExtender scpiExtender)
            : base("StateFactoryPeakSearch")
        {
            _ImmActionList = new List<ImmediateAction>();

            _MarkerMax = new ImmediateAction();
            data.Add("PeakSearchAction", _MarkerMax);
            _ImmActionList.Add(_MarkerMax);
            _MarkerMin = new ImmediateAction();
            data.Add("MinSearchAction", _MarkerMin);
            _ImmActionList.Add(_MarkerMin);
            _MarkerNextPeak = new ImmediateAction();
            data.Add("NextPeakAction", _MarkerNextPeak);
            _ImmActionList.Add(_MarkerNextPeak);
            _MarkerNextRightPeak = new ImmediateAction();
            data.Add("NextPeakRightAction", _MarkerNextRightPeak);
            _ImmActionList.Add(_MarkerNextRightPeak);
            _MarkerNextLeftPeak = new ImmediateAction();
            data.Add("NextPeakLeftAction", _MarkerNextLeftPeak);
            _ImmActionList.Add(_MarkerNextLeftPeak);
            _MarkerToCenterFreq = new ImmediateAction();
            data.Add("MarkerToCFAction", _MarkerToCenterFreq);
            _ImmActionList.Add(_MarkerToCenterFreq);
            _MarkerToRefLev = new ImmediateAction();
            data.Add("MarkerToRefLevelAction", _MarkerToRefLev);
            _ImmActionList.Add(_MarkerToRefLev);
            _pkToPk = new ImmediateAction();
            data.Add("PeakToPeakAction", _pkToPk);
            _ImmActionList.Add(_pkToPk);

            // Gives all eight actions the same visibility, an empty disabled message and the array
            // flag. This matches the int index that each callback below takes.
            foreach (ImmediateAction ia in _ImmActionList)
            {
                ia.CustomerVisible = true;
                ia.DisabledErrorMessage = "";
                ia.IsArray = true;
            }

            // One delegate variable is reused. Each assignment creates a new lambda and hands it
            // to its action before the variable is overwritten, so every action keeps its own
            // handler. Every lambda captures the constructor's data argument.
            Action<int> immediateHandler;

            immediateHandler = indexOne => { MarkerImmediate.DoMarkerMax(data, indexOne); };
            _MarkerMax.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoMarkerMin(data, indexOne); };
            _MarkerMin.CallbackDelegate = immediateHandler;
            // The three next-peak actions share DoMarkerNext and differ only in the NextPeakType
            // passed. When editing, keep the left and right values matched to their own actions.
            immediateHandler = indexOne => { MarkerImmediate.DoMarkerNext(data, indexOne, MarkerImmediate.NextPeakType.NextPeak); };
            _MarkerNextPeak.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoMarkerNext(data, indexOne, MarkerImmediate.NextPeakType.NextPeakLeft); };
            _MarkerNextLeftPeak.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoMarkerNext(data, indexOne, MarkerImmediate.NextPeakType.NextPeakRight); };
            _MarkerNextRightPeak.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoCenterFreqToMarker(data, indexOne); };
            _MarkerToCenterFreq.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoRefLevelToMarker(data, indexOne); };
            _MarkerToRefLev.CallbackDelegate = immediateHandler;
            immediateHandler = indexOne => { MarkerImmediate.DoMarkerPkToPk(data, indexOne); };
            _pkToPk.CallbackDelegate = immediateHandler;

            // One license check drives the enabled state of every parameter below except
            // PkExcursionAF and PeakThreshLineState. When the check is false, those parameters are
            // disabled and report the common option-not-available message.
            bool isLicensed = LicenseUtil.IsFeatureLicensed("LicenseIQAEnhancementsXA10");
            string disabledMessage = MessageResource.Common_OptionNotAvailable;

            // Criteria defaults to MaxPeak whether or not the feature is licensed; only its
            // enabled state depends on the license.
            _peakSearchCriteria = new EnumParameter<PeakCriteriaType>(true, null);
            _peakSearchCriteria.Key = "PeakSearchCriteria";
            _peakSearchCriteria.Value = _peakSearchCriteria.DefaultValue = PeakCriteriaType.MaxPeak;
            _peakSearchCriteria.DefaultEnableState = _peakSearchCriteria.Enabled = isLicensed;
            _peakSearchCriteria.DisabledErrorMessage = disabledMessage;

            _excursion = new RelativeAmplitudeParameter();
            _excursion.Key = "PeakExcursion";
            _excursion.DisplayName = "Peak Excursion";
            _excursion.FormatString = "{0:F2} dB";
            _excursion.MaxValue = 100d;
            _excursion.MinValue = 0d;
            _excursion.StepProvider = new LinearSequenceProvider(1d);
            _excursion.RpgProvider = new LinearSequenceProvider(1d);
            _excursion.RpgTicksPerRevolution = 48;
            // Excursion ranges from 0 to 100 dB in 1 dB steps. Its default is 6 dB when licensed
            // and 1 dB otherwise, and the same number is written to both Value and DefaultValue.
            if (isLicensed)
            {
                _excursion.Value = _excursion.DefaultValue = 6d;
            }
            else
            {
                _excursion.Value = _excursion.DefaultValue = 1d;
            }
            _excursion.DefaultEnableState = _excursion.Enabled = isLicensed;
            _excursion.DisabledErrorMessage = disabledMessage;

            _excursionState = new BooleanParameter();
            _excursionState.Key = "PeakExcursionOn";
            // Without the license, Value and DefaultValue are never assigned here, so the
            // excursion state keeps whatever a new BooleanParameter starts with.
            if (isLicensed)
            {
                _excursionState.Value = _excursionState.DefaultValue = true;
            }
            _excursionState.DefaultEnableState = _excursionState.Enabled = isLicensed;
            _excursionState.DisabledErrorMessage = disabledMessage;

            // Excursion AF and the threshold line state are plain booleans defaulting to false.
            // This class gives them no license gating and binds no SCPI command to them.
            _excursionAF = new BooleanParameter();
            _excursionAF.Key = "PkExcursionAF";
            _excursionAF.Value = _excursionAF.DefaultValue = false;

            _threshold = new AmplitudeParameter();
            _threshold.AmplitudeUnit = new AmplitudeUnitParameter(null);
            _threshold.AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
            // The impedance comes from the "Impedance" entry of the dictionary, looked up once at
            // construction.
            _threshold.Impedance = data.SafeGet<IImpedanceParameter>("Impedance");
            _threshold.Key = "PeakThreshold";
            _threshold.DisplayName = "Peak Threshold";
            _threshold.FormatString = "{0:F2} dBm";
            _threshold.MaxValue = 0d;
            _threshold.MinValue = -200d;
            _threshold.StepProvider = new LinearSequenceProvider(1d);
            _threshold.RpgProvider = new LinearSequenceProvider(1d);
            _threshold.RpgTicksPerRevolution = 48;
            // Threshold ranges from -200 to 0 dBm. The default is -90 dBm when licensed and
            // double.MinValue otherwise.
            if (isLicensed)
            {
                _threshold.Value = _threshold.DefaultValue = -90d;
            }
            else
            {
                _threshold.Value = _threshold.DefaultValue = double.MinValue;
            }
            _threshold.DefaultEnableState = _threshold.Enabled = isLicensed;
            _threshold.DisabledErrorMessage = disabledMessage;

            _thresholdState = new BooleanParameter();
            _thresholdState.Key = "PeakThresholdOn";
            // Threshold state defaults to on in both cases; only its enabled state follows the
            // license.
            _thresholdState.Value = _thresholdState.DefaultValue = true;
            _thresholdState.DefaultEnableState = _thresholdState.Enabled = isLicensed;
            _thresholdState.DisabledErrorMessage = disabledMessage;

            _pkThresLineState = new BooleanParameter();
            _pkThresLineState.Key = "PeakThreshLineState";
            _pkThresLineState.Value = _pkThresLineState.DefaultValue = false;

            // Twelve flags, the same count written into markerCommand below. The loop keys them
            // ContinuousPeak0 through ContinuousPeak11 and gates each element by license as well
            // as the array itself.
            _continuousPeak = new BooleanParameterArray();
            _continuousPeak.Size = 12;
            _continuousPeak.Key = "ContinuousPeak";
            for (int i = 0; i < _continuousPeak.Size; i++)
            {
                _continuousPeak[i].Key = "ContinuousPeak" + i.ToString();
                _continuousPeak[i].Value = _continuousPeak[i].DefaultValue = false;
                _continuousPeak[i].DefaultEnableState = _continuousPeak[i].Enabled = isLicensed;
                _continuousPeak[i].DisabledErrorMessage = disabledMessage;
            }
            _continuousPeak.Enabled = isLicensed;
            _continuousPeak.DisabledErrorMessage = disabledMessage;

            _continuousPeakDisplay = new BooleanParameter();
            _continuousPeakDisplay.Key = "ContinuousPeakDisplay";
            _continuousPeakDisplay.Value = _continuousPeakDisplay.DefaultValue = false;
            _continuousPeakDisplay.DefaultEnableState = _continuousPeakDisplay.Enabled = isLicensed;
            _continuousPeakDisplay.DisabledErrorMessage = disabledMessage;

            // Called last because it passes every action and parameter field to the SCPI layer;
            // called earlier, it would receive unassigned fields.
            SetupScpiCommand(scpiExtender);
        }


        #endregion

        /// <summary>
        /// Binds the actions directly through the extender and the parameters through the base
        /// class SetScpiCommand. Only the continuous peak array passes a fifth argument, false.
        /// </summary>
        protected void SetupScpiCommand(ScpiExtender scpiExtender)
        {

            // markerCommand puts 12 inside the angle brackets, giving for example
            // ":CALCulate:SPECtrum:MARKer<12>:MAXimum" for the maximum action. markerArrayCommand
            // leaves the brackets empty.
            string markerCommand = ":CALCulate:SPECtrum:MARKer<" + 12.ToString() + ">";
            string markerArrayCommand = ":CALCulate:SPECtrum:MARKer<>";

            scpiExtender.SetImmediateActionCommand(_MarkerMax, markerCommand + ":MAXimum");
            scpiExtender.SetImmediateActionCommand(_MarkerMin, markerCommand + ":MINimum");
            scpiExtender.SetImmediateActionCommand(_MarkerNextPeak, markerCommand + ":MAXimum:NEXT");
            scpiExtender.SetImmediateActionCommand(_MarkerNextRightPeak, markerCommand + ":MAXimum:RIGHt");
            scpiExtender.SetImmediateActionCommand(_MarkerNextLeftPeak, markerCommand + ":MAXimum:LEFT");
            scpiExtender.SetImmediateActionCommand(_MarkerToCenterFreq, markerCommand + "[:SET]:CENTer");
            scpiExtender.SetImmediateActionCommand(_MarkerToRefLev, markerCommand + "[:SET]:RLEVel");
            scpiExtender.SetImmediateActionCommand(_pkToPk, markerCommand + ":PTPeak");

            // Criteria, excursion and threshold use the empty-bracket form, while the continuous
            // peak array uses markerCommand with 12.
            SetScpiCommand(_peakSearchCriteria, markerArrayCommand + ":PEAK:SEARch:MODE", true, true);
            SetScpiCommand(_excursion, markerArrayCommand + ":PEAK:EXCursion", true, true);
            SetScpiCommand(_excursionState, markerArrayCommand + ":PEAK:EXCursion:STATe", true, true);
            SetScpiCommand(_threshold, markerArrayCommand + ":PEAK:THReshold", true, true);
            SetScpiCommand(_thresholdState, markerArrayCommand + ":PEAK:THReshold:STATe", true, true);
            SetScpiCommand(_continuousPeak, markerCommand + ":CPSearch[:STATe]", true, true, false);
        }

    }
}
