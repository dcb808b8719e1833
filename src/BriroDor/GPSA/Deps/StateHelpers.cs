/*
 * Static helpers that dependency code calls to read trace detector state from a data dictionary,
 * pick a CISPR RBW table, work out IF gain, and switch parameters or enum members on and off. Most
 * detector queries fetch the "Detector" enum array and the "Trace Update" boolean array and walk
 * them by the same index, so entry i of each describes one trace. Only traces whose update flag is
 * set count. The enable helpers write Enabled only when it differs and set the disable message
 * alongside it. The EMI detector switch first consults CheckEmcAvailable, which may post an error
 * and stops the switch when EMC support is off.
 */
using System.Collections;
using Keysight.Ccl.Api;

using Common.DR;

using Keysight.SA.Data;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Physics;
using BriroDor.Types;
using Agilent.Vsa.Assets.Interop;
using Agilent.Vsa.Measurement.Interop;
using Agilent.Vsa.Steps.Interop;
using Agilent.Vsa.Trace.Interop;
using BriroDor.Measurements;

namespace BriroDor.GPSA.Deps
{
    public class StateHelpers
    {
        /// <summary>
        /// An array containing the various EMI detectors - if you add to this, make sure to add to the check boxes in the trace control dialog too.
        /// </summary>
        public static readonly Detector[] EmiDetectors =
        {
          Detector.EmiPeak,
          Detector.EmiQpeak,
          Detector.EmiRmsAvg
        };

        /// <summary>
        /// An array containing the various EMI or peak detectors
        /// </summary>
        public static readonly Detector[] EmiOrPeakDetectors =
        {
          Detector.EmiPeak,
          Detector.EmiQpeak,
          Detector.EmiRmsAvg,
          Detector.Peak
        };

        /// <summary>
        /// An array containing the various EMI or average detectors
        /// </summary>
        public static readonly Detector[] EmiOrAverageDetectors =
        {
          Detector.EmiPeak,
          Detector.EmiQpeak,
          Detector.EmiRmsAvg,
          Detector.Average
        };

        /// <summary>
        /// An array containing the Average detector check
        /// </summary>
        public static readonly Detector[] AverageDetector =
        {
          Detector.Average
        };
        /// <summary>
        /// An array containing the various VBW based detectors
        /// </summary>
        public static readonly Detector[] VbwBasedDetectors =
        {
          Detector.Peak,
          Detector.Nof,
          Detector.Normal,
          Detector.Sample
        };
        /// <summary>
        /// Returns true if any of the trace detectors are in EMI mode.
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static bool AnyEmiDetector(IDataDictionary data)
        {
            // Only traces whose update flag is set are checked, so an EMI detector left on a trace
            // that is not updating gives false.
            return IsDetectorActive(data, EmiDetectors);
        }

