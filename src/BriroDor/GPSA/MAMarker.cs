using System;
using System.Diagnostics;
using System.Threading;

using BriroDor.InstInterfaces;
using BriroDor.Vsa.Interfaces;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.SystemInternal;
using BriroDor.Vsa.Assets;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.LogicalLicenseInterfaces;
using BriroDor.Measurements;
using Agilent;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Performs the Measure at Marker function.
    /// </summary>
    public class MAMarker
    {
        private const string s_name = "MeasureAtMarker";
        private const int NUM_MAM_DETECTORS = 3;
        private const int MAM_TRACE_NUM = 5;

        private int _timeout = 300000;

        private MeasurementBase _measurementBase;

        private GpsaEngine _gpsaEngine;

        // These are the DataDictionary and message service
        private IDataDictionary _dataDictionary;
        private IMessageService _messageService;

        private TraceSwitch _debug;

        // Parameters of interest follow
        private IAmplitudeParameterArray _mamDetValue;
        private IEnumParameterArray _mamDetector;

        private IEnumParameterArray _detector;
        private IBooleanParameterArray _detectorAuto;
        private ITimeParameterArray _mamDetDwell;
        private IFrequencyParameterArray _mamRbw;
        private IFrequencyParameter _span;
        private IBooleanParameter _zeroSpan;
        private IFrequencyParameter _rbw;
        private IFrequencyParameter _rbwx;
        private IFrequencyParameter _cf;
        private IFrequencyParameter _mamFrequency;
        private IIntParameter _sweepPoints;
        private ITimeParameter _sweepTime;
        private IBooleanParameter _sweepTimeAuto;
        private IBooleanParameterArray _traceUpdate;
        private IBooleanParameterArray _traceDisplay;
        private IBooleanParameter _rbwMode;
        private IBooleanParameter _averageTypeAuto;
        private IBooleanParameter _mamActive;
        private IBooleanParameter _mamTotallyActive;
        private IBooleanParameter _mamWindow;
        private IBooleanParameter _mamCenterPresel;
        private IEnumParameter _mamCoupling;
        private IBooleanParameter _spectrogramViewOn;//bool to detect continuous acquisition mode in spectrogram view
        private IBooleanParameter _gateViewOn;//bool to detect continuous acquisition mode in gate view
        public static double[] DIAG_Rbw = new double[NUM_MAM_DETECTORS];

        // Locals
        private double _mamFreq;
        private IEnumParameter _emcStandard;
        private bool _inZeroSpan = false;
        private EmcStandard _oldEmcStandard;

        /// <summary>
        /// Delegate of DoMeasureAtMarker method
        /// </summary>
        public delegate void DoMeasureAtMarkerDelegate();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="meas">A reference to the measurement base</param>
        /// <param name="engine">a reference to the current GPSA engine</param>
        public MAMarker(MeasurementBase meas, GpsaEngine engine)
        {
            _measurementBase = meas;
            _gpsaEngine = engine;

            _dataDictionary = meas.DataDictionary;

            _debug = new TraceSwitch(s_name, s_name);

            _messageService = InstrumentServiceProvider.GetService<IMessageService>();

            _mamDetValue = _dataDictionary["MAMDetValue"] as IAmplitudeParameterArray;
            _mamDetector = _dataDictionary["MAMDetector"] as IEnumParameterArray;

            _detector = _dataDictionary["Detector"] as IEnumParameterArray;
            _detectorAuto = _dataDictionary.SafeGet<IBooleanParameterArray>("Detector Auto");
            _mamDetDwell = _dataDictionary["MAMDetDwell"] as ITimeParameterArray;
            _span = _dataDictionary.SafeGet<IFrequencyParameter>("Span"); //this scpi signal does not exist in VSA
            if (_span.Value == 0)
            {
                _inZeroSpan = true;
            }
            _zeroSpan = _dataDictionary.SafeGet<IBooleanParameter>("ZeroSpanBoolean"); //this scpi signal does not exist in VSA
            _rbw = _dataDictionary["Resolution Band Width"] as IFrequencyParameter;
            _rbwx = _dataDictionary["Gaussian3dBRbw"] as IFrequencyParameter;
            _rbwMode = _dataDictionary.SafeGet<IBooleanParameter>("RbwMode"); //this scpi signal does not exist in VSA
            _cf = _dataDictionary["Center Frequency"] as IFrequencyParameter;
            _mamFrequency = _dataDictionary["MAMFrequency"] as IFrequencyParameter;
            _sweepPoints = _dataDictionary["Sweep Points"] as IIntParameter;
            _sweepTime = _dataDictionary["Sweep Time"] as ITimeParameter;
            _sweepTimeAuto = _dataDictionary.SafeGet<IBooleanParameter>("Sweep Time Auto");
            _traceUpdate = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Update");
            _traceDisplay = _dataDictionary.SafeGet<IBooleanParameterArray>("Trace Display");
            _averageTypeAuto = _dataDictionary.SafeGet<IBooleanParameter>("Average Type Auto");
            _emcStandard = _dataDictionary.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            _mamActive = _dataDictionary.SafeGet<IBooleanParameter>("MAMActive"); //this scpi signal does not exist in VSA
            _mamTotallyActive = _dataDictionary.SafeGet<IBooleanParameter>("MAMTotallyActive");
            _mamWindow = _dataDictionary.SafeGet<IBooleanParameter>("MAMWindow"); //this scpi signal does not exist in VSA
            _mamCenterPresel = _dataDictionary.SafeGet<IBooleanParameter>("MAMCenterPresel"); //this scpi signal does not exist in VSA
            _mamCoupling = _dataDictionary.SafeGet<IEnumParameter>("MAMCoupling"); //this scpi signal does not exist in VSA
            _spectrogramViewOn = _dataDictionary.SafeGet<IBooleanParameter>("SpectrogramViewOn");
            _gateViewOn = _dataDictionary.SafeGet<IBooleanParameter>("GateView");
            _mamRbw = _dataDictionary.SafeGet<IFrequencyParameterArray>("MAMRbw");
        }

        public void Execute()
        {
            //if MAM is not available, do nothing
            if (!CheckMaMAvailable()) return;

            if (_spectrogramViewOn.Value || _gateViewOn.Value)
            {
                //post a message saying "MAM is not allowed while in this View."
                // i.e. "MAM is not allowed in Continuous Acquisition Mode."
                var t1 = InstrumentServiceProvider.GetService<IMessageService>();
                t1.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIERROR_SCLANGERROR_SETTINGSCONFLICT, CommonResources.common_mam_not_allowed_while_in_this_view);
                return;
            }

            // Save Span's minimum value before changing it to allow zero span
            var oldSpanMin = _span.MinValue;
            // Zero span is used for each detector sweep, so the minimum span is lowered for the
            // run and set back at the end of Execute.
            if (_span.MinValue > 0)
            {
                _span.MinValue = 0;
            }

            //turn off continuous mode
            bool oldContinuousMode = _measurementBase.ContinuousMode.Value;
            // Continuous sweeping is stopped and the current sweep aborted so the single sweeps
            // that follow are not disturbed.
            _measurementBase.ContinuousMode.Value = false;
            _measurementBase.Abort();

            /*let's wait measurement is stable*/
            _measurementBase.WaitMeasureDone();
            // Zero span is checked again after the abort, because it may have changed since the
            // constructor ran.
            _inZeroSpan = _span.Value == 0;
            /*let's set the peak to be consistant with marker voltage*/
            SetMarker();

            /*do the DoMeasureAtMarker*/
            DoMeasureAtMarker();

            /*let's wait measurement is finish, set back to orders mode*/
            while (!_measurementBase.IsIdle())
            {
                System.Threading.Thread.Sleep(1);
            }
            _measurementBase.ContinuousMode.Value = oldContinuousMode;
            _span.MinValue = oldSpanMin;
        }

        public void SetMarker()
        {
            if (!CheckMaMAvailable()) return;

            //Keep marker be consistent with the marker value
            //but we need to mark sure the marker reasonable
            //ie inside current frequency range:
            // we handle the center and span to fix the problem'
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            int modeIndex = selectedMarker.Value - 1;
            GPSAMeasurement meas = (GPSAMeasurement)_measurementBase;
            MarkerGroup markerUI = meas.MarkerUI;
            //ensure MarkerMode set to Normal as peak, this switch is to ensure consistency when mam is used test mode and user will not see
            // the change until key press.
            MarkerMode modeValue = (MarkerMode)markerUI.MarkerModes[modeIndex].Value;
            if (modeValue != MarkerMode.Normal)
            {
                markerUI.MarkerModes[modeIndex].Value = MarkerMode.Normal;
                meas.PeakSearchUI.PeakSearchKeypress();
            }
            //dont change the center frequency when in zero span mode
            if (_inZeroSpan) return;
            ITimeFreqParameterArray markerX = _dataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
            double x = markerX[selectedMarker.Value - 1].Value;
            // A marker outside the displayed span is moved to the center frequency and
            // peak-searched again.
            if (x < (_cf.Value - _span.Value / 2) || x > (_cf.Value + _span.Value / 2))
            {
                markerX[selectedMarker.Value - 1].Value = _cf.Value;
                meas.PeakSearchUI.PeakSearchKeypress();
            }
        }

        public static bool CheckMaMAvailable()
        {
            return CheckMaMAvailable(true);
        }

        /// <summary>
        /// Returns whether the Measure at Marker function is available.
        /// Generates a message in the display window if the application isn't licensed for it.
        /// </summary>
        public static bool CheckMaMAvailable(bool showErrorMsg)
        {
            //Check if MAM is licensed or not.
            //if not, then don't do MAM
            bool isMamAvailable = false;

            // Do not allow MAM in RTSA
            var appContainer = InstrumentServiceProvider.GetService<IApplicationContainer>();
            // RTSA never allows MAM, whatever licenses are present.
            if (appContainer != null && appContainer.CurrentApplicationInfo != null && appContainer.CurrentApplicationInfo.Name == "RTSA")
                return false;

            EmcLicenseDictionary emcLicenseDictionary = null;
            BriroDor.Utils.LicenseUtil.TryGetLicensePropertyValue<EmcLicenseDictionary>("EMC", out emcLicenseDictionary, true);
            if (emcLicenseDictionary == null)
            {
                // If the license lookup fails, a new dictionary is used for the EMC and
                // EmiReceiver checks.
                emcLicenseDictionary = new EmcLicenseDictionary();
            }

            bool emcLicensed = emcLicenseDictionary["EMC"];
            bool emiReceiverLicensed = emcLicenseDictionary["EmiReceiver"];

            if (emiReceiverLicensed)
            {
                isMamAvailable = true;
            }
            else if (emcLicensed)
            {
                //they have an EMC license, but not EMI Receiver... is it legacy EMC?
                // let's check if they have SAMS with C-3 (or better)
                // in which case we can ALSO allow MAM
                GPSAType samsType = GPSAType.Undefined;
                if (BriroDor.Utils.LicenseUtil.TryGetLicensePropertyValue<GPSAType>("SAMS", out samsType, true))
                {
                    // An EMC license without EmiReceiver also allows MAM if the SAMS level is
                    // ExtBBDynamicRange or higher.
                    if (samsType >= GPSAType.ExtBBDynamicRange)
                    {
                        isMamAvailable = true;
                    }
                }
            }
            else
            {
                isMamAvailable = false;
                // The message is posted only when neither license is present; an EMC license with
                // a lower SAMS level returns false without any message.
                if (showErrorMsg)
                {
                    // Do not have EMC (either any EMC/EMC or EMI Receiver)
                    var msgServ = InstrumentServiceProvider.GetService<IMessageService>();
                    msgServ.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIERROR_SCLANGERROR_SETTINGSCONFLICT, CommonResources.common_mam_no_mam_license);
                }
            }

            return isMamAvailable;
        }


        /// <summary>
        /// Measure At Marker - Measurement measure the amplitude at
        /// marker using various detectors, and report the answer in
        /// a table below the marker.
        /// 
        /// The way we do MAM is to do a single point sweep with each detector,
        /// then restore the previous settings.
        /// </summary>
        private void DoMeasureAtMarker()
        {
            try
            {
                double oldSpan = _span.Value;
                // Span per display point; for example a 10 MHz span over 1001 points gives about
                // 10 kHz per point, which must be below the RBW for MAM to run.
                double yspan = _span.Value / _sweepPoints.Value; // freq span per point

                // All three results start at -999 so a detector that fails or is set to None still
                // shows a distinct placeholder instead of a stale reading.
                _mamDetValue[0].Value = -999;
                _mamDetValue[1].Value = -999;
                _mamDetValue[2].Value = -999;

                // A heuristic: the span per point must be smaller than the rbw.
                if ((yspan < 1 * _rbw.Value) || _inZeroSpan)
                {
                    if (_inZeroSpan)
                    {
                        _mamFreq = _cf.Value;
                    }
                    else
                    {
                        ZoomAlgorithm();
                    }
                    _messageService.ClearMsgLine();
                    _mamFrequency.Value = _mamFreq;
                    _mamWindow.Value = true;

                    // Save the emcStandard for after the calculation
                    _oldEmcStandard = (EmcStandard)_emcStandard.Value;

                    // Sweep points are forced to 1 for every detector; this flag stays set until
                    // all settings are restored, so no point-change message shows in the meantime.
                    _dataDictionary["SuppressPointChangeMessage"] = true;

                    // Save state prior to touching any parameters
                    int oldSweepPoints = _sweepPoints.Value;
                    double oldCf = _cf.Value;
                    double oldSweepTime = _sweepTime.Value;
                    bool oldSweepTimeAuto = _sweepTimeAuto.Value;
                    // Sized MAM_TRACE_NUM + 1 so index 5, the MAM trace, fits beside the user
                    // traces 0 to 4.
                    bool[] oldTraceUpdate = new bool[MAM_TRACE_NUM + 1];
                    bool[] oldTraceDisplay = new bool[MAM_TRACE_NUM + 1];
                    bool oldAverageTypeAuto = _averageTypeAuto.Value;
                    bool oldRbwMode = _rbwMode.Value;
                    double oldRbw = _rbw.Value;
                    bool oldContinuousMode = _measurementBase.ContinuousMode.Value;
                    // Only trace index 5 has its detector changed by the loop, so only its
                    // detector and auto state are saved.
                    bool oldDetectorAuto = _detectorAuto[MAM_TRACE_NUM].Value;
                    Detector oldDetector = (Detector)_detector[MAM_TRACE_NUM].Value;

                    try
                    {
                    // Set side effects
                    _mamActive.Value = true;
                    _mamTotallyActive.Value = true;
                    _measurementBase.ContinuousMode.Value = false;

                    // The MAM trace must update while the other traces are frozen, so the single
                    // sweeps write only into trace index 5.
                    oldTraceUpdate[MAM_TRACE_NUM] = _traceUpdate[MAM_TRACE_NUM].Value;
                    _traceUpdate[MAM_TRACE_NUM].Value = true;
                    for (int t = 0; t < MAM_TRACE_NUM; t++)
                    {
                        oldTraceUpdate[t] = _traceUpdate[t].Value;
                        oldTraceDisplay[t] = _traceDisplay[t].Value;
                        _traceUpdate[t].Value = false;
                    }

                    // The preselector is centered once here, before any detector sweep, and only
                    // when the MAMCenterPresel setting asks for it.
                    if (_mamCenterPresel.Value)
                    {
                        ImmediateAction preselectorCenterAction = _dataDictionary["Preselector Center"] as ImmediateAction;
                        if ((preselectorCenterAction != null) && (preselectorCenterAction.CallbackDelegate != null))
                            preselectorCenterAction.CallbackDelegate.DynamicInvoke();
                    }

                    for (int intDetector = 0; intDetector < NUM_MAM_DETECTORS; intDetector++)
                    {
                        _mamDetValue[intDetector].Value = DoMamWithDetector(intDetector);
                    }
                    }
                    finally
                    {

                    // Disable side effects
                    _mamActive.Value = false;

                    // Reset span (which turns on preselect)
                    _span.Value = oldSpan;

                    //Reset emcStandard, which may have flipped-flopped three times
                    _emcStandard.Value = _oldEmcStandard;

                    // Detector and trace settings are restored as one batch between DeferResolve
                    // and Resolve, so the dependency resolver runs once for the whole group and
                    // not after each write.
                    _measurementBase.DependencyResolver.DeferResolve();
                    // Reset state
                    _detector[MAM_TRACE_NUM].Value = oldDetector;
                    _detectorAuto[MAM_TRACE_NUM].Value = oldDetectorAuto;
                    for (int t = 0; t <= MAM_TRACE_NUM; t++)
                    {
                        _traceUpdate[t].Value = oldTraceUpdate[t];
                        _traceDisplay[t].Value = oldTraceDisplay[t];
                    }
                    _measurementBase.DependencyResolver.Resolve();

                    // Sweep points, center frequency and RBW are restored only after the
                    // dependency pass above.
                    _sweepPoints.Value = oldSweepPoints;
                    _cf.Value = oldCf;
                    _rbw.Value = oldRbw;
                    // In zero span, RbwMode is left off and the saved value is not restored.
                    if (!_inZeroSpan)
                        _rbwMode.Value = oldRbwMode;
                    else
                        _rbwMode.Value = false;
                    _sweepTime.Value = oldSweepTime;
                    _sweepTimeAuto.Value = oldSweepTimeAuto;
                    _averageTypeAuto.Value = oldAverageTypeAuto;
                    _measurementBase.ContinuousMode.Value = oldContinuousMode;

                    // Cleared together with MAMTotallyActive whether or not the detector sweeps
                    // succeed.
                    _dataDictionary["SuppressPointChangeMessage"] = false;
                    _mamTotallyActive.Value = false;
                    }

                    if (_dataDictionary["SuppressMAMmsg"] == null || (false == (bool)_dataDictionary["SuppressMAMmsg"]))
                    {
                        _messageService.ClearMsgLine();
                    }
                }
                else
                {
                    _mamWindow.Value = false;
                    // When the span per point is too coarse, no settings are changed and all three
                    // results stay at -999.
                    _messageService.PostAdvisoryMsg("Span per point too large, narrow span or increase RBW or number of points"); // do message
                }
            }
            catch (Exception e)
            {
                ReportFailure(e);
            }
            finally
            {
                // Runs on success, on failure and on the too-coarse path, so MAMActive is always
                // false when this method exits.
                _mamActive.Value = false;
            }
        }

        private double DoMamWithDetector(int intDetector)
        {
            double amplitude;
            // A slot set to None does no sweep and reports -999, but its RBW is still filled in
            // for the table.
            if ((DetectorMAM)_mamDetector[intDetector].Value != DetectorMAM.None)
            {
                Detector detector = ConvertDetector((DetectorMAM)_mamDetector[intDetector].Value);
                _detector[MAM_TRACE_NUM].Value = detector;

                // With EMI/CISPR coupling the EMC standard follows the detector: EMI detectors set
                // it to Emi and other detectors put back the saved standard. The average type and
                // RBW mode then switch to auto.
                if ((BwAndAverageType)_mamCoupling.Value == BwAndAverageType.EmiCispr)
                {
                    if (Deps.StateHelpers.IsDetectorEmi(detector))
                    {
                        _emcStandard.Value = EmcStandard.Emi;
                    }
                    else if ((EmcStandard)_emcStandard.Value != _oldEmcStandard)
                    {
                        _emcStandard.Value = _oldEmcStandard;
                    }

                    _averageTypeAuto.Value = true;
                    _rbwMode.Value = true;
                }
                else
                {
                    _averageTypeAuto.Value = false;
                    _rbwMode.Value = false;
                }
                string msg = "Measuring with detector " + (intDetector + 1) + " (" + _detector[MAM_TRACE_NUM].Value + ")" + "  with RBW = " + _rbw.FormattedValue;
                if (_dataDictionary["SuppressMAMmsg"] == null || (false == (bool)_dataDictionary["SuppressMAMmsg"]))
                {
                    _messageService.PostAdvisoryMsg(msg);
                }
                // Each detector runs as a single-point, zero-span sweep at _mamFreq, with the
                // sweep time set to that detector's dwell time.
                _cf.Value = _mamFreq;
                _sweepPoints.Value = 1;
                _span.Value = 0;
                _sweepTime.Value = _mamDetDwell[intDetector].Value;
                // The RBW is recorded after the coupling settings above, so it shows the bandwidth
                // the sweep actually used.
                DIAG_Rbw[intDetector] = _rbw.Value;
                _mamRbw[intDetector].Value = _rbw.Value;

                TakeSweep();

                // Peak search for max amplitude
                amplitude = CalcDetectorValue();
            }
            else
            {
                amplitude = -999;
                // NaN marks a detector slot that did not sweep.
                DIAG_Rbw[intDetector] = double.NaN;
                // Always written, even for None; otherwise the table shows zero for this slot.
                _mamRbw[intDetector].Value = _rbw.Value;// always update, otherwise it display in table as zero.
            }
            return amplitude;
        }

        /// <summary>
        /// MeasAtMarker zoom algorithm.
        /// Uses marker X and adjacent data values to determine the peak frequency.
        /// Assumes trace data values are uncalibrated.
        /// </summary>
        private void ZoomAlgorithm()
        {
            // Move the marker only if we absolutely have to next to the peak
            ITimeFreqParameterArray markerX = _dataDictionary.SafeGet<ITimeFreqParameterArray>("MarkerX");
            IIntParameter selectedMarker = _dataDictionary.SafeGet<IIntParameter>("SelectedMarker");
            IIntParameterArray markerTraceNum = _dataDictionary.SafeGet<IIntParameterArray>("MarkerTraceNum");
            IFrequencyParameter startFreqParam = _dataDictionary.SafeGet<IFrequencyParameter>("Start Frequency");

            double xpos = markerX[selectedMarker.Value - 1].Value;
            if (Double.IsNaN(xpos))
            {
                 MarkerMode modeValue = (MarkerMode)((GPSAMeasurement)_measurementBase).MarkerUI.MarkerModes[0].Value;
                if (modeValue == MarkerMode.Off)
                {
                     ((GPSAMeasurement)_measurementBase).MarkerUI.MarkerModes[0].Value = MarkerMode.Normal;
                     ((GPSAMeasurement)_measurementBase).PeakSearchUI.PeakSearchKeypress();
                }
                xpos = markerX[0].Value;
            }

            // zero-based indexing of trace
            int traceNum = markerTraceNum[selectedMarker.Value - 1].Value - 1;

            double startFreq = startFreqParam.Value;

            // Bin index of the marker X position on its trace; the neighbors val-1 and val+1 are
            // read below.
            int val = _gpsaEngine.UserTraces[traceNum].Result.FindIFromVal(xpos);

            // avoid array overflowed exception
            if (val > 0 && val < (_sweepPoints.Value - 1))
            {

                //for zero span need to use the freq as in linear scale

                //for zero span it will be as if single span mode
                if (_sweepPoints.Value != 1)
                {
                    // xNew = x direct to the center of bin always 
                    _mamFreq = startFreq + val * _span.Value / (_sweepPoints.Value - 1);
                }
                else
                {
                    _mamFreq = startFreq + val * _span.Value / (_sweepPoints.Value);
                }

                double diff, diffLeft, diffRight, diffMin, yTemp;
                // Y = current bin - one to the left of current bin
                // diffLeft is in LSB
                double type = 1;
                // Rise from the left neighbor, clamped at 0; with type = 1 the sign of the
                // difference is not changed.
                diffLeft = Math.Max(type * _gpsaEngine.UserTraces[traceNum].Result.Y[val] - type * _gpsaEngine.UserTraces[traceNum].Result.Y[val - 1], 0);
                yTemp = diffLeft / 3;
                double freqStart;
                if (_sweepPoints.Value != 1)
                {
                    // Moves the left edge of the bin inward by half the RBW times the square root
                    // of one third of the rise, so a steeper rise shifts it further.
                    freqStart = _mamFreq - 0.5 * _span.Value / (_sweepPoints.Value - 1) + 0.5 * _rbwx.Value * Math.Sqrt(Math.Abs(yTemp));
                }
                else
                {
                    freqStart = _mamFreq - 0.5 * _span.Value / (_sweepPoints.Value) + 0.5 * _rbwx.Value * Math.Sqrt(Math.Abs(yTemp));
                }


                // Y = current bin - one to the right of current bin
                // diffRight is in LSB
                diffRight = Math.Max(type * _gpsaEngine.UserTraces[traceNum].Result.Y[val] - type * _gpsaEngine.UserTraces[traceNum].Result.Y[val + 1], 0);
                yTemp = diffRight / 3;
                double freqEnd;

                if (_sweepPoints.Value != 1)
                {
                    freqEnd = _mamFreq + 0.5 * _span.Value / (_sweepPoints.Value - 1) - 0.5 * _rbwx.Value * Math.Sqrt(Math.Abs(yTemp));
                }
                else
                {
                    freqEnd = _mamFreq + 0.5 * _span.Value / (_sweepPoints.Value) - 0.5 * _rbwx.Value * Math.Sqrt(Math.Abs(yTemp));
                }

                // When the two estimated edges come within 0.1 RBW of each other, their midpoint
                // is taken as the peak frequency. This needs at least one nonzero rise; otherwise
                // the raw marker X is kept.
                diffMin = Math.Abs(freqStart - freqEnd);
                if (diffMin < (0.1 * _rbwx.Value))
                {
                    if ((diffLeft > 0) || (diffRight > 0))
                    {
                        _mamFreq = (freqStart + freqEnd) / 2;
                        return;
                    }
                }
                _mamFreq = xpos;
            }
            else
            {
                _mamFreq = xpos;
            }
        }

        /// <summary>
        /// Can't just set _detector[5].Value = (Detector)(_mamDetector - 1) because the enum values don't match up right.
        /// </summary>
        private static Detector ConvertDetector(DetectorMAM mamDetector)
        {
            // Unmapped values fall through and return Detector 0.
            Detector detector = 0;
            switch (mamDetector)
            {
                case DetectorMAM.Positive:
                    detector = Detector.Positive;
                    break;
                case DetectorMAM.Sample:
                    detector = Detector.Sample;
                    break;
                case DetectorMAM.Average:
                    detector = Detector.Average;
                    break;
                case DetectorMAM.RmsRms:
                    detector = Detector.DetRms;
                    break;
                case DetectorMAM.NrmlNrml:
                    detector = Detector.Normal;
                    break;
                case DetectorMAM.QuasiPeak:
                    detector = Detector.QuasiPeak;
                    break;
                case DetectorMAM.Peak:
                    detector = Detector.Peak;
                    break;
                case DetectorMAM.Average_VRMS:
                    detector = Detector.VoltageRms;
                    break;
                default:
                    string msg = "MAM Detector: " + mamDetector;
                    break; // assert
            }
            return detector;
        }

        /// <summary>
        /// Calculates MAMDetValue using data contained in t6
        /// </summary>
        private double CalcDetectorValue()
        {
            // The start value -999 is also the result for an empty trace; otherwise the largest Y
            // of the single-point sweep is returned.
            double detValue = -999;
            // Index 5 is the same MAM trace as MAM_TRACE_NUM.
            int traceNum = 5;
            ISpectrum trace = _gpsaEngine.UserTraces[traceNum].Result;
            double[] y = trace.Y;
            int ylen = trace.NumPoints;

            for (int i = 0; i < ylen; i++)
            {
                if (y[i] > detValue)
                {
                    detValue = y[i];
                }
            }

            return detValue;
        }

        private void TakeSweep()
        {
            // Wait til idle.
            int timer = 0;
            int delay = 1;
            // Polls every 1 ms for up to _timeout ms (300000, five minutes) before starting a
            // sweep.
            while (!_measurementBase.IsIdle() && timer < _timeout)
            {
                System.Threading.Thread.Sleep(delay);
                timer += delay;
            }
            // The loop stops exactly at _timeout when idle is never reached, so this test catches
            // that case and throws.
            if (timer == _timeout)
            {
                throw new ApplicationException();
            }

            // Get some data.
            _measurementBase.InitiateMeasurement();

            // Wait til done.
            int waitUntilDone = System.Convert.ToInt32(_sweepTime.Value * 1000);
            bool gotData = _measurementBase.WaitMeasureDone(_timeout + waitUntilDone);
            if (!gotData)
            {
                throw new ApplicationException();
            }
        }

        /// <summary>
        /// Logs the exception and posts a warning message.
        /// </summary>
        private void ReportFailure(Exception e)
        {
            Trace.WriteLineIf(_debug.TraceError, "Exception in Measure At Marker", s_name);

            if (null != _messageService)
            {
                MessageLogger.Instance.PublishException(e);

                _messageService.PostWarningMsg(Keysight.Ccl.Api.ScpiStatusNumber.SCPIERROR_DEVSPECIFICERROR_SYSTEMERROR, ApplicationResourceHelper.GetMessage(CommonResources.common_mam_some_error_timeout_occurred));
            }
        }
    }
}