        /// <summary>
        /// Returns true if passed detector is an emi or peak detector
        /// </summary>
        /// <param name="det"></param>
        /// <returns></returns>
        public static bool IsDetectorEmiOrPeak(Detector det)
        {
            // Scans the whole list without stopping early. The result is true when det matches any
            // entry of EmiOrPeakDetectors, for example Peak or EmiQpeak, and false for Average.
            bool retVal = false;
            for (int i = 0; i < EmiOrPeakDetectors.Length; i++)
            {
                if (det == EmiOrPeakDetectors[i])
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true if passed detector is an emi detector
        /// </summary>
        /// <param name="det"></param>
        /// <returns></returns>
        public static bool IsDetectorEmi(Detector det)
        {
            // Same scan over EmiDetectors only, so Peak, which IsDetectorEmiOrPeak accepts, gives
            // false here.
            bool retVal = false;
            for (int i = 0; i < EmiDetectors.Length; i++)
            {
                if (det == EmiDetectors[i])
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns true if any of the updated traces are in any of the given detector modes, based on passed parameters.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="dets"></param>
        /// <returns></returns>
        public static bool IsDetectorActive(IDataDictionary data, Detector[] dets)
        {
            // The loop runs to the update array's size and reads the detector at the same index,
            // so the detector array needs at least as many entries as the update array.
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray updates = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Go through all the detectors, see if any of them are in the given modes.
            for (int i = 0; i < updates.Size; i++)
            {
                if (updates[i].Value)
                {
                    // The stored enum value is cast straight to Detector. The inner loop returns
                    // on the first match, so later traces are not read.
                    Detector det = ((Detector)detectors[i].Value);
                    for (int checkIdx = 0; checkIdx < dets.Length; checkIdx++)
                    {
                        if (det == dets[checkIdx])
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks if only the given detectors are set. If other detectors are set 
        /// this will return false. Also returns false if nothing is set.
        /// </summary>
        public static bool OnlyTheseDetectorsActive(IDataDictionary data, Detector[] dets)
        {
            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray updates = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // A trace with its update flag off is ignored whatever its detector is.
            var updatesSize = updates.Size;

            // Stays false when no trace is updating, which makes an all-idle set of traces return
            // false rather than true.
            bool traceActive = false;

            // Go through all the detectors, see if any others are set.
            for (int i = 0; i < updatesSize; i++)
            {
                if (updates[i].Value)
                {
                    traceActive = true;

                    // Example with dets = EmiOrAverageDetectors: traces 1 and 2 updating with
                    // EmiPeak and Average pass. If trace 3 is also updating with Peak, the method
                    // returns false when it reaches trace 3.
                    Detector det = ((Detector)detectors[i].Value);
                    bool foundDet = false;
                    for (int checkIdx = 0; checkIdx < dets.Length; checkIdx++)
                    {
                        if (det == dets[checkIdx])
                        {
                            foundDet = true;
                            break;
                        }
                    }

                    if (!foundDet)
                    {
                        return false;
                    }
                }
            }
            // Reached only when every updating trace matched one of dets, so false here can only
            // mean that no trace was updating.
            return traceActive;
        }

        /// <summary>
        /// Returns true if the given emi or peak detector is on an updated trace and no other emi or peak detector is.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="emiOrPeakDetector"></param>
        /// <returns></returns>
        public static bool CheckNoOtherEmiOrPeakDetectorActive(IDataDictionary data, Detector emiOrPeakDetector)
        {
            // Tracks two facts across all updating traces: whether the wanted detector appears,
            // and whether a different EMI-or-peak detector appears.
            bool firstTraceFound = false;
            bool otherTraceFound = false;

            IEnumParameterArray detectors = data.SafeGet<IEnumParameterArray>("Detector");
            IBooleanParameterArray updates = data.SafeGet<IBooleanParameterArray>("Trace Update");

            // Go through all the detectors, see if any of them are emi modes.
            for (int i = 0; i < updates.Size; i++)
            {
                if (updates[i].Value == true)
                {
                    Detector det = ((Detector)detectors[i].Value);
                    if (det == emiOrPeakDetector)
                    {
                        firstTraceFound = true;
                    }

                    // Example: updating traces with Peak and Average give true for Peak, because
                    // Average is not in EmiOrPeakDetectors. Peak and EmiQpeak give false, because
                    // EmiQpeak counts as another.
                    if ((IsDetectorEmiOrPeak(det) == true)
                      && (det != emiOrPeakDetector)
                      )
                    {
                        otherTraceFound = true;
                    }
                }
            }

            if (firstTraceFound && !otherTraceFound)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Picks which RBW table to read from the platform database hashtable. The zero-span flag
        /// wins first, then a lone Peak detector, then a lone EmiRmsAvg detector, each tested with
        /// CheckNoOtherEmiOrPeakDetectorActive. Otherwise the general CISPR table is used.
        /// </summary>
        public static double[] GetCispr3dbRbwTable(IDataDictionary data, bool zeroSpanWbw = false)
        {
            double[] rbwTable;
            var platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            if(zeroSpanWbw)
            {
                // The Hashtable indexer gives null for a missing key, and the cast passes null
                // through, so a missing table returns null rather than throwing.
                rbwTable = (double[])platformDatabase["RbwChannelTableCispr3db"];
            } 
            else if (StateHelpers.CheckNoOtherEmiOrPeakDetectorActive(data, Detector.Peak))
            {
                // Chosen only when Peak is on an updating trace and no EMI detector is, for
                // example Peak together with Average.
                rbwTable = (double[])platformDatabase["RbwCisprPeak3dbTable"];
            }
            else if (StateHelpers.CheckNoOtherEmiOrPeakDetectorActive(data, Detector.EmiRmsAvg))
            {
                // Reached when the Peak test failed, for example because an EMI detector shares
                // the traces or Peak is absent, and EmiRmsAvg is the only EMI-or-peak detector on
                // updating traces.
                rbwTable = (double[])platformDatabase["RbwCisprRmsAvg3dbTable"];
            }
            else
            {
                rbwTable = (double[])platformDatabase["RbwCispr3dbTable"];
            }
            return rbwTable;
        }

        #region Determine IF Gain
        /// <summary>
        /// Copies the per-trace update flags and detectors into plain arrays, so callers can read
        /// them without touching the parameters again.
        /// </summary>
        public static void FetchDetectorStateArrays(IDataDictionary data, out bool[] traceActive, out Detector[] detectors)
        {
            var detectorsParamArray = data.SafeGet<IEnumParameterArray>("Detector");
            var updates = data.SafeGet<IBooleanParameterArray>("Trace Update");
            // The loop length comes from the update array, so index i pairs one trace's update
            // flag with its detector. The detector array is sized from the detector parameter, and
            // entries beyond the update count stay at the enum default.
            bool[] localTraceArray = new bool[updates.Size];
            Detector[] localDetectorArray = new Detector[detectorsParamArray.Size];
            for (int i = 0; i < localTraceArray.Length; ++i)
            {
                localTraceArray[i] = updates[i].Value;
                localDetectorArray[i] = (Detector)detectorsParamArray[i].Value;
            }

            traceActive = localTraceArray;
            detectors = localDetectorArray;
        }

        public static double GetIFGainDb(IDataDictionary data
            , SweepTypeHWEnumParam sweepType
            , IBooleanParameter fftIFGainAuto
            , FftIFGainEnumParam fftIFGain
            , IBooleanParameter sweptIFGainAuto
            , SweptIFGainEnumParam sweptIFGain
            , IBooleanParameter mechAttenAuto
            , IRelativeAmplitudeParameter totalAtten
            , IEnumParameter preampMode
            , IEnumParameter inputPort)
        {
            // Every branch returns either this maximum or 0, so the result is never between them.
            var platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            double maximumIFGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");

            double ifGainDb = 0;
            // FFT sweep: only manual IF gain forced high gives the maximum. Auto or any other
            // manual choice leaves 0.
            if (sweepType.Value == AcquisitionTech.FFT)
            {
                if (!fftIFGainAuto.Value && fftIFGain.Value == FftIfGainUI.ForceHigh)
                {
                    ifGainDb = maximumIFGain;
                }
            }
            else
            {
                // Swept sweep with manual gain follows the High or Low choice directly.
                if (!sweptIFGainAuto.Value)
                {
                    if (sweptIFGain.Value == LowHigh.High)
                    {
                        ifGainDb = maximumIFGain;
                    }
                }
                else if (!mechAttenAuto.Value)
                {
                    // Swept auto gain is coupled only while mechanical attenuation is manual. With
                    // both auto the result stays 0. Example: swept sweep, gain auto, attenuation
                    // manual, and GetCoupledSweptIFGain returns High, so the maximum is returned.
                    LowHigh coupledGain = GetCoupledSweptIFGain(data, fftIFGainAuto, fftIFGain, totalAtten, preampMode, inputPort);
                    ifGainDb = coupledGain == LowHigh.High ? maximumIFGain : 0;
                }
            }
            return ifGainDb;
        }

        /// <summary>
        /// Auto IF Gain for Swept mode was previously always high. This is obviously 
        /// not good enough since it has a big impact on noise floor. Calculate it appropriately.
        /// </summary>
        public static LowHigh GetCoupledSweptIFGain(IDataDictionary data
            , IBooleanParameter fftIFGainAuto
            , FftIFGainEnumParam fftIFGain
            , IRelativeAmplitudeParameter totalAtten
            , IEnumParameter preampMode
            , IEnumParameter inputPort)
        {
            // Starts at Low and only ever moves to High, so any case not matched below returns
            // Low.
            var result = LowHigh.Low;
            IFrequencyParameter start = data.SafeGet<IFrequencyParameter>("Start Frequency");
            IFrequencyParameter stop = data.SafeGet<IFrequencyParameter>("Stop Frequency");

            // Input port Off returns Low regardless of frequency or attenuation.
            if ((SignalInput)inputPort.Value == SignalInput.Off)
            {
                result = LowHigh.Low; // ref level measurement
            }
            else if (start.Value >= 10000000)
            {
                // Reached only when the start frequency is at least 10000000; below that the gain
                // stays Low. The FFT gain test in both branches passes when FFT gain is auto or
                // forced low or high, and fails only for another manual setting.
                if (totalAtten.Value == 0
                    && (PreampMode)preampMode.Value == PreampMode.Off
                    && (fftIFGainAuto.Value
                    || fftIFGain.Value == FftIfGainUI.ForceLow
                    || fftIFGain.Value == FftIfGainUI.ForceHigh))
                {
                    // No attenuation with the preamp off; this is the only preamp-off case that
                    // gives High.
                    result = LowHigh.High;
                }
                else if (totalAtten.Value <= 2
                    && (PreampMode)preampMode.Value != PreampMode.Off
                    && (fftIFGainAuto.Value
                    || fftIFGain.Value == FftIfGainUI.ForceLow
                    || fftIFGain.Value == FftIfGainUI.ForceHigh)
                    && stop.Value <= 3.6e9)
                {
                    // With the preamp on, total attenuation up to 2 is allowed, but the stop
                    // frequency must be at most 3.6e9. Example: start 20e6, stop 3e9, attenuation
                    // 2, preamp on and FFT gain auto give High. Raising stop to 4e9 gives Low.
                    result = LowHigh.High;
                }
            }
            return result;
        }
        public static double MicrowavePathCtrlGain(IEnumParameter microwavePathControl)
        {
            double gain = 0;
            // A null or disabled parameter contributes 0. So does any path value other than the
            // three preselect gain settings.
            if (microwavePathControl != null)
            {
                if (microwavePathControl.Enabled)
                {
                    // Each preselect setting maps to the gain number in its label, for example
                    // Preselect_12dB_Gain to 12.
                    switch ((MicrowavePathEnum)microwavePathControl.Value)
                    {
                        case MicrowavePathEnum.Preselect_10dB_Gain:
                            gain = 10;
                            break;
                        case MicrowavePathEnum.Preselect_2dB_Gain:
                            gain = 2;
                            break;
                        case MicrowavePathEnum.Preselect_12dB_Gain:
                            gain = 12;
                            break;
                    }
                }
            }
            return gain;
        }
        #endregion

        public static void EnableEmiDetectors(IDataDictionary data, bool enableDetWithFft, bool postErrorMsg)
        {
            // When EMC support is unavailable nothing is changed. An error is posted only if
            // postErrorMsg is set.
            if (!CheckEmcAvailable(data, postErrorMsg))
            {
                return;
            }

            var legacyDetectors = data.SafeGet<IEnumParameter>("LegacyDetector");
            var detectorParm = data.SafeGet<IEnumParameterArray<Detector>>("Detector");

            string emcAvailabilityMessage = ApplicationResourceHelper.GetMessage(CommonResources.StEMCAvailable);

            // The legacy EmiPeak member acts as the check for the whole set. If it already has the
            // requested state, the method returns without touching the other two legacy members or
            // any per-trace member.
            EnumMemberInfo EmiInfo = legacyDetectors.GetEnumMemberInfo(Detector.EmiPeak);
            if (EmiInfo.Enabled == enableDetWithFft)
            {
                return;
            }

            // The availability message is written whether the members are being enabled or
            // disabled.
            EmiInfo.Enabled = enableDetWithFft;
            EmiInfo.DisabledErrorMessage = emcAvailabilityMessage;

            var Qpeak = legacyDetectors.GetEnumMemberInfo(Detector.EmiQpeak);
            Qpeak.Enabled = enableDetWithFft;
            Qpeak.DisabledErrorMessage = emcAvailabilityMessage;

            var EmiAverage = legacyDetectors.GetEnumMemberInfo(Detector.EmiRmsAvg);
            EmiAverage.Enabled = enableDetWithFft;
            EmiAverage.DisabledErrorMessage = emcAvailabilityMessage;

            // Applies the same three EMI member changes to each trace's own detector parameter.
            for (int i = 0; i < detectorParm.Size; i++)
            {
                EnumMemberInfo EmiSweptInfo = detectorParm[i].GetEnumMemberInfo(Detector.EmiPeak);
                EmiSweptInfo.Enabled = enableDetWithFft;
                EmiSweptInfo.DisabledErrorMessage = emcAvailabilityMessage;

                EnumMemberInfo QpeakSwept = detectorParm[i].GetEnumMemberInfo(Detector.EmiQpeak);
                QpeakSwept.Enabled = enableDetWithFft;
                QpeakSwept.DisabledErrorMessage = emcAvailabilityMessage;

                EnumMemberInfo EmiAverageSwept = detectorParm[i].GetEnumMemberInfo(Detector.EmiRmsAvg);
                EmiAverageSwept.Enabled = enableDetWithFft;
                EmiAverageSwept.DisabledErrorMessage = emcAvailabilityMessage;
            }
        }
        /// <summary>
        /// state true enables and false disables each listed detector member on every trace. Peak
        /// is not in the list, so it stays selectable either way.
        /// </summary>
        internal static void SetWbwDetectorsState(IDataDictionary _data, bool state)
        {
            var detector = _data.SafeGet<IEnumParameterArray>("Detector");

            var enableDetectorDependence = !state;
            string emcAvailabilityMessage = string.Empty;
            // The WBW detector error message is looked up only when disabling.
            if (enableDetectorDependence)
            {
                emcAvailabilityMessage = ApplicationResourceHelper.GetMessage(CommonResources.MsgWBWDetectorError);
            }

            if (enableDetectorDependence)
            {
                // When disabling, each trace's default and value are first set to Peak, so no
                // trace is left on a detector that is about to be disabled.
                for (int i = 0; i < detector.Size; i++)
                {
                    detector[i].DefaultValue = Detector.Peak;
                    detector[i].Value = Detector.Peak;
                }
            }

            for (int i = 0; i < detector.Size; i++)
            {
                // SetDetectorState writes only when the member's state differs, so repeated calls
                // with the same state change nothing.
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Normal), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Average), state, emcAvailabilityMessage);

                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Nof), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Sample), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.EmiPeak), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.EmiQpeak), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.EmiRmsAvg), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Aver_Sample), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Aver_Normal), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Neg_Peak), state, emcAvailabilityMessage);
                SetDetectorState(detector[i].GetEnumMemberInfo(Detector.Aver_Peak), state, emcAvailabilityMessage);

                if (!enableDetectorDependence)
                {
                    // When enabling, each trace's default goes back to the array's default. The
                    // trace's current value is not changed here.
                    detector[i].DefaultValue = detector.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Writes only on a change. The message is assigned whenever it is not null, for enabling
        /// as well as disabling.
        /// </summary>
        static void SetDetectorState(EnumMemberInfo detector, bool state, string errMsg)
        {
            if (detector.Enabled != state)
            {
                detector.Enabled = state;
                if (errMsg != null)
                {
                    detector.DisabledErrorMessage = errMsg;
                }
            }
        }

        public static bool CheckEmcAvailable(IDataDictionary data, bool postErrorMsg)
        {
            var platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
            // The unboxing cast requires the database entry to be present and to hold a bool.
            bool emcSupportPlatformDatabase = (bool)platformDatabase["EMCSupportAvail"];
            // A non-null "EMCSupportAvail" entry in the data dictionary overrides the platform
            // database flag in either direction.
            object emcSupportOverride = data["EMCSupportAvail"];
            if (emcSupportOverride != null)
            {
                emcSupportPlatformDatabase = (bool)emcSupportOverride;
            }

            // Posts a hardware configuration error only when support is off and the caller asked
            // for it. The support flag is returned either way.
            if (!emcSupportPlatformDatabase && postErrorMsg)
            {
                string emcAvailabilityMessage = ApplicationResourceHelper.GetMessage(CommonResources.EMCKeyeRequiredErrorMsg);
                IMessageService messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiErrors.SEa_HardwareConfigurationError, emcAvailabilityMessage);
            }
            return emcSupportPlatformDatabase;
        }

        public static void TraceParmSigIDEnable(IParameterArray arr, bool sigId, SigIDMode sigIdMode, string disableMessage)
        {
	        int len = arr.Size;
	        // With sigId on in SigID mode, element 1 is enabled and elements from 2 upward are
	        // disabled, while element 0 is left as it is. This branch needs at least two elements.
	        // Every other case enables all elements. Example: five elements leave 1 enabled and 2
	        // to 4 disabled.
	        if(sigId && (sigIdMode == SigIDMode.SigID)) 
            {
		        SetEnableIfNeeded(arr[1], true, disableMessage);
		        for(int i = 2; i < len; ++i) 
                {
			        SetEnableIfNeeded(arr[i], false, disableMessage);
		        }
	        } 
            else 
            {
		        for (int i = 0; i < len; ++i) 
                {
			        SetEnableIfNeeded(arr[i], true, disableMessage);
		        }
	        }
        }

        /// <summary>
        /// Applies one enable state to every element through SetEnableIfNeeded.
        /// </summary>
        public static void SetArrayElementsEnabled(IParameterArray arr, bool shouldEnable, string disableMessage)
        {
	        for (int i = 0; i < arr.Size; ++i) 
            {
		        SetEnableIfNeeded(arr[i], shouldEnable, disableMessage);
	        }
        }

        public static void SetEnableIfNeeded(IParameter parm, bool newEnable, string disableMessage)
        {
            // An unchanged state returns at once. The message is set only when disabling, so
            // enabling leaves any earlier message in place.
            if (parm.Enabled == newEnable)
                return ;

	        parm.Enabled = newEnable;
	        if (!newEnable)
            {
		        parm.DisabledErrorMessage = disableMessage;
	        }
        }
        /// <summary>
        /// Returns true if there are 1 or more markers of function type power or "noise" on the given trace.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="traceNum">Trace number (zero-based).</param>
        /// <returns></returns>
        public static bool AnyNoiseOrPowerMarkers(IDataDictionary data, int traceNum)
        {
            // The three marker arrays are indexed together by marker number.
            IBooleanParameterArray markerStates = data.SafeGet<IBooleanParameterArray>("MarkerState");
            IEnumParameterArray markerFunctions = data.SafeGet<IEnumParameterArray>("MarkerFunction");
            IIntParameterArray markerTraceNums = data.SafeGet<IIntParameterArray>("MarkerTraceNum");

            // Marker trace numbers are 1-based while traceNum arrives 0-based, so traceNum 0
            // matches markers whose MarkerTraceNum is 1.
            traceNum++; //convert to 1-based for indexing purposes.
            for (int i = 0; i < markerStates.Size; i++)
            {
                // Only markers that are on and on this trace count. The first one whose function
                // is RmsPower, NoiseDensity or Density returns true.
                if (markerStates[i].Value && markerTraceNums[i].Value == traceNum)
                {
                    BandFunctionMode mode = (BandFunctionMode)markerFunctions[i].Value;
                    if ((mode == BandFunctionMode.RmsPower)
                        || (mode == BandFunctionMode.NoiseDensity)
                        || (mode == BandFunctionMode.Density))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static void TraceZoomEnable(IDataDictionary data, bool state)
        {

            IParameter traceZoomSpan = data.SafeGet<IParameter>("TraceZoomSpan");
            IParameter traceZoomCF = data.SafeGet<IParameter>("TraceZoomCF");
            IParameter traceZoomPoints = data.SafeGet<IParameter>("TraceZoomPoints");
            IParameter traceZoomCenterTime = data.SafeGet<IParameter>("TraceZoomCenterTime");
            IParameter traceZoomTime = data.SafeGet<IParameter>("TraceZoomTime");
            IBooleanParameter zeroSpanBoolean = data.SafeGet<IBooleanParameter>("ZeroSpanBoolean");

            // Turning zoom off resets all five zoom values to their defaults before they are
            // disabled below.
            if (!state)
            {
                // need to set the traceZoomSpan and traceZoomCF to default values 
                traceZoomSpan.Value = traceZoomSpan.DefaultValue;
                traceZoomCF.Value = traceZoomCF.DefaultValue;
                traceZoomPoints.Value = traceZoomPoints.DefaultValue;
                traceZoomCenterTime.Value = traceZoomCenterTime.DefaultValue;
                traceZoomTime.Value = traceZoomTime.DefaultValue;
            }

            // Both messages start as the not-implemented text. Enabling replaces one of them
            // depending on zero span; when disabling, both keep it.
            string traceZoomEnableMessage = ApplicationResourceHelper.GetMessage(CommonResources.Sp_NotImplementedInMeasurement);
            string timeDisableString = traceZoomEnableMessage;

            if (state && zeroSpanBoolean.Value)
            {
                traceZoomEnableMessage = ApplicationResourceHelper.GetMessage(CommonResources.msgEnsTimeInZeroSpan);
            }
            else if (state && !zeroSpanBoolean.Value)
            {
                timeDisableString = ApplicationResourceHelper.GetMessage(CommonResources.MsgTraceZoomNotAvailable);
            }

            // Center frequency and span are usable only outside zero span, and center time only in
            // zero span, while points and zoom time follow state alone. Example: state true with
            // zero span on enables center time, points and time, and disables CF and span with the
            // zero-span message.
            traceZoomCF.DisabledErrorMessage = traceZoomEnableMessage;
            traceZoomCF.Enabled = state && !zeroSpanBoolean.Value;

            traceZoomSpan.DisabledErrorMessage = traceZoomEnableMessage;
            traceZoomSpan.Enabled = state && !zeroSpanBoolean.Value;
            traceZoomPoints.Enabled = state;
            traceZoomTime.Enabled = state;

            traceZoomCenterTime.DisabledErrorMessage = timeDisableString;
            traceZoomCenterTime.Enabled = state && zeroSpanBoolean.Value;

            var traceZoomCentercmdpr = data.SafeGet<ImmediateAction>("MarkerToZoomCF");
            // The marker-to-zoom-center action follows state regardless of zero span.
            traceZoomCentercmdpr.Enabled = state;
        }
        public static void ZoneSpanEnable(IDataDictionary data, bool state)
        {
            IParameter zoneSpan = data.SafeGet<IParameter>("ZoneSpan");
            IParameter zoneCenter = data.SafeGet<IParameter>("ZoneCenter");

            // Same pattern as TraceZoomEnable for the zone pair: defaults are restored when
            // turning off. Both values and the marker-to-zone-center action then follow state.
            if (!state)
            {
                zoneSpan.Value = zoneSpan.DefaultValue;
                zoneCenter.Value = zoneCenter.DefaultValue;
            }

            zoneSpan.Enabled = state;
            zoneCenter.Enabled = state;

            var zoneCenterCmdpr = data.SafeGet<ImmediateAction>("MarkerToZoneCF");
            zoneCenterCmdpr.Enabled = state;
       
        }
    }
}
